/*
 * A single button sends the player into a dungeon or back home, and its sprite, label and colour
 * follow GameManager's set of game states. Start reads four translated labels once. It subscribes
 * to changes in the number of states to refresh the look and whether the button can be pressed. It
 * also watches HP so that reaching zero inside a dungeon forces the GoingHome state. OnClick is
 * blocked while DungeonManager is suspended or cleared. Otherwise it either returns home or opens
 * the dungeon menu, depending on the cached isDuringDungeon flag.
 */
using System.Linq;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[RequireComponent(typeof(Image))]
public class DungeonButton : ButtonBase
{
    [SerializeField] private PanelController daungeonMenupanel;
    [SerializeField] private TextMeshProUGUI Text_Label;
    [SerializeField] private Sprite Image_GoHome;
    [SerializeField] private Sprite Image_GoDungeon;
    [SerializeField] private Sprite Image_Dying;
    [SerializeField] private GameManager gameManager;
    [SerializeField] private MainCharaStatusManager mainCharaStatusManager;
    [SerializeField] private DungeonManager dungeonManager;
    private Image Image_ButtonImage;
    private Button dungeonButton;
    private Color goHomeTextColor = new Color(1, 1, 1);
    private Color goDungeonTextColor = new Color(0, 0, 0);
    /// <summary>
    /// These flags are rewritten by both subscriptions; OnClick reads isDuringDungeon as it was
    /// last refreshed.
    /// </summary>
    private bool isDuringDungeon;
    private bool isGoingHome;

    void Start()
    {
        Image_ButtonImage = GetComponent<Image>();

        dungeonButton = GetComponent<Button>();
        dungeonButton.onClick.AddListener(OnClick);

        // Labels are translated once with the language current at Start, so later language changes
        // don't update them.
        var dungeonsTranslationWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Dungeons);
        var returnHomeTranslationWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.ReturnHome);
        var inReturnHomeTranslationWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.InReturnHome);
        var dyingTranslationWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Dying);
        
        // Only changes in the number of states trigger this; swapping one state for another in a
        // single step that keeps the count is not seen.
        gameManager.RPCGameStates
            .ObserveCountChanged()
            .Subscribe(_ =>
            {
                var isRefining = gameManager.RPCGameStates.Contains(Constants.CGameState.Refining);
                dungeonButton.interactable = !isRefining;

                // While refining, the button stays disabled and its look is frozen until Refining
                // is removed.
                if (isRefining) return;

                isDuringDungeon = gameManager.RPCGameStates.Contains(Constants.CGameState.Dungeon);
                isGoingHome = gameManager.RPCGameStates.Contains(Constants.CGameState.GoingHome);
                // This overrides the line above, so the button is disabled only while GoingHome is
                // present.
                dungeonButton.interactable = !isGoingHome;


                if (isDuringDungeon)
                {
                    Image_ButtonImage.sprite = Image_GoHome;
                    Text_Label.text = returnHomeTranslationWord;
                    Text_Label.color = goHomeTextColor;
                }

                // This block runs after the Dungeon block, so when both states are present the
                // in-return label wins.
                if (isGoingHome)
                {
                    Image_ButtonImage.sprite = Image_GoHome;
                    Text_Label.color = goHomeTextColor;
                    Text_Label.text = inReturnHomeTranslationWord;
                }

                if (!isDuringDungeon && !isGoingHome)
                {
                    Image_ButtonImage.sprite = Image_GoDungeon;
                    Text_Label.text = dungeonsTranslationWord;
                    Text_Label.color = goDungeonTextColor;
                }

            }).AddTo(gameObject);

        // ObserveCountChanged does not emit the current count by default, so the initial dungeon
        // look is set here.
        Image_ButtonImage.sprite = Image_GoDungeon;
        Text_Label.text = dungeonsTranslationWord;
        Text_Label.color = goDungeonTextColor;

        // ObserveEveryValueChanged checks the value each frame and emits on change, including the
        // first value it sees.
        mainCharaStatusManager.RPHp
            .ObserveEveryValueChanged(a => a.Value)
            .Subscribe(value =>
            {
                isDuringDungeon = gameManager.RPCGameStates.Contains(Constants.CGameState.Dungeon);
                isGoingHome = gameManager.RPCGameStates.Contains(Constants.CGameState.GoingHome);

                // For example, HP dropping from 3 to 0 while in Dungeon and not GoingHome adds
                // GoingHome once; Dungeon itself is left in the set.
                if (value <= 0
                && isDuringDungeon
                && !isGoingHome)
                {
                    gameManager.AddGameStates(Constants.CGameState.GoingHome);
                    // The dying label and sprite are written after AddGameStates, so they replace
                    // what the state subscription just set.
                    Text_Label.text = dyingTranslationWord;
                    Image_ButtonImage.sprite = Image_Dying;
                }
            }).AddTo(gameObject);
    }

    public override void OnClick()
    {
        // Clicks do nothing while the dungeon is suspended or cleared.
        if (DungeonStateCheck())
        {
            if (isDuringDungeon)
            {
                BackToHome();
            }
            else
            {
                OpenDungeonMenu();
            }
        }
    }

    public void OpenDungeonMenu()
    {
        gameManager.AddGameStates(Constants.CGameState.SelectingDungeon);
         daungeonMenupanel.OpenPanel(0.2f);
    }

    private void BackToHome()
    {
        // Dungeon is removed before GoingHome is added, and then suspension blocks further clicks
        // until DungeonManager leaves that state.
        gameManager.RemoveGameStates(Constants.CGameState.Dungeon);
        gameManager.AddGameStates(Constants.CGameState.GoingHome);
        
        dungeonManager.SetDungeonState(CDungeonState.Suspension);
    }


    // ダンジョン関係の状態遷移チェック関数
    // ダンジョン中断・探索クリア時に中断・探索終了処理完了まで実行ボタン押下不可
    private bool DungeonStateCheck()
    {
        var isNotSuspension = dungeonManager.RPDungeonState.Value != CDungeonState.Suspension;
        var isNotClear = dungeonManager.RPDungeonState.Value != CDungeonState.Clear;

        return isNotSuspension && isNotClear;
    }
}
