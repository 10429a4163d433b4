/*
 * Describes one inventory or equipment slot and manages the item icon under it. Callers set its
 * kind, location, index and box flag. The shown item is found as the first child tagged Item,
 * while the Item property is set by SpawnChildItem when it creates a pooled icon and cleared by
 * DespawnChildItem.
 */
using Lean.Pool;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ItemSlot : MonoBehaviour
{
    [SerializeField] private ItemObj itemObj;

    private ItemManager itemManager;
    private GameManager gameManager;

    public bool IsInBox { get; private set; }
    public Constants.CItemSlot CItemSlot { get; private set; }
    public Constants.CEquipmentLocation CEquipmentLocation { get; private set; }
    public int Index { get; private set; }
    public Item Item { get; private set; }

    private void Awake()
    {
        // On the title scene the manager lookups are skipped, so both fields stay null there.
        if (Constants.CScene.Title.ToString() == SceneManager.GetActiveScene().name)
        {
            return;
        }

        gameManager = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.GameManager.ToString()).GetComponent<GameManager>();
        itemManager = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.ItemManager.ToString()).GetComponent<ItemManager>();
    }

    private void Start()
    {
    }

    public void SetIsInBox(bool isInBox)
    {
        IsInBox = isInBox;
    }

    public void SetItemSlots(Constants.CItemSlot cItemSlot)
    {
        CItemSlot = cItemSlot;
    }

    public void SetEquipmentLocation(Constants.CEquipmentLocation cEquipmentLocation)
    {
        CEquipmentLocation = cEquipmentLocation;
    }

    public void SetIndex(int index)
    {
        Index = index;
    }

    public ItemObj GetChildItemObj()
    {
        // Only the first tagged child counts; any further tagged children are ignored here.
        Transform childItem = transform.EnumChildren()
            .Where(a => a.tag == Constants.CGameObjectTag.Item.ToString())
            .FirstOrDefault();

        //子にアイテムを持っていない場合、空を返す
        if (!childItem)
        {
            return null;
        }

        return childItem.GetComponent<ItemObj>();
    }

    public List<ItemObj> GetChildItemObjs()
    {
        return transform.EnumChildren()
            .Where(a => a.tag == Constants.CGameObjectTag.Item.ToString())
            .Select(a => a.GetComponent<ItemObj>())
            .ToList();
    }

    public Item GetChildItem()
    {
        ItemObj itemObj = GetChildItemObj();

        if (itemObj == null)
        {
            return null;
        }

        return itemObj.item;
    }

    public void InitializeChildItem(Item item, Sprite sprite)
    {
        ItemObj itemObj = GetChildItemObj();

        if (itemObj == null)
        {
            return;
        }

        itemObj.Initialize(item, sprite);
    }

    /// <summary>
    /// The margins default to 20 on each side and inset the icon inside the slot.
    /// </summary>
    public void SpawnChildItem(Item item, Sprite sprite, float left = 20f, float top = 20f, float right = 20f, float bottom = 20f)
    {
        Item = item;

        ItemObj itemObj = LeanPool.Spawn(this.itemObj);
        itemObj.Initialize(item, sprite);
        // Passing false keeps the prefab's local layout rather than its world position; sibling
        // index 2 puts the icon third among the slot's children, which sets its UI draw order.
        itemObj.transform.SetParent(transform, false);
        itemObj.transform.SetSiblingIndex(2);

        //埋め込み
        itemObj.GetComponent<RectTransform>().SetStretchedRectOffset(left, top, right, bottom);
    }

    public void DespawnChildItem()
    {
        // This only clears the property; the caller must return the icon objects to the pool, as
        // EquipmentItemList does.
        Item = null;
    }
}
