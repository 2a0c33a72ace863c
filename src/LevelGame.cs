/*
 * Ends a level: Onlevel plays Congratulations and starts ShowAdmob, which shows the loading screen
 * and an interstitial. Either the ad opening, seen in Update through admobdemo.Video, or a press
 * on load_back runs the same steps: return to the start scene, play gd_s, and wipe progress. Level
 * ends at 1 because the increment is overwritten; M is reset and the JSON archive is deleted.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.SceneManagement;

public class LevelGame : MonoBehaviour {
	public Animation anim;
	public Animation Congratulations;
	public Scense start_scene;

	public AudioSource Music;
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		// Same steps as OnGameover, taken when an interstitial has opened after ShowAdmob set Video_m.
		if (admobdemo.instance.Video) {
			//next level
			Volume.volume.load_back.GetComponent<Button> ().onClick.RemoveListener (OnGameover);
			start_scene.Onback ();
			Volume.volume.level += 1;

			anim.Play ("gd_s");
			// Clearing Video makes these steps run once per opened ad.
			admobdemo.instance.Video = false;


			//reset
			PlayerPrefs.SetInt ("M", 0);
			PlayerPrefs.SetInt ("level", 1);
			Volume.volume.level = PlayerPrefs.GetInt ("level");
			// Indices 0–14 cover the prop keys written by JsonArchiveControl.OnProp_save;
			// itm_colol is zeroed rather than deleted.
			for (int i = 0; i < 15; i++) {
				PlayerPrefs.SetInt ("save" + i, 0);
				PlayerPrefs.DeleteKey ("prop" + i);
				PlayerPrefs.DeleteKey ("saveitm" + i);
				PlayerPrefs.SetInt("itm_colol"+i,0);
			}
			// With the file gone, the next JsonArchiveControl.StartInit recreates it from the
			// template.
			File.Delete (Application.persistentDataPath + "/ArchiveFile.Json");
		}
	}
	public void OnGameover(){
		//next level
		Volume.volume.load_back.GetComponent<Button> ().onClick.RemoveListener (OnGameover);
		start_scene.Onback ();
		Volume.volume.level += 1;

		anim.Play ("gd_s");
		admobdemo.instance.Video = false;


		//reset
		PlayerPrefs.SetInt ("M", 0);
		PlayerPrefs.SetInt ("level", 1);
		Volume.volume.level = PlayerPrefs.GetInt ("level");
		for (int i = 0; i < 15; i++) {
			PlayerPrefs.SetInt ("save" + i, 0);
			PlayerPrefs.DeleteKey ("prop" + i);
			PlayerPrefs.DeleteKey ("saveitm" + i);
			PlayerPrefs.SetInt("itm_colol"+i,0);
		}
		File.Delete (Application.persistentDataPath + "/ArchiveFile.Json");
	}
	public void Onlevel(){

		StartCoroutine (ShowAdmob());
		Congratulations.Play ("js");
	}
	/// <summary>
	/// Timeline in scaled seconds: at 4 it sets Video_m, shows loading and arms load_back; at 5 it
	/// requests the interstitial; at 8 it reveals load_back as a way forward if no ad has opened.
	/// </summary>
	IEnumerator ShowAdmob(){
		yield return new WaitForSeconds (4);
		// admobdemo's opening handler turns Video_m into Video, which Update above reacts to.
		admobdemo.instance.Video_m = true;
		Volume.volume.loading.SetActive(true);
		Volume.volume.load_back.GetComponent<Button> ().onClick.AddListener (OnGameover);
		yield return new WaitForSeconds (1);
		admobdemo.instance.ShowInterstitial ();
		yield return new WaitForSeconds (3);
		Volume.volume.load_back.SetActive (true);
	}
	public void OnBacks(){
	}
}
