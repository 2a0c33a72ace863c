/*
 * Saves and restores level state in two stores: a JSON file under persistentDataPath and
 * PlayerPrefs keys. The JSON file holds texture names, active flags and disabled-button names
 * gathered by a depth-first walk of LevelControl's root. The PlayerPrefs keys hold where each prop
 * sits. Awake sets the paths and runs StartInit, which seeds the file from the InitArchiveFile
 * resource. Start restores props, then hooks SaveLevelInfo to every Button under the root, so each
 * click rewrites the file. SaveJson always writes the PlayerPrefs keys through OnProp_save before
 * the file.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Json存档控制
/// </summary>
public class JsonArchiveControl : MonoBehaviour
{
    public static JsonArchiveControl instance;
	public Transform prpo;
	public Transform dy;
	public GameObject[] props;
    /// <summary>
    /// 游戏信息
    /// </summary>
    public GameInfo info;
    /// <summary>
    /// 初始化游戏信息
    /// </summary>
    public GameInfo initInfo;

    /// <summary>
    /// Full file path, set in Awake; InitPath is a Resources name without extension, loaded as a
    /// TextAsset.
    /// </summary>
    public string Path;
    public string InitPath;
    /// <summary>
    /// 记录状态用的列表1
    /// </summary>
    List<bool> activeSelfList;
    /// <summary>
    /// 记录状态用的列表2
    /// </summary>
    List<string> buttonEnabledList;
    List<string> textureNameList;

    // Start is called before the first frame update
    void Start()
    {
		for (int i = 0; i < props.Length; i++) {
			if (PlayerPrefs.GetInt ("save" + i) == 1) {
				props [i].SetActive (true);
				props [i].GetComponent<Props_button> ().OnProps ();
			}
		}
        OnStart(LevelControl.instance.Root);

    }

    /// <summary>
    /// Depth-first over the whole subtree; each call adds another SaveLevelInfo listener, so
    /// calling it twice on the same root makes a click save twice.
    /// </summary>
    public void OnStart(GameObject item)
    {
        if (item.GetComponent<Button>())
        {
            item.GetComponent<Button>().onClick.AddListener(SaveLevelInfo);
        }

        for (int i = 0; i < item.transform.childCount; i++)
        {
            OnStart(item.transform.GetChild(i).gameObject);
        }

        
    }
    private void Awake()
    {
        // Assigned on every Awake, so the most recently awoken instance wins; Awake runs before
        // Start, so info is already loaded when Start hooks the buttons.
        instance = this;
        /*storage structure*/
        Path = Application.persistentDataPath + "/ArchiveFile.Json";
        InitPath = "InitArchiveFile";
        StartInit();



    }

    public void StartInit()
    {
        if (!File.Exists(Path))
        {          
            InitJson();
        }
        LoadJson();
        LoadInitJson();
        // On a version mismatch the file is rewritten from the template, but info in memory still
        // holds the values just loaded until the next LoadJson.
        if (info.SaveVersion != initInfo.SaveVersion)
        {
            InitJson();
        }
    }
    /// <summary>
    /// 控制存档的初始化
    /// </summary>
    public void InitJson()
    {
        string str = Resources.Load<TextAsset>(InitPath).text;
        GameInfo gameInfo =  JsonConvert.DeserializeObject<GameInfo>(str);

        // OpenNum is the only value carried over from the current info into the fresh template.
        gameInfo.OpenNum = info.OpenNum;
        File.WriteAllText(Path, JsonConvert.SerializeObject(gameInfo));
        
    }
    /// <summary>
    /// 读取控制信息
    /// </summary>
    public void LoadJson()
    {
        if (File.Exists(Path) == false)
        {
            // A missing file is first written from the current info, and SaveJson also writes the
            // PlayerPrefs keys, so the read below always finds a file.
            SaveJson();
        }
        string str = File.ReadAllText(Path);
        print(str);

        info = JsonConvert.DeserializeObject<GameInfo>(str);
        
        
    }
    /// <summary>
    /// 读取初始化控制信息
    /// </summary>
    public void LoadInitJson()
    {
        string str = Resources.Load<TextAsset>(InitPath).text;
        initInfo = JsonConvert.DeserializeObject<GameInfo>(str);
    }
    /// <summary>
    /// 存储关卡信息
    /// </summary>
    public void SaveLevelInfo()
    {
        if (LevelControl.instance)
        {
            // Lists are rebuilt on every save, so each save reflects only the current hierarchy.
            activeSelfList = new List<bool>();
            textureNameList = new List<string>();
            buttonEnabledList = new List<string>();

            SetInfo(LevelControl.instance.Root);

            // activeSelf and textureName get one entry per object in walk order, so index n in
            // both refers to the same object; buttonEnabled holds only names and is not aligned.
            info.activeSelf = activeSelfList.ToArray();
            info.buttonEnabled = buttonEnabledList.ToArray();
            info.textureName = textureNameList.ToArray();
            SaveJson();
        }       
    }
    /// <summary>
    /// 保存信息到文件
    /// </summary>
    public void SaveJson()
    {
		OnProp_save ();
        if (File.Exists(Path))
        {
            File.Delete(Path);
        }
        File.WriteAllText(Path, JsonConvert.SerializeObject(info));
    }
    /// <summary>
    /// 暂未使用
    /// </summary>
    public void SaveInitJson()
    {
       
    }
    /// <summary>
    /// 递归信息生成信息列表
    /// </summary>
    /// <param name="item"></param>
    public void SetInfo(GameObject item)
    {
        if (item.GetComponent<RawImage>() && item.GetComponent<RawImage>().texture)
        {
            textureNameList.Add(item.GetComponent<RawImage>().texture.name);        
        }
        else
        {
            // An empty string keeps textureName the same length as activeSelf when an object has
            // no RawImage or texture.
            textureNameList.Add(string.Empty);
           
        }
        if (item.GetComponent<Button>() && item.GetComponent<Button>().enabled == false)
        {
            print(item.name);

            print(item.activeSelf);
            buttonEnabledList.Add(item.name);
        }
        activeSelfList.Add(item.activeSelf);
        for (int i = 0; i < item.transform.childCount; i++)
        {
            SetInfo(item.transform.GetChild(i).gameObject);
        }      
    }
		/// <summary>
		/// For prop index i: under prpo it stores save=1, prop as 1 or 0, a greyed flag, and
		/// pe[0]'s name when rep is non-empty; under dy it stores save=2; elsewhere no keys change.
		/// </summary>
		public void OnProp_save(){

			for (int i = 0; i < props.Length; i++) {
				if (props [i].transform.parent == prpo) {
					PlayerPrefs.SetInt ("save" + i, 1);
					if (props [i].GetComponent<Props_button> ().prop) {
						PlayerPrefs.SetInt ("prop"+i,1);
					} else {
						PlayerPrefs.SetInt ("prop"+i,0);
						// Matches the exact grey that Props_button.Onback sets on a used item
						// without the prop flag.
						if (props [i].GetComponent<RawImage> ().color == new Color (0.4f, 0.4f, 0.4f)) {
							PlayerPrefs.SetInt ("itm_colol"+i,1);

						} 
					}
					if (props [i].GetComponent<Props_button> ().rep.Length>0) {
						PlayerPrefs.SetString ("saveitm" + i, props [i].GetComponent<Props_button> ().pe [0].name);
					} 
				} else if(props [i].transform.parent == dy){
					
					// Start and AutomaticSave restore only value 1, and Props_button listens for
					// pickup only at 0, so a prop marked 2 stays inactive and unpickable.
					PlayerPrefs.SetInt ("save" + i, 2);
				}
			}


		}
}
