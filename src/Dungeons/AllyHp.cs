/*
 * Drives the ally HP gauge from the main character's reactive status. The character level picks
 * the matching row of the base-status table to set the gauge maximum, and each HP change redraws
 * the fill and text. The battle state shows or hides the whole gauge. Awake gathers the child
 * Image and text components so that the subscriptions made in Start can draw with them.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Dungeons
{
    public class AllyHp : HpBase
    {
        [SerializeField] private MainCharaStatusManager mainCharaStatusManager;
        [SerializeField] private BattleManager         battleManager;

        private List<BaseStatus> baseStatuseList;
        
        private void Awake()
        {
            // Only the first Image collected becomes the fill bar, because UpdateUI in HpBase
            // fills index 0. All collected images are shown or hidden together.
            Image_images.AddRange(GetComponentsInChildren<Image>());
            Text_text = GetComponentInChildren<TextMeshProUGUI>();
        }

        private void Start()
        {
            baseStatuseList = LoadCSVUtils.LoadBaseStatusList();
            
            mainCharaStatusManager.RPLevel
                .ObserveEveryValueChanged(a => a.Value)
                .Subscribe(value =>
                {
                    // Uses the hp of the row whose level equals the new level, so level 3 takes
                    // the hp of the level-3 row.
                    maxHp = baseStatuseList.Find(i=>i.level == value).hp;
                })
                .AddTo(gameObject);
            
            mainCharaStatusManager.RPHp
                .ObserveEveryValueChanged(a => a.Value)
                .Subscribe(value =>
                {
                    // The fill ratio divides by whatever maxHp the level handler last stored.
                    UpdateUI(value);
                })
                .AddTo(gameObject);

            battleManager.RPBattleState            
                .ObserveEveryValueChanged(a => a.Value)
                .Subscribe(battleState =>
                {
                    // The gauge is visible only during an active battle: None, Won and Loss hide
                    // it, and any other state shows it.
                    switch (battleState)
                    {
                        case CBattleState.None:
                            SetEnabled(false);
                            break;
                        case CBattleState.Won:
                            SetEnabled(false);
                            break;
                        case CBattleState.Loss:
                            SetEnabled(false);
                            break;
                        default:
                            SetEnabled(true);
                            break;
                    }
                }).AddTo(gameObject);
        }
    }
}
