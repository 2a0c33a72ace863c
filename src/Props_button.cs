/*
 * Drives one inventory prop. OnProps moves it into the Props bar, shows its pe textures, and
 * rewires its button to OnProps_y, which opens the itm close-up with a hint from fe. savenu ties
 * it to the "save" keys, and AutomaticSave calls OnProps directly for saved props. Onback records
 * use: a prop with the prop flag only loses the flag, and others are greyed to 0.4.
 */
using UnityEngine.UI;
using UnityEngine;

public class Props_button : MonoBehaviour {
	public Texture[] rep;
	public RawImage PropsXX;
	public Texture[] pe;
	public int i;
	public GameObject Props;
	public GameObject itm;
	public GameObject[] fe;
	public bool e; 
	public int savenu;
	public bool me;
	public bool prop;
	public bool itme;
	public Transform sx;
	void Start () {
		itm.GetComponent<Button> ().onClick.AddListener (Onitm);
		// Only props whose save value is 0 get the pickup listener; saved ones are restored by a
		// direct OnProps call.
		if (PlayerPrefs.GetInt ("save" + savenu) == 0) {
			GetComponent<Button> ().onClick.AddListener (OnProps);
		}
	}
	public void Awake(){
		
	}
	// Update is called once per frame
	void Update () {
		
		// Once itm is no longer positioned on this prop, its hint markers are hidden.
		if (itm.transform.position != transform.position) {
			if (!itme) {
				fe [0].SetActive (false);
			}
			if (prop) {
				fe [1].SetActive (false);
			}
		}

	}
	public void OnProps(){
		// The sound and closing the close-up happen only on a fresh pickup, not on a restore.
		if (PlayerPrefs.GetInt ("save" + savenu) == 0) {
			Volume.volume.OnSound (1);
			Onitm ();

		}
		PropsXX.texture = pe [0];
		transform.SetParent(Props.transform,false);
		GetComponent<RawImage> ().texture = pe [1];
		GetComponent<RawImage> ().color = Color.white;
		gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2 (113, 113);
		// Swapping listeners makes later clicks open the close-up instead of picking the prop up
		// again.
		GetComponent<Button> ().onClick.RemoveListener (OnProps);
		GetComponent<Button> ().onClick.AddListener (OnProps_y);
		fe [0].GetComponent<Button> ().onClick.AddListener (Onback);
		if (prop) {
			fe [1].GetComponent<Button> ().onClick.AddListener (Onback);
		}
		// For savenu 12 and above, the bar's first child is moved under sx.
		if (savenu >= 12) {
			Props.transform.GetChild (0).SetParent (sx,false);
		}

	}
	public void Onback(){
		if (prop) {
			prop = false;
		}else{
			gameObject.GetComponent<RawImage> ().color = new Color (0.4f, 0.4f, 0.4f);
		}

	}
	public void OnProps_y(){
		itm.SetActive (true);
		if (itm.transform.parent != transform) {
			itm.transform.SetParent(transform,false);
		}
		itm.GetComponent<RectTransform> ().localPosition = Vector3.zero;
		if (prop) {
			
			fe [1].SetActive (true);
		}else if(!me&&!itme) {
			fe [0].SetActive (true);
		}
	}
	public void Onitm(){
		itm.SetActive (false);
		PropsXX.gameObject.SetActive (true);
		fe [0].SetActive (false);
		if (itm.transform.position == transform.position) {
			PropsXX.texture = pe [0];
		}
	}
	/// <summary>
	/// Replaces pe[0] with rep[0], so later OnProps or Onitm calls show rep[0], and OnProp_save
	/// stores rep[0]'s name under saveitm.
	/// </summary>
	public void OnPicture(){
		PropsXX.texture = rep [0];
		pe [0] = rep [0];

		me = false;
	}
}
