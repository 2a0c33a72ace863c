/*
 * Serializable data holder with no behaviour; all fields are public so a serializer can read and
 * write them.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Newtonsoft.Json;





/// <summary>
/// 需要持久化的数据
/// </summary>
[Serializable]
public class GameInfo
{

    public bool sound;
    public bool[] activeSelf;
    public string[] textureName;
    public string[] buttonEnabled;

    public bool LevelClear;


    public string SaveVersion;
    public int BundleVersion;
    public int OpenNum;
}
