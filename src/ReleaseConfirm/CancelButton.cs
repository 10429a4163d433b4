/*
 * Handles the cancel button of a release dialog, sending the panel back to dungeon selection and
 * letting the panel hide or show the button's image and label.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using TMPro;

namespace ReleaseConfirm
{
    public class CancelButton : MonoBehaviour
    {
        [SerializeField] private PanelController panelController;

        private Image buttonImage;
        private TextMeshProUGUI label;

        private void Awake()
        {
            buttonImage = GetComponent<Image>();
            label       = GetComponentInChildren<TextMeshProUGUI>();
        }

        /// <summary>
        /// Charges nothing; it only asks the panel to return to dungeon selection.
        /// </summary>
        public void OnClickO()
        {
            panelController.ReturnDungeonSelect();
        }

        public void SetEnabled(bool enabled)
        {
            buttonImage.enabled = enabled;
            label.enabled       = enabled;
        }
    }
}
