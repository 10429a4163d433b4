/*
 * While an item is dragged in refining mode, previews what it would refine into with the item
 * currently under the pointer. OnBeginDrag looks up the game manager, the description panel and
 * the canvas scaler by tag, and caches whether refining is active. OnDrag depends on those
 * lookups, so it only works after OnBeginDrag has run. On each drag frame it raycasts for an item,
 * asks AlchemyChecker for the result of the pair, and shows or hides the panel beside the dragged
 * item. OnEndDrag fades the panel out.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(ItemObj))]

public class AlchemyDescription : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private GameManager gameManager;
    private CanvasScaler canvasScaler;
    private ItemDescription itemDescription;
    private ItemObj targetItemObj;
    private bool isAlchemyMode;
    private ItemObj itemObj;

    public void OnBeginDrag(PointerEventData eventData)
    {
        gameManager = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.GameManager.ToString()).GetComponent<GameManager>();
        itemDescription = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.ItemDescription.ToString()).GetComponent<ItemDescription>();
        canvasScaler = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.GameCanvas.ToString()).GetComponent<CanvasScaler>();
        itemObj = GetComponent<ItemObj>();

        // Refining mode is sampled once per drag, so toggling it mid-drag has no effect until the
        // next drag starts.
        isAlchemyMode = gameManager.RPCGameStates.Where(a => a == Constants.CGameState.Refining).Count() != 0;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isAlchemyMode) return;

        List<RaycastResult> raycastResults = new List<RaycastResult>();

        EventSystem.current.RaycastAll(eventData, raycastResults);

        targetItemObj = null;
        // When several hits are tagged Item and carry an ItemObj, the last one in the result list
        // becomes the target.
        foreach (RaycastResult result in raycastResults)
        {
            if (result.gameObject.CompareTag(Constants.CGameObjectTag.Item.ToString()) && result.gameObject.GetComponent<ItemObj>())
            {
                targetItemObj = result.gameObject.GetComponent<ItemObj>();
            }
        }

        // targetItemObj is cleared on every drag frame, so only an item under the pointer now is
        // previewed.
        if(targetItemObj != null)
        {
            var resultItem = SingletonMonoBehaviour<AlchemyChecker>.Instance.GetRefineItem(itemObj.item.id, targetItemObj.item.id);

            // When there is no recipe for the pair, the panel fades out and keeps its previous
            // position.
            if(resultItem == null)
            {
                itemDescription.canvasGroup.FadeOut(0.2f);
                return;
            }

            itemDescription.SetDescription(resultItem);
            itemDescription.canvasGroup.FadeIn(0.2f);
            
            // Offsets are scaled by the ratio of screen width to reference width; for example,
            // 1920 / 1280 = 1.5 moves the panel 270 px sideways and 375 px up.
            var screenMagnification = Screen.width / canvasScaler.referenceResolution.x;

            // Items on the left half of the screen get the preview to their right, and items on the
            // right half get it to their left.
            if (transform.position.x < Screen.width / 2f)
            {
                itemDescription.transform.position = new Vector2(transform.position.x + 180 * screenMagnification, transform.position.y + 250 * screenMagnification);
            }
            else
            {
                itemDescription.transform.position = new Vector2(transform.position.x - 180 * screenMagnification, transform.position.y + 250 * screenMagnification);
            }
        }
       

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // This runs even when no preview was shown, such as outside refining mode.
        itemDescription.canvasGroup.FadeOut(0.2f);
    }
}
