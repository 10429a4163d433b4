/*
 * Moves the party into the next round. The enemy is reset off to the right and hidden, then the
 * ally walks while the background slides. The enemy walks in only if the dungeon is still in its
 * Walk state.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using DG.Tweening;

public class WalkDungeonUIController : MonoBehaviour
{
    [SerializeField] private DungeonManager dungeonManager;
    [SerializeField] private Dungeons.Background background;
    [SerializeField] private Dungeons.AllyCharacter allyCharacter;
    [SerializeField] private Dungeons.EnemyCharacter enemyCharacter;
    [SerializeField] private Dungeons.AnimConfig animConfig;
    [SerializeField] private BossAlertAnimation bossAlertAnimation;

    public async UniTask WalkDungeon(int round)
    {
        dungeonManager.SetIsAnimation(true);
        enemyCharacter.SetPosition(new Vector2(4.5f, -1.1f));
        enemyCharacter.SetEnabled(false);

        // Round 1 skips the walk. With a RoundCount of 3, rounds 2 and 3 are ordinary, and round 4
        // or later plays the boss alert.
        if (round > 1)
        {
            if (round <= dungeonManager.RPDungeon.Value.RoundCount)
            {
                SEController.GoNextRound();
                await UniTask.WhenAll(
                    allyCharacter.WalkRight(-2.0f, animConfig.PlayerWalkTime),
                    background.Slide(animConfig.BgSlideTime));
            }
            else
            {
                BGMController.StopBgm();
                // The boss alert, the ally walk and the background slide run together. The alert
                // lasts the same PlayerWalkTime as the walk.
                await UniTask.WhenAll(
                    bossAlertAnimation.StartAnimation(animConfig.PlayerWalkTime, animConfig.AlertSeCount),
                    allyCharacter.WalkRight(-2.0f, animConfig.PlayerWalkTime),
                    background.Slide(animConfig.BgSlideTime));
                // Boss music starts only if the state is still Walk after the alert.
                if (dungeonManager.RPDungeonState.Value == CDungeonState.Walk)
                {
                    BGMController.PlayBoss();
                }
            }
        }

        // Otherwise the enemy stays hidden at its reset position.
        if (dungeonManager.RPDungeonState.Value == CDungeonState.Walk)
        {
            enemyCharacter.SetEnabled(true);
            await enemyCharacter.WalkLeft(2.0f, animConfig.EnemyWalkTime);
        }

        dungeonManager.SetIsAnimation(false);
    }
}
