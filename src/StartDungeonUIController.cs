/*
 * Opens a dungeon visit. It looks up the dungeon by id in the CSV list, loads that dungeon's
 * background sprite and fades the background in. It then places the ally off to the left and walks
 * it in. The characters start hidden in Start, and the enemy stays hidden here.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

public class StartDungeonUIController : MonoBehaviour
{
    [SerializeField] private DungeonManager dungeonManager;
    [SerializeField] private Dungeons.Background background;
    [SerializeField] private Dungeons.AllyCharacter allyCharacter;
    [SerializeField] private Dungeons.EnemyCharacter enemyCharacter;
    [SerializeField] private Dungeons.AnimConfig animConfig;
    private List<Dungeon> dungeonList;

    void Start()
    {
        dungeonList = LoadCSVUtils.LoadDungeonList();
        background.SetEnabled(false);
        allyCharacter.SetEnabled(false);
        enemyCharacter.SetEnabled(false);
    }

    public async UniTask StartDungeon(int dungeonId)
    {
        dungeonManager.SetIsAnimation(true);

        // dungeonId must match a loaded entry. Otherwise Find returns null, the FileName access
        // below throws, and IsAnimation stays true.
        var dungeon = dungeonList.Find(i => i.Id == dungeonId);

        // Everything is hidden first so the new sprite is not shown before its fade begins.
        background.SetEnabled(false);
        allyCharacter.SetEnabled(false);
        enemyCharacter.SetEnabled(false);
        var backgroundSprite = LoadSpriteUtils.GetDungeonBackgroundSprite(dungeon.FileName);
        background.SetSprite(backgroundSprite);
        SEController.GoDungeon();
        background.SetEnabled(true);
        await background.Transition(0f, 1f, animConfig.BgTransitionTime);
        allyCharacter.SetEnabled(true);
        // The ally enters at x -4.5 and stops at -2.0, the same point EndDungeon walks back out
        // to.
        allyCharacter.SetPosition(new Vector2(-4.5f, -0.7f));
        await allyCharacter.WalkRight(-2.0f, animConfig.PlayerWalkTime);

        dungeonManager.SetIsAnimation(false);
    }
}
