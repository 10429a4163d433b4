/*
 * Shows the shared item description panel while the pointer is over a slot that holds an item. It
 * puts the panel beside the slot and keeps the text in step with replacements in the equipment
 * list until the pointer leaves.
 */
using System;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HoverItemDescription : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	[SerializeField]
	private CanvasScaler canvasScaler;

	[SerializeField]
	private ItemManager itemManager;

	private ItemDescription itemDescription;

	private IDisposable disposable;

	private void Start()
	{
		// The panel is found by tag once and starts hidden with an instant fade.
		itemDescription = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.ItemDescription.ToString()).GetComponent<ItemDescription>();
		itemDescription.canvasGroup.FadeOut(0f);
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		// Without a child tagged Item the slot is empty, so no panel or subscription is set up.
		GameObject itemObject = gameObject.GetChildren(false).FirstOrDefault(a => a.tag == Constants.CGameObjectTag.Item.ToString());
		if (itemObject == null)
		{
			return;
		}
		// When an equipment entry is replaced with a non-null item, the text is redrawn from the
		// hovered object's current item. When an entry is cleared and the removed item is the
		// hovered one, the panel hides and this subscription ends.
		disposable = itemManager.RPEquipmentItemList.ObserveReplace().Subscribe(value =>
		{
			Item hoveredItem = GetItem(itemObject);
			if (value.NewValue != null)
			{
				SetItemDescription(hoveredItem);
			}
			else if (hoveredItem == value.OldValue)
			{
				itemDescription.canvasGroup.FadeOut(0.2f);
				disposable?.Dispose();
			}
		}).AddTo(gameObject);
		SetItemDescription(GetItem(itemObject));
		itemDescription.canvasGroup.FadeIn(0.2f);
		// The offset scales with screen width. With a reference width of 1920 on a 960-pixel
		// screen, scale is 0.5, so the panel sits 90 px sideways and 125 px up.
		float scale = Screen.width / canvasScaler.referenceResolution.x;
		// A slot in the left half puts the panel to its right, and a slot in the right half puts
		// it to its left, so the panel stays on screen.
		if (transform.position.x < Screen.width / 2f)
		{
			itemDescription.transform.position = new Vector2(transform.position.x + 180f * scale, transform.position.y + 250f * scale);
		}
		else
		{
			itemDescription.transform.position = new Vector2(transform.position.x - 180f * scale, transform.position.y + 250f * scale);
		}
	}

	/// <summary>
	/// The subscription made on entry is disposed here, so a later list change no longer redraws
	/// the panel for this slot.
	/// </summary>
	public void OnPointerExit(PointerEventData eventData)
	{
		itemDescription.canvasGroup.FadeOut(0.2f);
		disposable?.Dispose();
	}

	private Item GetItem(GameObject itemObject)
	{
		return itemObject.GetComponent<ItemObj>().item;
	}

	private void SetItemDescription(Item item)
	{
		itemDescription.SetDescription(item);
	}
}
