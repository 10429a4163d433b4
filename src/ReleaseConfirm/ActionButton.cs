/*
 * Handles the confirm button of a release dialog, charging the required gold when the player's
 * capital covers it and telling the panel whether the release succeeded or failed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using TMPro;

namespace ReleaseConfirm
{
    public class ActionButton : MonoBehaviour
    {
        [SerializeField] private DungeonMenuManager dungeonMenuManager;
        [SerializeField] private CapitalManager capitalManager;
        [SerializeField] private PanelController panelController;

        private List<Dungeon> dungeonList = null; // 現在表示中のダンジョンリスト

        /// <summary>
        /// Stays 0 until SetRequiredGold is called.
        /// </summary>
        private int requiredGold;

        private Image buttonImage;
        private TextMeshProUGUI label;

        private void Awake()
        {
            buttonImage = GetComponent<Image>();
            label       = GetComponentInChildren<TextMeshProUGUI>();
        }

        /// <summary>
        /// The check uses &gt;=, so exactly enough gold succeeds. Example: capital 100 and required
        /// 100 deducts 100, then reports success. Any shortfall changes nothing and reports
        /// failure.
        /// </summary>
        public void OnClick()
        {
            if (capitalManager.RPCapital.Value >= requiredGold)
            {
                capitalManager.DecreaseCapital(requiredGold);
                panelController.SuccessfulRelease();
            }
            else
            {
                panelController.FailedToRelease();
            }
        }

        /// <summary>
        /// Hides or shows the Image on this object and the first TextMeshPro label found in its
        /// children.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            buttonImage.enabled = enabled;
            label.enabled       = enabled;
        }

        public void SetRequiredGold(int requiredGold)
        {
            this.requiredGold = requiredGold;
        }
    }
}
