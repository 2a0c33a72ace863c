/*
 * Plays the end-of-level celebration: OnAnim shows confetti, plays sound 11, and after three
 * seconds hides the banner, sets Video_m and requests an interstitial. When the ad opens and
 * admobdemo raises Video, Update hides the confetti, plays js and shows Congratulations two
 * seconds later.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class animt : MonoBehaviour {
	public GameObject Congratulations;
	public GameObject Confetti;
	// Use this for initialization
	void Start () {
		
	}


	public void OnAnim(){
		Confetti.SetActive (true);
		StartCoroutine (back());
		Volume.volume.OnSound (11);
	}
	IEnumerator back(){
		yield return new WaitForSeconds (3);
		admobdemo.instance.RemoveBanner ();
		admobdemo.instance.Video_m = true;
		admobdemo.instance.ShowInterstitial ();
	}

	// Update is called once per frame
	void Update () {
		if (admobdemo.instance.Video) {

			Confetti.SetActive (false);
			GetComponent<Animation> ().Play ("js");
			StartCoroutine (Anim());
			// Clearing Video makes this run once per opened ad.
			admobdemo.instance.Video = false;
		}

	}
	IEnumerator Anim(){
		yield return new WaitForSeconds (2);
		Congratulations.SetActive (true);
	}
	public void OnBack(){
		SceneManager.LoadScene ("start");

	}
	public void Onea(){
	}
}
