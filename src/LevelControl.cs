/*
 * Restores a saved UI layout when a save file exists. LevelInit has JsonArchiveControl load its
 * JSON, OnProp_Load places each prop by its PlayerPrefs flags, and SetInfo walks the Root
 * hierarchy, applying one slot of the info arrays to each node. The counter infoNum ties nodes to
 * slots, so the arrays must list nodes in the same depth-first order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class LevelControl : MonoBehaviour
{
    public static LevelControl instance;

    public GameObject Root;
    /// <summary>
    /// Next sibling slot under prpo; it keeps counting across OnProp_Load calls, so props land in
    /// order of i.
    /// </summary>
    int siblingIndex = 0;
    int infoNum;

    void Start()
    {

        if (File.Exists(Application.persistentDataPath + "/ArchiveFile.Json"))
        {
            LevelInit();
        }
    }
    
    void Awake()
    {
        instance = this;
    }


    public void LevelInit()
    {
        JsonArchiveControl.instance.LoadJson();

        OnProp_Load();
        SetInfo(Root);
        // Reset after the walk so a later LevelInit starts again at slot 0.
        infoNum = 0;
        Root.SetActive(true);
    }

    public void OnProp_Load()
    {

        for (int i = 0; i < JsonArchiveControl.instance.props.Length; i++)
        {
            // A save flag of 1 puts the prop under prpo and wires its click handlers, 2 puts it
            // under dy, and any other value (0 also when the key is missing) leaves it in place.
            if(PlayerPrefs.GetInt("save" + i) == 1)
            {
                JsonArchiveControl.instance.props[i].transform.SetParent(JsonArchiveControl.instance.prpo);

                JsonArchiveControl.instance.props[i].transform.SetSiblingIndex(siblingIndex);
                siblingIndex++;
                JsonArchiveControl.instance.props[i].GetComponent<Button>().onClick.AddListener(JsonArchiveControl.instance.props[i].GetComponent<Props_button>().OnProps_y);
                JsonArchiveControl.instance.props[i].GetComponent<Props_button>().fe[0].GetComponent<Button>().onClick.AddListener(JsonArchiveControl.instance.props[i].GetComponent<Props_button>().Onback);

                if (PlayerPrefs.GetInt("itm_colol" + i) == 1)
                {
                    JsonArchiveControl.instance.props[i].GetComponent<RawImage>().color = new Color(0.4f, 0.4f, 0.4f);
                }
                if (PlayerPrefs.GetInt("prop" + i) == 1)
                {
                    Debug.Log(i);
                }
                else
                {
                    // Any prop flag other than 1 clears prop; 1 keeps the component's own value.
                    JsonArchiveControl.instance.props[i].GetComponent<Props_button>().prop = false;
                }

                if (PlayerPrefs.HasKey("saveitm" + i) && JsonArchiveControl.instance.props[i].GetComponent<Props_button>().rep.Length > 0)
                {
                    // The saved name is looked up under Resources/mate1; if it yields the same
                    // texture as rep[0], me is cleared.
                    JsonArchiveControl.instance
                    .props[i].GetComponent<Props_button>().pe[0] = Resources.Load<Texture>("mate1/" + PlayerPrefs.GetString("saveitm" + i));
                    if(JsonArchiveControl.instance.props[i].GetComponent<Props_button>().pe[0] == JsonArchiveControl.instance.props[i].GetComponent<Props_button>().rep[0])
                    {
                        JsonArchiveControl.instance.props[i].GetComponent<Props_button>().me = false;
                    }
                    
                }
            }
            else if(PlayerPrefs.GetInt("save" + i) == 2)
            {
                JsonArchiveControl.instance.props[i].transform.SetParent(JsonArchiveControl.instance.dy);
            }
        }
    }

    public void SetInfo(GameObject item)
    {
        item.SetActive(JsonArchiveControl.instance.info.activeSelf[infoNum]);

        if(item.GetComponent<RawImage>())
        {
            Texture texture = Resources.Load<Texture>("mate1/" + JsonArchiveControl.instance.info.textureName[infoNum]);
            if(!texture)
            {
                // Lookup tries Resources/mate1, then UI; if both fail, the texture becomes null.
                texture = Resources.Load<Texture>("UI/" + JsonArchiveControl.instance.info.textureName[infoNum]);
            }
            if(item.GetComponent<RawImage>().texture != texture)
            {
                item.GetComponent<RawImage>().texture = texture;
            }
        }

        if(item.GetComponent<Button>())
        {
            // Each buttonEnabled entry equal to this node's name disables its Button.
            for (int buttonIndex = 0; buttonIndex < JsonArchiveControl.instance.info.buttonEnabled.Length; buttonIndex++)
            {
                if(item.name == JsonArchiveControl.instance.info.buttonEnabled[buttonIndex])
                {
                    item.GetComponent<Button>().enabled = false;
                }
            }

        }



        // Counting before the children gives pre-order slots: Root with children A (holding A1)
        // and B gets Root 0, A 1, A1 2, B 3.
        infoNum++;
        for (int index = 0; index < item.transform.childCount; index++)
        {
            SetInfo(item.transform.GetChild(index).gameObject);
        }
    }


}
