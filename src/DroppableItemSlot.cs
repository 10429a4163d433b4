/*
 * Decides, for one item slot, whether the item being dragged may be dropped on it, and shows the
 * answer by tinting the slot background light or grey. It watches the dragged item on ItemManager,
 * and every slot is re-enabled when the drag ends. During refining, only non-equipment slots whose
 * child item combines with the dragged one accept it. Otherwise, a chain of checks on slot kind
 * and equipment location decides. Other code reads canDropItem to accept or refuse the drop.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

[RequireComponent(typeof(ItemSlot))]
public class DroppableItemSlot : MonoBehaviour
{
    [SerializeField] private Image Image_background;

    private GameManager gameManager;
    private ItemManager itemManager;

    private Color activeColor = new Color(1f, 1f, 0.8235294f, 1f); //#FFFFD2
    private Color disabledColor = new Color(0.5411765f, 0.5411765f, 0.5411765f, 1f); //#8A8A8A
    public bool canDropItem { get; private set; }

    private void Awake()
    {
        // Found by tag in Awake so that both are ready when Start subscribes.
        gameManager = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.GameManager.ToString()).GetComponent<GameManager>();
        itemManager = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.ItemManager.ToString()).GetComponent<ItemManager>();
    }

    private void Start()
    {
        //ドラッグされているアイテムを監視する
        itemManager.RPDraggingItem
            .ObserveEveryValueChanged(a => a.Value)
            .Subscribe(draggingItem => {
                //ドラッグされているアイテムがない時
                if (draggingItem == null)
                {
                    //ドロップ可能判定をtrue
                    SetCanDropItem(true);

                    //背景色を明るくする
                    SetBackgroundColor(true);

                    return;
                }

                //ドラッグされているアイテムがある時
                ItemSlot itemSlot = GetComponent<ItemSlot>();

                //調合中の時
                if (gameManager.RPCGameStates.Contains(Constants.CGameState.Refining))
                {
                    //装備枠は除外
                    if (itemSlot.CItemSlot == Constants.CItemSlot.EQUIPMENT)
                    {
                        //ドロップ可能判定をfalse
                        SetCanDropItem(false);

                        //背景色を暗くする
                        SetBackgroundColor(false);

                        return;
                    }

                    //各アイテム枠の子に存在するアイテム
                    Transform childItem = transform.EnumChildren()
                        .Where(a => a.tag == Constants.CGameObjectTag.Item.ToString())
                        .FirstOrDefault();

                    //各アイテム枠の子にアイテムが存在する場合
                    Item curItem = childItem ? childItem.GetComponent<ItemObj>().item : null;
                    // This check uses the tagged child object rather than itemSlot.Item, and asks
                    // AlchemyChecker whether the pair yields an item.
                    if (curItem != null)
                    {
                        //調合可能アイテム (nullの場合は調合不可)
                        Item refineItem = SingletonMonoBehaviour<AlchemyChecker>.Instance.GetRefineItem(curItem.id, draggingItem.id);
                        bool isRefinable = refineItem != null;

                        //ドロップ可能判定
                        SetCanDropItem(isRefinable);

                        //背景色
                        SetBackgroundColor(isRefinable);

                        return;
                    }
                    else
                    {
                        //背景色
                        SetBackgroundColor(false);

                        //ドロップ可能判定
                        SetCanDropItem(false);

                        return;
                    }
                }

                //装備枠のドラッグ中処理
                if (itemSlot.CItemSlot == Constants.CItemSlot.EQUIPMENT)
                {
                    //装備部位と一致
                    bool isEquipment = draggingItem.cEquipmentLocation == itemSlot.CEquipmentLocation;

                    //ドロップ可能判定
                    SetCanDropItem(isEquipment);

                    //背景色
                    SetBackgroundColor(isEquipment);
                }

                //装備品ドラッグ時
                if (itemManager.RPDraggingCItemSlot.Value == Constants.CItemSlot.EQUIPMENT)
                {
                    //装備品設定
                    bool isEquipmentItem = itemSlot.Item != null && draggingItem.cEquipmentLocation == itemSlot.Item.cEquipmentLocation;
                    SetCanDropItem(isEquipmentItem);
                    SetBackgroundColor(isEquipmentItem);

                    //保管箱設定
                    if (itemSlot.CItemSlot == Constants.CItemSlot.PENDING)
                    {
                        //アイテムを格納している場合は一致で判定し、格納していない場合はtrue
                        isEquipmentItem = itemSlot.Item == null || draggingItem.cEquipmentLocation == itemSlot.Item.cEquipmentLocation;
                        SetCanDropItem(isEquipmentItem);
                        SetBackgroundColor(isEquipmentItem);
                    }
                }

                //所持品枠の時
                if (itemSlot.CItemSlot == Constants.CItemSlot.SELL)
                {
                    //ドロップ可能判定をtrue
                    SetCanDropItem(true);

                    //背景色を明るくする
                    SetBackgroundColor(true);
                }
            })
            .AddTo(gameObject);
    }

    /// <summary>
    /// 背景色設定
    /// </summary>
    /// <param name="isDroppableItem">ドロップ可能アイテムかどうか</param>
    private void SetBackgroundColor(bool isDroppableItem)
    {
        if (isDroppableItem)
        {
            Image_background.color = activeColor;
        }
        else
        {
            Image_background.color = disabledColor;
        }
    }

    /// <summary>
    /// ドロップ可能判定セッター
    /// </summary>
    /// <param name="canDropItem">ドロップ可能アイテムかどうか</param>
    private void SetCanDropItem(bool canDropItem)
    {
        this.canDropItem = canDropItem;
    }
}
