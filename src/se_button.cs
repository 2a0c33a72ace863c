/*
 * Plays clip a through the shared Volume singleton on each click; Ondoor plays clip 5 after 0.8
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class se_button : MonoBehaviour
{
    public int a;
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(Onse_Button);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Onse_Button()
    {
        Volume.volume.OnSound(a);
    }

    public void Ondoor()
    {
        Volume.volume.OnDelay();
    }


}
