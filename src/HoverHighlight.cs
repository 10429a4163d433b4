/*
 * Shows a hover overlay image while the pointer is over a slot. DragDropItem also calls
 * HighlightSlot and NonHighlightSlot directly during drags.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HoverHighlight : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] Image Image_Hover;

    private void Start() {
        // The overlay starts hidden, whatever its enabled state in the scene.
        Image_Hover.enabled = false;
    }

    public void OnPointerEnter(PointerEventData eventData) {
        HighlightSlot();
    }

    public void OnPointerExit(PointerEventData eventData) {
        NonHighlightSlot();
    }

    public void HighlightSlot() {
        if (Image_Hover.enabled == false) {
            Image_Hover.enabled = true;
        }
    }

    public void NonHighlightSlot() {
        if (Image_Hover.enabled) {
            Image_Hover.enabled = false;
        }
    }
}
