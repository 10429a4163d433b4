/*
 * Spawns the main character from the pool and moves it between home and dungeon as the dungeon
 * manager's state changes. On start, if there is no current dungeon save, a character is spawned
 * lying on the bed. The first state change after that, delayed 50 ms, sends that character into
 * the dungeon, but only when the state is Start and the game began outside the dungeon. Later
 * changes spawn a fresh character walking home to sleep on None, or send the held character to the
 * dungeon on Start. The spawned character is kept in a field, and the Start branch relies on one
 * having been spawned earlier.
 */
using System.Collections.Generic;
using UnityEngine;
using Lean.Pool;
using System.Linq;
using UniRx;

public class MainCharaMovementManager : MonoBehaviour
{
    [SerializeField] private List<GameObject> route;
    [SerializeField] private DungeonManager dungeonManager;
    [SerializeField] private MainCharaMovement mainChara;

    private MainCharaMovement mainCharaMovement;

    void Start()
    {
        // True when the save loader returns dungeon save data; it is decided once here and
        // captured by the first subscription below.
        var isInDungeon = SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.GetCurrentDungeonSaveData() != null ? true : false;
        
        if (!isInDungeon)
        {
            // ダンジョンのセーブデータが無い時、ベットで寝るメインキャラクターを生成する
            GenerateMainCharaOnTheBed();
        }

        // ゲーム開始時のダンジョンに入った時、メインキャラクターを生成する
        dungeonManager.RPDungeonState
            .ObserveEveryValueChanged(a => a.Value)
            .Skip(1)
            .First()
            .Delay(System.TimeSpan.FromMilliseconds(50)) // タイミングによってダンジョンに入るメインキャラクターが表示されないバグがあるのでちょっと遅延させる
            .Subscribe(
                dungeonState => 
                {
                    // Skip(1) drops the current value and First takes only the next change, so
                    // this runs at most once; a game loaded inside a dungeon ignores it.
                    if (!isInDungeon && dungeonState == CDungeonState.Start)
                    {
                        GenerateMainChara(dungeonState);
                    }
                }
            ).AddTo(gameObject);

        // ゲーム開始後のダンジョンに入った時、メインキャラクターがダンジョンに移動する
        // ゲーム開始後に拠点に戻った時、メインキャラクターがダンジョンから拠点に移動する
        dungeonManager.RPDungeonState
            .ObserveEveryValueChanged(a => a.Value)
            .Skip(2)
            .Subscribe(
                dungeonState => 
                {
                    // Skip(2) leaves the initial value and the first change to the handler above,
                    // so this runs from the second change on; states other than None and Start are
                    // ignored.
                    if (dungeonState == CDungeonState.None)
                    {
                        GenerateMainChara(dungeonState);
                    }
                    else if (dungeonState == CDungeonState.Start)
                    {
                        GenerateMainChara(dungeonState);
                    }
                }
            ).AddTo(gameObject);
    }

    private void GenerateMainCharaOnTheBed()
    {
        // メインキャラクター生成
        mainCharaMovement = LeanPool.Spawn(mainChara, new Vector2(0, 0), Quaternion.identity);
        mainCharaMovement.SetDungeonState(CDungeonState.None);
        mainCharaMovement.SetTargets(route);
        mainCharaMovement.OnTheBed();
    }

    /// <summary>
    /// None spawns a new pooled character at the origin, gives it the route and starts the walk
    /// home; Start spawns nothing and only calls into the character already held.
    /// </summary>
    private void GenerateMainChara(CDungeonState dungeonState)
    {
        switch (dungeonState)
        {
            case CDungeonState.None:
                // メインキャラクター生成
                mainCharaMovement = LeanPool.Spawn(mainChara, new Vector2(0, 0), Quaternion.identity);
                mainCharaMovement.SetDungeonState(dungeonState);
                mainCharaMovement.SetTargets(route);
                mainCharaMovement.BackHomeToSleep();
                break;
            case CDungeonState.Start:
                mainCharaMovement.GoToDungeon();
                break;
        }
    }
}
