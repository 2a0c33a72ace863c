/*
 * On start, re-activates every prop whose PlayerPrefs "save"+index value is 1 and replays its
 * OnProps pickup.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AutomaticSave : MonoBehaviour {
	public GameObject[] props;

	void Start () {

		for (int i = 0; i < props.Length; i++) {
			if (PlayerPrefs.GetInt ("save" + i) == 1) {
				props [i].SetActive (true);
				props [i].GetComponent<Props_button> ().OnProps ();
			}
		}
	}
	

	void Update () {
	
	}
}
