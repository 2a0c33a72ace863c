/*
 * Toggles mute on both the music source and Volume's shared sound source, swaps the button
 * texture, and persists the state in PlayerPrefs "mute": 1 is muted, 0 or unset is unmuted.
 */
using UnityEngine.UI;
using UnityEngine;
public class Mute : MonoBehaviour {
	public AudioSource music;
	public Texture on;
	public Texture off;
	void Start () {
		if (PlayerPrefs.GetInt ("mute") == 0) {
			music.mute=false;
			Volume.volume.sound.mute=false;
			GetComponent<RawImage> ().texture = on;
		} else {
			music.mute=true;
			Volume.volume.sound.mute=true;
			GetComponent<RawImage> ().texture = off;
		}
	}

	void Update () {
		
	}
	public void Onmute(){
		if(music.mute==false){
			music.mute=true;
			Volume.volume.sound.mute=true;
			GetComponent<RawImage> ().texture = off;
			PlayerPrefs.SetInt ("mute", 1);
		}else{
			music.mute=false;
			Volume.volume.sound.mute=false;
			GetComponent<RawImage> ().texture = on;
			// Sound 0 plays only on unmute, after the shared source is audible again.
			Volume.volume.OnSound (0);
			PlayerPrefs.SetInt ("mute", 0);
		}
	}
}
