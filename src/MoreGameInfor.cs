/*
 * Holds one other game's Android icon, name and link for MoreGame.
 */
using System;
using UnityEngine;

[Serializable]
public class MoreGameInfor
{
    public Sprite AndroidIcon;
    public string AndroidName;
    public string AndroidLink;
}
