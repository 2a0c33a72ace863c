using UnityEngine.UI;
using UnityEngine;

public class Password_lock : MonoBehaviour {

	public GameObject obj1;
	public GameObject obj2;
	public RawImage[] number;
	public GameObject Drawer;
	public GameObject Open;
	public int num;

	public GameObject Starry_sky;
	int turns;
	public bool a;
	public bool b;
	void Start () {
		

	}

	void Update () {
		
	}
	public void OnRight_left(int rotate){
		if (num == 9) {
			num = 0;
		}else if(num == -9){
			num = 0;
		}else{
			num += rotate;
		}
		// Slot i shows digit (i + num) mod 10; with num = -3, slot 0 shows 7.
		for (int i = 0; i < 10; i++) {
			int k = i + num;
			if (k > 9) {
				k -= 10;
			} else if (k < 0) {
				k += 10;
			}
			number [i].texture = Resources.Load<Texture>("mate1/_" + k);
		}
		// Counts turns since Onback.
		turns++;

		if (num == -3) {
			a = true;
		}
		if (a && num == -1) {
			b = true;

		}
		// Opens only if -3 was reached, then -1, the sky is showing, num is -6, and this is
		// exactly the tenth turn; Onback resets turns and num but not a or b.
		if (a && b && Starry_sky.activeSelf && num==-6 && turns==10) {
			Volume.volume.OnSound (5);

			Open.SetActive (true);

		} else {
			Volume.volume.OnSound (12);
		}
	

	}
	public void Onback(){
		for (int i = 0; i < 10; i++) {
			number [i].texture = Resources.Load<Texture>("mate1/_" + i);
			num = 0;
		}
		turns = 0;
	}
}
