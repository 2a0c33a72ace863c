using UnityEngine;
using System.Collections;

public class NetworkErrorWindow : MonoBehaviour
{
	public GameObject[]signal;
	Coroutine coroutine;
	// Use this for initialization
	void OnEnable ()
	{
		// Rebuilt from the children on every enable, so any child added later joins the sequence.
		signal = new GameObject[transform.childCount];
		for (int i = 0; i < signal.Length; i++) {
			signal [i] = transform.GetChild (i).gameObject;
		}
		CloseSignal ();
		coroutine = StartCoroutine (UpdateSignal ());
	}
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable ()
	{
		StopCoroutine (coroutine);
	}

	/// <summary>
	/// Updates the signal.
	/// </summary>
	/// <returns>The signal.</returns>
	IEnumerator UpdateSignal ()
	{
		float start = Time.realtimeSinceStartup;
		// Uses real time so the animation keeps running whatever Time.timeScale is.
		while (Time.realtimeSinceStartup < start + 0.5f) {
			yield return null;
		}

		// Lights the first inactive child each tick; once all are lit, the tick turns them all
		// off. With 3 children: 1, 1-2, 1-2-3, none, 1, …
		for (int i = 0; i < signal.Length; i++) {
			if (signal [i].activeSelf) {
				if (i == signal.Length - 1) {
					CloseSignal ();
				}
			} else {
				signal [i].SetActive (true);
				break;
			}
		}
		// Each tick starts its successor and stores its handle, so OnDisable stops the current
		// one.
		coroutine = StartCoroutine (UpdateSignal ());
	}

	/// <summary>
	/// Closes the signal.
	/// </summary>
	void CloseSignal ()
	{
		for (int i = 0; i < signal.Length; i++) {
			signal [i].SetActive (false);
		}
	}
}
