/*
 * Closes a dungeon visit, one step after another. The ally walks left to x -4.5, both characters
 * are hidden, and then the background fades from alpha 1 to 0 and is disabled.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

public class EndDungeonUIController : MonoBehaviour
{
    [SerializeField] private Dungeons.Background background;
    [SerializeField] private Dungeons.AllyCharacter allyCharacter;
    [SerializeField] private Dungeons.EnemyCharacter enemyCharacter;
    [SerializeField] private Dungeons.AnimConfig animConfig;

    public async UniTask EndDungeon()
    {
        await allyCharacter.WalkLeft(-4.5f, animConfig.PlayerWalkTime);
        allyCharacter.SetEnabled(false);
        enemyCharacter.SetEnabled(false);
        await background.Transition(1f, 0f, animConfig.BgTransitionTime);
        background.SetEnabled(false);
    }
}
