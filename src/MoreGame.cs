/*
 * Builds one button per Infors entry by cloning the container's first child, shows each entry's
 * icon and name, and opens its link on click, while Show and OnBtnCloseClick toggle the panel.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoreGame : MonoBehaviour
{
    public List<MoreGameInfor> Infors;
    public Transform MoreGameContainer;

    void Start()
    {
        CreateItems();
    }
    void CreateItems()
    {
        if (Infors.Count > 0)
        {

            // The container needs at least one child, since its first child is both the template
            // and the item for entry 0.
            GameObject firstItem = MoreGameContainer.GetChild(0).gameObject;
            firstItem.name = "0";
            CreateNewItem(0, firstItem);
            for (int i = 1; i < Infors.Count; i++)
            {
                GameObject itemClone = GameObject.Instantiate(firstItem, MoreGameContainer);
                itemClone.name = i.ToString();
                CreateNewItem(i, itemClone);
            }
        }
    }

    private void CreateNewItem(int index, GameObject obj)
    {
        Button _button = obj.GetComponent<Button>();
        _button.onClick.AddListener(() =>
        {
            // The index comes from the object's name when clicked, so renaming an item changes
            // which link opens.
            OpenLink(int.Parse(obj.name));
        });
        // The item's child 0 must hold an Image, and child 1 a Text.
        obj.transform.GetChild(0).GetComponent<Image>().sprite = Infors[index].AndroidIcon;
        obj.transform.GetChild(1).GetComponent<Text>().text = Infors[index].AndroidName;
    }

    private void OpenLink(int index)
    {

        Application.OpenURL(Infors[index].AndroidLink);

    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
    public void OnBtnCloseClick()
    {
        gameObject.SetActive(false);
    }
    public void Onprav()
    {
        Application.OpenURL("https://www.gamestudio.example/privacy.html");
    }
}
