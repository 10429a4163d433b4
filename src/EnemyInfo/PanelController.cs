/*
 * Shows or hides a panel by setting its CanvasGroup alpha from the battle state held on a
 * BattleManager. Awake caches the CanvasGroup before Start subscribes, and the subscription is
 * disposed along with this GameObject.
 */
using System;
using UniRx;
using UnityEngine;

namespace EnemyInfo
{
    public class PanelController : MonoBehaviour
    {
        [SerializeField] BattleManager battleManager;
        CanvasGroup canvasGroup;
        void Awake()
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        void Start()
        {
            // The value is checked each frame, and the current state is emitted first and then
            // each change.
            battleManager.RPBattleState.ObserveEveryValueChanged(a => a.Value)
                .Subscribe(value =>
                {
                    // None, Loss and Won hide the panel, and any other state shows it.
                    switch (value)
                    {
                        case CBattleState.None:
                            SetPanelEnabled(false);
                            break;
                        case CBattleState.Loss:
                            SetPanelEnabled(false);
                            break;
                        case CBattleState.Won:
                            SetPanelEnabled(false);

                            break;
                        default:
                            SetPanelEnabled(true);
                            break;
                    }
                })
                .AddTo(gameObject);
        }
        private void SetPanelEnabled(bool enabled)
        {
            // True becomes 1 and false becomes 0, so the panel is either fully opaque or fully
            // transparent. Only alpha is set, so interaction and raycast blocking are left
            // unchanged.
            canvasGroup.alpha = Convert.ToInt32(enabled);
        }
    }
}
