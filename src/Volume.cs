/*
 * Keeps one persistent audio and ad manager across scenes. It plays clips from oun, saves level,
 * and runs an idle timer: each fixed step adds 0.1, each click resets it, and reaching 300 shows
 * the loading overlay and an interstitial through ShowAdmob. CloseAdmob undoes this when admobdemo
 * reports interstitial_0 or from OnApplicationPause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Volume : MonoBehaviour
{
    public admobdemo admob;
    public static Volume volume;
    public int i;
    public AudioSource sound;
    public AudioClip[] oun;
    public float time;
    public int level = 1;
    public int More;
    public GameObject loading;
    public GameObject NetworkError;
    public GameObject load_back;
    public int FocusStatus;

    // Start is called before the first frame update
    void Start()
    {
    }

    void Update()
    {
        // A click is read every frame: frames without a fixed step would miss it in FixedUpdate.
        if (Input.GetMouseButtonDown(0))
        {
            time = 0;
        }
    }

    void Awake()
    {
        if (volume == null)
        {
            DontDestroyOnLoad(gameObject);
            volume = this;
            // The saved level wins; the inspector value is used only when no pref exists.
            level = PlayerPrefs.GetInt("level", level);
        }
        else if (volume != this)
        {
            Destroy(gameObject);
        }
    }

    public void OnSound(int a)
    {
        sound.PlayOneShot(oun[a]);
    }

    public void OnDelay()
    {
        StartCoroutine(sound_delay());
    }

    private void FixedUpdate()
    {
        time += 0.1f;

        // 300 takes 3000 fixed steps, about 60 seconds at Unity's default 0.02 s step.
        if(time >= 300)
        {
            time = 0;
            loading.SetActive(true);
            StartCoroutine(ShowAdmob());
        }

        // The "level" pref keeps level every step; Awake reads it back at the next start.
        PlayerPrefs.SetInt("level", level);

        // The error panel shows only while the loading overlay is up and there is no network.
        if (Application.internetReachability == NetworkReachability.NotReachable && loading.activeSelf)
        {
            Debug.Log("当前没有网络！");
            NetworkError.SetActive(true);
        }
        else
        {
            NetworkError.SetActive(false);
        }

        if(admobdemo.instance.interstitial_0)
        {
            CloseAdmob();
        }
    }

    IEnumerator ShowAdmob()
    {
        // Music is muted only when the mute pref is 0; CloseAdmob unmutes under the same test.
        if(PlayerPrefs.GetInt("mute") == 0)
        {
            GameObject.Find("Music").GetComponent<AudioSource>().mute = true;
        }
        
        yield return new WaitForSeconds(1f);
        
        admob.ShowInterstitial();
        yield return new WaitForSeconds(3f);
        load_back.SetActive(true);
    }

    IEnumerator sound_delay()
    {
        yield return new WaitForSeconds(0.8f);
        // Plays oun[5], so oun needs at least six clips.
        volume.OnSound(5);
    }

    void OnApplicationPause(bool focus)
    {
        // Unity passes false on resume: counting from 0, every second resume shows an ad; after
        // CloseAdmob sets 1, the next resume does.
        if (!focus)
        {
            FocusStatus++;
            if(FocusStatus == 2)
            {
                FocusStatus = 0;
                loading.SetActive(true);
                StartCoroutine(ShowAdmob());
            }
        }
        else
        {
            // Pausing while the overlay is up closes it.
            if (loading.activeSelf)
            {
                FocusStatus = 1;
                CloseAdmob();
            }
        }
    }

    public void CloseAdmob()
    {
        FocusStatus = 1;
        loading.SetActive(false);
        load_back.SetActive(false);
        if (PlayerPrefs.GetInt("mute") == 0)
        {
            GameObject.Find("Music").GetComponent<AudioSource>().mute = false;
        }
        admobdemo.instance.Removeinterstitial();
        admobdemo.instance.interstitial_0 = false;
    }


}
