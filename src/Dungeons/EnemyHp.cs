/*
 * Drives the enemy HP gauge from the dungeon manager. Each newly assigned monster sets the gauge
 * maximum from its own hp. Each change to the monster's HP redraws the fill and text, and the
 * battle state shows or hides the gauge. Awake collects the child components that the
 * subscriptions use.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Dungeons
{
    public class EnemyHp : HpBase
    {
        [SerializeField] private DungeonManager dungeonManager;
        [SerializeField] private BattleManager  battleManager;
        
        private void Awake()
        {
            Image_images.AddRange(GetComponentsInChildren<Image>());
            Text_text = GetComponentInChildren<TextMeshProUGUI>();
        }

        private void Start()
        {
            dungeonManager.RPMonster
                .ObserveEveryValueChanged(a => a.Value)
                .Where(value => value != null)
                .Subscribe(value =>
                {
                    // Takes the maximum from the monster's base hp, not from the current HP value.
                    maxHp = dungeonManager.RPMonster.Value.hp;
                })
                .AddTo(gameObject);
            
            dungeonManager.RPMonsterHp
                .ObserveEveryValueChanged(a => a.Value)
                .Subscribe(value =>
                {
                    // The fill ratio uses the maxHp of the current monster.
                    UpdateUI(value);
                })
                .AddTo(gameObject);

            battleManager.RPBattleState            
                .ObserveEveryValueChanged(a => a.Value)
                .Subscribe(battleState =>
                {
                    // The gauge is visible only during an active battle: None, Won and Loss hide
                    // it.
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
