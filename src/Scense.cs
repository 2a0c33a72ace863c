/*
 * Begins loading scene in the background at Start with activation held back; OnPlay and Onback
 * play the gd_s animation and, one second later, let the loaded scene take over. OnLevel raises
 * the shared Volume level to a when lower.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scense : MonoBehaviour
{
    public int a;
    public Animation anim;
    public string scene;

    AsyncOperation async;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(loadScene());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPlay()
    {
        anim.Play("gd_s");
        StartCoroutine(Anim());
        admobdemo.instance.RemoveBanner();
    }

    IEnumerator Anim()
    {
        yield return new WaitForSeconds(1);
        async.allowSceneActivation = true;
    }
    IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync(scene);
        // With activation off, the load halts near 90% and the yield waits until activation is
        // allowed.
        async.allowSceneActivation = false;

        yield return async;
    }


    public void OnLevel()
    {
        if (Volume.volume.level < a)
        {
            Volume.volume.level = a;
        }
    }

    public void Onback()
    {
        anim.Play("gd_s");
        StartCoroutine(back());
    }

    public void lef(int m)
    {

    }

    IEnumerator back()
    {
        yield return new WaitForSeconds(1);
        async.allowSceneActivation = true;
    }
}
