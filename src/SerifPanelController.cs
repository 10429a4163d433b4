/*
 * Shows dialogue lines loaded from CSV in a CanvasGroup panel and advances one line per key press
 * or click. Start loads every list and subscribes to game-state changes to play the game-clear or
 * game-over dialogue, then hides the panel. A new game plays the intro inside the Introducing
 * state and then opens help. A loaded game first waits until the dungeon manager has restored the
 * saved cleared IDs, and only then listens for newly cleared dungeons. Each new clear plays a
 * jingle and that dungeon's dialogue, inside the DungeonClearSerif state.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UniRx;
using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;

public class SerifPanelController : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;

    [SerializeField] private DungeonManager dungeonManager;
    [SerializeField] private GameResultManager gameResultManager;

    [SerializeField] private TextMeshProUGUI Text_Speaker;
    [SerializeField] private TextMeshProUGUI Text_Content;

    [SerializeField] private GameObject helpPanelControllerObject;

    //セリフリストの用意
    private List<Serif> introSerifs;
    /// <summary>
    /// There is one list for each dungeon ID from 1 to 6, and the switch in the cleared-dungeon
    /// subscription picks among them.
    /// </summary>
    private List<Serif> dungeonClearSerifs1;
    private List<Serif> dungeonClearSerifs2;
    private List<Serif> dungeonClearSerifs3;
    private List<Serif> dungeonClearSerifs4;
    private List<Serif> dungeonClearSerifs5;
    private List<Serif> dungeonClearSerifs6;
    private List<Serif> gameClearSerifs;
    private List<Serif> gameOverSerifs;

    private CanvasGroup canvasGroup;
    private HelpPanelController helpPanelController;
    private PanelController panelController;

    void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        helpPanelController = helpPanelControllerObject.GetComponent<HelpPanelController>();
        // Both controllers are taken from the same help panel object.
        panelController = helpPanelControllerObject.GetComponent<PanelController>();
    }

    // Start is called before the first frame update
    async void Start()
    {
        introSerifs = LoadCSVUtils.LoadIntroSerifs();
        dungeonClearSerifs1 = LoadCSVUtils.LoadDungeonClearSerifs(1);
        dungeonClearSerifs2 = LoadCSVUtils.LoadDungeonClearSerifs(2);
        dungeonClearSerifs3 = LoadCSVUtils.LoadDungeonClearSerifs(3);
        dungeonClearSerifs4 = LoadCSVUtils.LoadDungeonClearSerifs(4);
        dungeonClearSerifs5 = LoadCSVUtils.LoadDungeonClearSerifs(5);
        dungeonClearSerifs6 = LoadCSVUtils.LoadDungeonClearSerifs(6);
        gameClearSerifs = LoadCSVUtils.LoadGameClearSerifs();
        gameOverSerifs = LoadCSVUtils.LoadGameOverSerifs();

        // This fires on every addition or removal of a game state, so each check asks whether a
        // state is present at all rather than what changed.
        gameManager.RPCGameStates.ObserveCountChanged()
            .Subscribe(async _ =>
            {
                // The game-clear dialogue plays only while the result manager has not yet recorded
                // a clear, and its return skips the game-over check.
                if (!gameResultManager.RPHasGameCleard.Value)
                {
                    if (gameManager.RPCGameStates.Where(state => state == Constants.CGameState.GameClear).Count() > 0)
                    {
                        await Talk(gameClearSerifs);
                        return;
                    }
                }

                if (gameManager.RPCGameStates.Where(state => state == Constants.CGameState.GameOver).Count() > 0)
                {
                    await Talk(gameOverSerifs);
                    return;
                }
            }).AddTo(gameObject);

        // Alpha 0 with raycasts off hides the panel and lets clicks reach whatever lies beneath it
        // until Talk shows it.
        SetPanelRaycasts(false);
        SetPanelEnabled(false);  //スタート時に一瞬会話パネルが見えるのを阻止する

        //ゲームの進行状況をsaveDataで調べる
        if (SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.isNewGame)
        {
            // The Introducing state is held for the whole intro. It is removed before the help
            // panel opens with a 0.2 fade, and the Help state is added after that.
            AddGameState(Constants.CGameState.Introducing);
            await Talk(introSerifs);
            RemoveGameState(Constants.CGameState.Introducing);

            helpPanelController.StartHelp();
            panelController.OpenPanel(0.2f);

            //チュートリアルであることをゲームの状態に追加
            AddGameState(Constants.CGameState.Help);
        }
        else
        {
            SaveData saveData = SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.GetCurrentSaveData();
            // When the save's list is null there is nothing to wait for. Otherwise the wait lasts
            // until the dungeon manager holds the same number of IDs; for example, 3 saved IDs
            // means waiting for a count of 3.
            if (saveData.ClearedDungeonIds != null)
            {
                int saveDataClearedDungeonIdsCount = saveData.ClearedDungeonIds.Count;

                await UniTask.WaitUntil(() =>
                {
                    return (dungeonManager.RPClearedDungeonIds != null) && (dungeonManager.RPClearedDungeonIds.Count == saveDataClearedDungeonIdsCount);
                });
            }
        }

        // ObserveAdd reports only additions made after subscribing, so subscribing after the wait
        // keeps restored IDs from replaying their clear dialogue.
        dungeonManager.RPClearedDungeonIds.ObserveAdd()
            .Subscribe(async dungeonId =>
            {
                AddGameState(Constants.CGameState.DungeonClearSerif);

                //ダンジョンクリアの音を鳴らす
                SEController.DungeonClearJingle();

                // An ID outside 1 to 6 still plays the jingle and adds and removes the state, but
                // shows no dialogue.
                switch (dungeonId.Value)
                {
                    case 1:
                        await Talk(dungeonClearSerifs1);
                        break;
                    case 2:
                        await Talk(dungeonClearSerifs2);
                        break;
                    case 3:
                        await Talk(dungeonClearSerifs3);
                        break;
                    case 4:
                        await Talk(dungeonClearSerifs4);
                        break;
                    case 5:
                        await Talk(dungeonClearSerifs5);
                        break;
                    case 6:
                        await Talk(dungeonClearSerifs6);
                        break;
                }

                RemoveGameState(Constants.CGameState.DungeonClearSerif);
            }).AddTo(gameObject);
    }

    //セリフ表示（スタート直後はボタンを握りつぶす対策として、0.5秒間はボタンが機能しないように）
    protected async UniTask Talk(List<Serif> serifs)
    {
        // With an empty list the loop is skipped, and the panel is simply hidden.
        foreach (var serif in serifs)
        {
            //セリフをセット
            SetTalk(serif);

            //セリフの最初では待機
            if (serif.Id == 1)
            {
                // The panel becomes visible and clickable only on a line whose Id is 1, so each
                // list must start its numbering at 1 for the panel to appear.
                SetPanelRaycasts(true);
                await FadeInCanvas(0.5f);
            }

            //Keyboard.currentはキーボードが接続されていない場合はnullを返すので、ひとつひとつ調べている
            await UniTask.WaitUntil(() =>
            (Keyboard.current != null && (Keyboard.current.spaceKey.wasPressedThisFrame ||
            Keyboard.current.enterKey.wasPressedThisFrame)) ||
            (Mouse.current != null && Mouse.current.leftButton.wasPressedThisFrame));

            // wasPressedThisFrame is true only in the frame of the press, so holding a key
            // advances one line rather than several. Each accepted press plays the click sound
            // before the next line is set.
            SEController.ClickApplyButton();
        }

        //会話パネル非表示
        SetPanelRaycasts(false);
        SetPanelEnabled(false);
    }

    //会話文を設定
    protected void SetTalk(Serif serif)
    {
        Text_Speaker.text = ConvertCCharacterToStr(serif.Speaker);
        Text_Content.text = serif.Content;
    }

    //ゲームの状態を追加
    protected void AddGameState(Constants.CGameState gameState)
    {
        gameManager.AddGameStates(gameState);
    }

    //ゲームの状態を削除
    protected void RemoveGameState(Constants.CGameState gameState)
    {
        gameManager.RemoveGameStates(gameState);
    }

    //フェードイン
    protected async UniTask FadeInCanvas(float time)
    {
        await canvasGroup.FadeIn(time);
    }

    //フェードアウト
    protected async UniTask FadeOutCanvas(float time)
    {
        await canvasGroup.FadeOut(time);
    }

    //パネルのenableを変更
    protected void SetPanelEnabled(bool enabled)
    {
        // Convert.ToInt32 turns true into 1 and false into 0, so this switches alpha fully on or
        // off with no fade.
        canvasGroup.alpha = System.Convert.ToInt32(enabled);
    }

    //パネルのraycastTargetを変更
    private void SetPanelRaycasts(bool enabled)
    {
        canvasGroup.blocksRaycasts = enabled;
    }

    //CCharacter型をstring型に変換
    protected string ConvertCCharacterToStr(Constants.CCharacter character)
    {
        // Each call reloads the character-name table and picks a name by Id: SISTER uses Id 2,
        // while MAIN and any other value use Id 1.
        switch (character)
        {
            case Constants.CCharacter.MAIN:
                return LoadCSVUtils.LoadCharaNames().FirstOrDefault(charaName => charaName.Id == 1).Name;
            case Constants.CCharacter.SISTER:
                return LoadCSVUtils.LoadCharaNames().FirstOrDefault(charaName => charaName.Id == 2).Name;
            default:
                return LoadCSVUtils.LoadCharaNames().FirstOrDefault(charaName => charaName.Id == 1).Name;
        }
    }
}
