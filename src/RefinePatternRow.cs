/*
 * Displays one alchemy recipe row: its number, the two input items and, once set, the refined
 * result, each as a sprite loaded by file name plus the item name.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RefinePatternRow : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI Text_Number;

    [SerializeField]
    private Image Image_Item01;

    [SerializeField]
    private Image Image_Item02;

    [SerializeField]
    private Image Image_RefinedItem;

    [SerializeField]
    private TextMeshProUGUI Text_Item01;

    [SerializeField]
    private TextMeshProUGUI Text_Item02;

    [SerializeField]
    private TextMeshProUGUI Text_RefinedItem;

    /// <summary>
    /// Kept so the owning list can find this row by matching the recipe's three item ids.
    /// </summary>
    public Alchemy Alchemy { get; private set; }

    public void SetAlchemy(Alchemy alchemy) =>
        this.Alchemy = alchemy;

    /// <summary>
    /// Shows the number followed by a period, so 7 becomes "7.".
    /// </summary>
    public void SetNumber(int number) =>
        this.Text_Number.text = $"{number}.";

    public void SetItem01(Item item)
    {
        this.Image_Item01.sprite = LoadSpriteUtils.GetItemSprite(item.fileName);
        this.Text_Item01.text = item.ItemName;
    }

    public void SetItem02(Item item)
    {
        this.Image_Item02.sprite = LoadSpriteUtils.GetItemSprite(item.fileName);
        this.Text_Item02.text = item.ItemName;
    }

    public void SetRefinedItem(Item item)
    {
        this.Image_RefinedItem.sprite = LoadSpriteUtils.GetItemSprite(item.fileName);
        this.Text_RefinedItem.text = item.ItemName;
    }
}
