/*
 * Turns clicks on child balloons into random item rewards. Each click picks a rarity by configured
 * weights, draws a random item of that rarity from the loaded item list, adds it to the SELL slot,
 * and shows its name on the balloon for three seconds. Start wires each child's button and builds
 * the rarity weight table that clicks depend on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class ItemMapEventController : MonoBehaviour
{
    [SerializeField] private ItemManager itemManager;

    private List<MapEventBalloonController> itemList;
    /// <summary>
    /// Weights keyed by the int value of each rarity, filled from the common config in Start.
    /// </summary>
    private Dictionary<int, float> itemCRarityDict;

    private void Start()
    {
        itemList = transform.EnumChildren().Select(a => a.GetComponent<MapEventBalloonController>()).ToList();
        itemList.ForEach(a =>
        {
            a.SetButtonEvent(() =>
            {
                ClickEvent(a);
            });
        });

        // レアリティＳからＤ確率dict
        itemCRarityDict = new Dictionary<int, float>();
        // D
        itemCRarityDict.Add((int) Constants.CRarity.D, LoadCSVUtils.LoadCommonConfig().ItemRarityDPercent);
        // C
        itemCRarityDict.Add((int) Constants.CRarity.C, LoadCSVUtils.LoadCommonConfig().ItemRarityCPercent);
        // B
        itemCRarityDict.Add((int) Constants.CRarity.B, LoadCSVUtils.LoadCommonConfig().ItemRarityBPercent);
        // A
        itemCRarityDict.Add((int) Constants.CRarity.A, LoadCSVUtils.LoadCommonConfig().ItemRarityAPercent);
        // S
        itemCRarityDict.Add((int) Constants.CRarity.S, LoadCSVUtils.LoadCommonConfig().ItemRaritySPercent);
    }

    public async void ClickEvent(MapEventBalloonController mapEventBalloon)
    {
        SEController.PickUpItem();
        // Duration 0 hides the button immediately, before the reward is rolled.
        mapEventBalloon.CloseBalloon(0);

        // 確率でアイテム決定
        var cRarity = GetCRarityRandom(itemCRarityDict);
        // アイテムリストから抽出
        var item = GetItemRandom(cRarity);
        // 所持アイテムに追加
        AddItem(item);
        string text =  item.ItemName + " GET";
        await mapEventBalloon.TimeoutLabel(3000, text);
    }

    private Constants.CRarity GetCRarityRandom(Dictionary<int, float> dict)
    {
        // The weighted pick yields an int key from the table, which is turned back into the rarity
        // enum.
        return (Constants.CRarity) System.Enum.ToObject(typeof(Constants.CRarity), RandomUtils.RandomWithWeight(dict));
    }

    private Item GetItemRandom(Constants.CRarity cRarity)
    {
        var itemList = LoadCSVUtils.LoadItemList();
        return RandomUtils.GetRandom(itemList.ToList().Where(a => a.cRarity == cRarity).ToList());
    }

    private void AddItem(Item item)
    {
        itemManager.AddItem(Constants.CItemSlot.SELL, item);
    }

    /// <summary>
    /// Picks among the balloons gathered from the children in Start.
    /// </summary>
    public MapEventBalloonController GetBallonRandom()
    {
        return RandomUtils.GetRandom(itemList);
    }
}
