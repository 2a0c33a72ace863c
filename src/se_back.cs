using UnityEngine;
using UnityEngine.UI;

public class se_back : MonoBehaviour
{
    // Start is called before the first frame update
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
        // Clip 2 in Volume.oun is the back sound.
        Volume.volume.OnSound(2);
    }
}
