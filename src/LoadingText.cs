/*
 * Animates a Text label as Loading plus a growing row of dots: one dot is added every half second
 * of real time, and after three dots it resets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingText : MonoBehaviour
{

    private Text text;
    void OnEnable()
    {
        text = GetComponent<Text>();
        text.text = "Loading";

        StartCoroutine("UpdateText");
    }

    private void OnDisable()
    {
        StopCoroutine("UpdateText");
    }

    IEnumerator UpdateText()
    {
        // Real time keeps the animation running even when timeScale is zero.
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + 0.5f)
        {
            yield return null;
        }

        if (text.text.Length < 10)
        {
            text.text += ".";
        }
        else
        {
            text.text = "Loading";
        }


        StartCoroutine("UpdateText");

    }

}
