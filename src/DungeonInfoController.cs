/*
 * Fills the dungeon selection panel with the description, the list of obtainable drop items and
 * the background image of the highlighted dungeon. A change to either the button or the page
 * rebuilds all three. The dungeon's index is buttonNum + page * DungeonMenuLine; with 4 lines,
 * button 2 on page 1 is index 6.
 */
using System.Linq;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class DungeonInfoController : MonoBehaviour
{
    [SerializeField] DungeonMenuManager dungeonMenuManager;
    [SerializeField] TextMeshProUGUI Text_dungeonInfo;
    [SerializeField] TextMeshProUGUI Text_dungeonGetableItems;
    [SerializeField] Image Image_DungeonImage;
    System.Collections.Generic.List<Item> itemList;
    System.Collections.Generic.List<Dungeon> dungeonList;
    System.Collections.Generic.List<DungeonAppearance> dungeonAppearanceList;
    void Start()
    {
        itemList = LoadCSVUtils.LoadItemList();
        dungeonList = LoadCSVUtils.LoadDungeonList();
        dungeonAppearanceList = LoadCSVUtils.LoadDungeonAppearanceList();
        dungeonMenuManager.RPDungeonMenuButtonNum.ObserveEveryValueChanged(a => a.Value)
            .Subscribe(buttonNum =>
            {
                Text_dungeonInfo.text = GetDungeonInfo(buttonNum, dungeonMenuManager.RPDungeonMenuPage.Value);
                Text_dungeonGetableItems.text = GetDungeonGetableItems(buttonNum, dungeonMenuManager.RPDungeonMenuPage.Value);
                Image_DungeonImage.sprite = GetDungeonBackgroundSprite(buttonNum, dungeonMenuManager.RPDungeonMenuPage.Value);
            }).AddTo(gameObject);

        dungeonMenuManager.RPDungeonMenuPage.ObserveEveryValueChanged(a => a.Value)
            .Subscribe(dungeonMenuPage =>
            {
                Text_dungeonInfo.text = GetDungeonInfo(dungeonMenuManager.RPDungeonMenuButtonNum.Value, dungeonMenuPage);
                Text_dungeonGetableItems.text = GetDungeonGetableItems(dungeonMenuManager.RPDungeonMenuButtonNum.Value, dungeonMenuPage);
                Image_DungeonImage.sprite = GetDungeonBackgroundSprite(dungeonMenuManager.RPDungeonMenuButtonNum.Value, dungeonMenuPage);
            }).AddTo(gameObject);
    }

    string GetDungeonInfo(int buttonNum, int page = 0)
    {
        // Indexes the list by position, so the list order must match the menu layout.
        return dungeonList[buttonNum + page * dungeonMenuManager.DungeonMenuLine].Description;
    }

    string GetDungeonGetableItems(int buttonNum, int page = 0)
    {
        // The dungeon id is taken as list index + 1, so index 6 matches dungeon id 7.
        var dungeonAppearances = dungeonAppearanceList.Where(i => i.dungeonId == buttonNum + page * dungeonMenuManager.DungeonMenuLine + 1).ToList();
        string itemNames = "";
        foreach (var dungeonAppearance in dungeonAppearances)
        {
            // Find returns null for an unknown drop id, so ItemName would then throw.
            var itemName = itemList.Find(j => j.id == dungeonAppearance.dropItemId).ItemName;
            // A Contains check on the names already added skips repeated names.
            if (!itemNames.Split(", ").Contains(itemName))
            {
                itemNames += itemName;
                itemNames += ", ";
            }
        }
        // The loop leaves a trailing ", ". Only the last one is removed, and an empty result (no
        // appearances) is returned as is.
        if (itemNames != "")
        {
            int index = itemNames.LastIndexOf(", ");
            itemNames = itemNames.Remove(index, 2);
        }
        return itemNames;
    }

    Sprite GetDungeonBackgroundSprite(int buttonNum, int page = 0)
    {
        var fileName = dungeonList[buttonNum + page * dungeonMenuManager.DungeonMenuLine].FileName;
        return LoadSpriteUtils.GetDungeonBackgroundSprite(fileName);
    }
}
