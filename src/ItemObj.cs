/*
 * Holds the Item an inventory icon stands for; Initialize stores it and puts the given sprite on
 * the required Image, enabling the Image so the icon is drawn.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ItemObj : MonoBehaviour
{
    public Item item { get; private set; }

    public void SetItem(Item value)
    {
        item = value;
    }

    /// <summary>
    /// アイテムステータスセット
    /// </summary>
    public void Initialize(Item item, Sprite sprite)
    {
        //アイテム情報
        SetItem(item);

        //画像
        Image image = GetComponent<Image>();
        image.sprite = sprite;
        image.enabled = true;
    }
}
