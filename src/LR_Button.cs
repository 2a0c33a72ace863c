/*
 * Shows one of four mets objects at a time, wrapping the index (3+1 gives 0, 0-1 gives 3), and
 * stores it under PlayerPrefs "M".
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
public class LR_Button : MonoBehaviour {
	public GameObject[] mets;
	public int m;
	void Start () {
		m = PlayerPrefs.GetInt ("M");
	}
	

	void Update () {
		
	}
	public void Left_Right(int Move){
		mets [m].SetActive (false);
		m += Move;
		if (m == -1) {
			m = 3;
		} else if (m == 4) {
			m = 0;
		}
		mets [m].SetActive (true);
		PlayerPrefs.SetInt ("M",m);
	}
}
