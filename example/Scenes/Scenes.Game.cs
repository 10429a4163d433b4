using System.Collections.Generic;
using Constants;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Key = Translation.UICommonWordsKey;

/// <summary>
/// The objects of the Game scene. Scenes.Game.cs fills the core (managers, clock, capital, intro,
/// help, result panel); the other areas add theirs in their own partial files (Scenes.Shop.cs,
/// Scenes.Items.cs, Scenes.Dungeons.cs, Scenes.Save.cs), declaring their fields in a
/// `public partial class GameScene` there.
/// </summary>
public partial class GameScene
{
    /// <summary>
    /// Manager roots, woken first and in this order (their Start order matters, see BuildManagers).
    /// The area builders append (or insert) theirs.
    /// </summary>
    public List<GameObject> ManagerRoots = new List<GameObject>();

    /// <summary>
    /// The game canvas (tag GameCanvas, CanvasScaler): a root woken after the managers. UI of every
    /// area can go under it.
    /// </summary>
    public GameObject Canvas;
    public CanvasScaler CanvasScaler;

    /// <summary>
    /// Other roots, woken after the canvas, in this order.
    /// </summary>
    public List<GameObject> UiRoots = new List<GameObject>();

    // Managers
    public GameManager GameManager;
    public DateTimeManager DateTimeManager;
    public DateTimeController DateTimeController;
    public GameResultManager GameResultManager;
    public DungeonManager DungeonManager;
    public BattleManager BattleManager;
    public DungeonMenuManager DungeonMenuManager;
    public BaseStatusManager BaseStatusManager;
    public MainCharaStatusManager MainCharaStatusManager;
    public CapitalManager CapitalManager;
    public ItemManager ItemManager;
    public RefinedPatternsManager RefinedPatternsManager;

    /// <summary>
    /// Shared ScriptableObject configs (their values are their field initialisers).
    /// </summary>
    public Dungeons.AnimConfig AnimConfig;
    public Dungeons.PositionConfig PositionConfig;

    // Clock and capital
    public TextMeshProUGUI DateLabel;
    public TextMeshProUGUI CapitalLabel;
    public TextMeshProUGUI RentLabel;
    public CapitalController CapitalController;

    // Dialogue and help
    public SerifPanelController SerifPanel;
    public CanvasGroup SerifGroup;
    public TextMeshProUGUI SpeakerLabel;
    public TextMeshProUGUI ContentLabel;
    public PanelController HelpPanel;
    public HelpPanelController HelpPanelController;
    public Button HelpCloseButton;

    // Result (game over / game clear)
    public PanelController ResultPanel;
    public Image GameClearImage;
    public Image GameOverImage;
    public Button ResultContinueButton;
    public Button BackToTitleButton;
    public TextMeshProUGUI GameClearComment;
    public TextMeshProUGUI GameOverComment;
    public TextMeshProUGUI ResultLabel;
    public TextMeshProUGUI ResultCapitalLabel;
    public TextMeshProUGUI ResultDateLabel;

    // The sister: hands items over (ItemManager.BuyItem), talks in balloons, wears the chosen costume
    public SisterCharaMovement SisterCharaMovement;
    public Animator SisterAnimator;
    public RuntimeAnimatorController SisterController;
    public RuntimeAnimatorController SisterDlcController;
    public SisterCharaImageChange SisterImageChange;
    public Image SisterImage;
    public Sprite SisterDlcSprite;
    public SisterTalkController SisterTalkController;
    public BalloonController BalloonPrefab;
    public Canvas TalkCanvas;
}

public static partial class Scenes
{
    // Each area adds its objects here (before anything wakes), reading and wiring the core ones
    // through GameScene.
    static partial void BuildShop(GameScene s);
    static partial void BuildItems(GameScene s);
    static partial void BuildDungeons(GameScene s);
    static partial void BuildSave(GameScene s);

    private static GameScene BuildGame()
    {
        EnsurePersistent();
        var s = new GameScene();
        s.AnimConfig = ScriptableObject.CreateInstance<Dungeons.AnimConfig>();
        s.PositionConfig = ScriptableObject.CreateInstance<Dungeons.PositionConfig>();

        s.Canvas = Root("Canvas");
        s.Canvas.AddComponent<RectTransform>();
        s.Canvas.AddComponent<Canvas>();
        s.CanvasScaler = s.Canvas.AddComponent<CanvasScaler>();
        s.CanvasScaler.referenceResolution = new Vector2(1920, 1080);
        Tag(s.Canvas, CGameObjectTag.GameCanvas);

        BuildManagers(s);
        BuildClock(s);
        BuildResult(s);
        BuildDialogue(s);
        BuildSister(s);

        BuildShop(s);
        BuildItems(s);
        BuildDungeons(s);
        BuildSave(s);

        var loading = NewLoading();

        Wake(s.ManagerRoots);
        Wake(new[] { s.Canvas });
        Wake(s.UiRoots);
        Wake(new[] { loading });
        return s;
    }

    /// <summary>
    /// A manager on its own root object, appended to the manager roots.
    /// </summary>
    public static T Manager<T>(GameScene s, CGameObjectTag? tag = null) where T : Component
    {
        var go = Root(typeof(T).Name);
        if (tag != null)
        {
            Tag(go, tag.Value);
        }
        s.ManagerRoots.Add(go);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Start order: GameManager, DateTimeManager, BaseStatusManager before MainCharaStatusManager,
    /// ItemManager before the item lists (which are UI, woken later). GameResultManager wakes after
    /// the canvas: the dialogue panel must see a game clear before this manager marks the game as
    /// cleared (both listen to the state count), or the clear lines never play. DungeonController
    /// wakes after the canvas too (see Scenes.Dungeons.cs).
    /// </summary>
    private static void BuildManagers(GameScene s)
    {
        s.GameManager = Manager<GameManager>(s, CGameObjectTag.GameManager);
        s.DateTimeManager = Manager<DateTimeManager>(s);
        var result = Root(nameof(GameResultManager));
        s.UiRoots.Add(result);
        s.GameResultManager = result.AddComponent<GameResultManager>();
        s.DungeonManager = Manager<DungeonManager>(s);
        s.BattleManager = Manager<BattleManager>(s);
        s.DungeonMenuManager = Manager<DungeonMenuManager>(s);
        s.BaseStatusManager = Manager<BaseStatusManager>(s);
        s.MainCharaStatusManager = Manager<MainCharaStatusManager>(s, CGameObjectTag.MainCharaStatusManager);
        s.CapitalManager = Manager<CapitalManager>(s, CGameObjectTag.CapitalManager);
        s.ItemManager = Manager<ItemManager>(s, CGameObjectTag.ItemManager);
        s.RefinedPatternsManager = Manager<RefinedPatternsManager>(s, CGameObjectTag.RefinedPatternsManager);
        s.DateTimeController = Manager<DateTimeController>(s);

        Set(s.DungeonManager, "gameManager", s.GameManager);
        Set(s.DungeonMenuManager, "gameManager", s.GameManager);
        Set(s.BaseStatusManager, "mainCharaStatusManager", s.MainCharaStatusManager);
        Set(s.MainCharaStatusManager, "dateTimeManager", s.DateTimeManager);
        Set(s.MainCharaStatusManager, "baseStatusManager", s.BaseStatusManager);
        Set(s.MainCharaStatusManager, "dungeonManager", s.DungeonManager);
        Set(s.CapitalManager, "gameManager", s.GameManager);
        Set(s.CapitalManager, "gameResultManager", s.GameResultManager);
        Set(s.ItemManager, "dateTimeManager", s.DateTimeManager);
        Set(s.ItemManager, "dungeonManager", s.DungeonManager);
        Set(s.ItemManager, "capitalManager", s.CapitalManager);
        Set(s.DateTimeController, "gameManager", s.GameManager);
        Set(s.DateTimeController, "dateTimeManager", s.DateTimeManager);
    }

    private static void BuildClock(GameScene s)
    {
        s.DateLabel = Label(s.Canvas, "Text_DateTime");
        Set(s.DateLabel.gameObject.AddComponent<DateTimeText>(), "dateTimeManager", s.DateTimeManager);

        Word(s.Canvas, "Text_CapitalTitle", Key.Capital);
        s.CapitalLabel = Label(s.Canvas, "Text_Capital");
        Set(s.CapitalLabel.gameObject.AddComponent<CapitalText>(), "capitalManager", s.CapitalManager);

        s.RentLabel = Label(s.Canvas, "Text_Cost");
        s.CapitalController = s.RentLabel.gameObject.AddComponent<CapitalController>();
        Set(s.CapitalController, "capitalManager", s.CapitalManager);
        Set(s.CapitalController, "dateTimeManager", s.DateTimeManager);
        Set(s.CapitalController, "Text_Cost", s.RentLabel);
    }

    private static void BuildResult(GameScene s)
    {
        s.ResultPanel = Panel(s.Canvas, "Panel_GameResult");
        var panel = s.ResultPanel.gameObject;
        s.ResultLabel = Label(panel, "Text_Result");
        s.GameClearImage = Ui<Image>(panel, "Image_GameClear");
        s.GameOverImage = Ui<Image>(panel, "Image_GameOver");
        s.GameClearComment = Word(panel, "Text_Comment_GameClear", Key.ImRichPerson);
        s.GameOverComment = Word(panel, "Text_Comment_GameOver", Key.LostMoney);
        Word(panel, "Text_CapitalTitle", Key.Capital);
        s.ResultCapitalLabel = Label(panel, "Text_Capital");
        s.ResultDateLabel = Label(panel, "Text_DateTime");
        Set(s.ResultDateLabel.gameObject.AddComponent<DateTimeText>(), "dateTimeManager", s.DateTimeManager);
        s.ResultContinueButton = NewButton(panel, "Button_Continue", Key.KeepGoing);
        s.ResultContinueButton.onClick.AddListener(s.GameResultManager.KeepGoing);
        s.BackToTitleButton = NewButton(panel, "Button_BackToTitle", Key.BackToTitle);
        s.BackToTitleButton.onClick.AddListener(s.GameResultManager.BackToTitle);

        var result = s.GameResultManager;
        Set(result, "gameManager", s.GameManager);
        Set(result, "capitalManager", s.CapitalManager);
        Set(result, "dateTimeManager", s.DateTimeManager);
        Set(result, "gameResultPanel", s.ResultPanel);
        Set(result, "Image_GameClear", s.GameClearImage);
        Set(result, "Image_GameOver", s.GameOverImage);
        Set(result, "ContinueButton", s.ResultContinueButton.gameObject);
        Set(result, "BackToTitleButton", s.BackToTitleButton.gameObject);
        Set(result, "Text_comment_GameClear", s.GameClearComment);
        Set(result, "Text_comment_GameOver", s.GameOverComment);
        Set(result, "Text_result", s.ResultLabel);
        Set(result, "Text_capital", s.ResultCapitalLabel);
        Set(result, "Text_datetime", s.ResultDateLabel);
    }

    /// <summary>
    /// The dialogue panel (intro, dungeon clear, result) and the help it opens after the intro.
    /// </summary>
    private static void BuildDialogue(GameScene s)
    {
        s.HelpPanel = Panel(s.Canvas, "Panel_Help");
        var help = s.HelpPanel.gameObject;
        Word(help, "Text_Help", Key.Help);
        s.HelpPanelController = help.AddComponent<HelpPanelController>();
        Set(s.HelpPanelController, "gameManager", s.GameManager);
        s.HelpCloseButton = NewButton(help, "Button_Close", Key.Cancel);
        s.HelpCloseButton.onClick.AddListener(s.HelpPanelController.CloseHelp);

        var serif = Child(s.Canvas, "Panel_Serif");
        serif.AddComponent<RectTransform>();
        s.SerifGroup = serif.AddComponent<CanvasGroup>();
        s.SpeakerLabel = Label(serif, "Text_Speaker");
        s.ContentLabel = Label(serif, "Text_Content");
        s.SerifPanel = serif.AddComponent<SerifPanelController>();
        Set(s.SerifPanel, "gameManager", s.GameManager);
        Set(s.SerifPanel, "dungeonManager", s.DungeonManager);
        Set(s.SerifPanel, "gameResultManager", s.GameResultManager);
        Set(s.SerifPanel, "Text_Speaker", s.SpeakerLabel);
        Set(s.SerifPanel, "Text_Content", s.ContentLabel);
        Set(s.SerifPanel, "helpPanelControllerObject", help);
    }

    /// <summary>
    /// The sister in the shop (animator, costume image) and her talk balloons. ItemManager needs her
    /// for every sale; SisterTalkController shows a remark at once on a sale day.
    /// </summary>
    private static void BuildSister(GameScene s)
    {
        var sister = Root("Sister");
        sister.AddComponent<SpriteRenderer>();
        s.SisterAnimator = sister.AddComponent<Animator>();
        s.SisterController = new RuntimeAnimatorController { name = "Sister" };
        s.SisterDlcController = new RuntimeAnimatorController { name = "Sister_DLC" };
        s.SisterAnimator.runtimeAnimatorController = s.SisterController;
        s.SisterCharaMovement = sister.AddComponent<SisterCharaMovement>();
        Set(s.SisterCharaMovement, "dlcController", s.SisterDlcController);
        s.UiRoots.Add(sister);

        s.SisterImage = Ui<Image>(s.Canvas, "Image_Sister");
        s.SisterImage.sprite = NewSprite("caro");
        s.SisterDlcSprite = NewSprite("caro_dlc");
        s.SisterImageChange = s.SisterImage.gameObject.AddComponent<SisterCharaImageChange>();
        Set(s.SisterImageChange, "sprite", s.SisterDlcSprite);

        var balloon = Root("Balloon");
        balloon.AddComponent<RectTransform>();
        balloon.AddComponent<Image>();
        var balloonText = Label(balloon, "Text_Talk");
        Set(balloon.AddComponent<BalloonController>(), "Text_Talk", balloonText);
        s.BalloonPrefab = Prefab<BalloonController>(balloon);

        s.TalkCanvas = Ui<Canvas>(s.Canvas, "Canvas_Talk");
        s.SisterTalkController = s.TalkCanvas.gameObject.AddComponent<SisterTalkController>();
        Set(s.SisterTalkController, "dateTimeManager", s.DateTimeManager);
        Set(s.SisterTalkController, "Prefab_Balloon", s.BalloonPrefab);
        Set(s.SisterTalkController, "Canvas_TalkCanvas", s.TalkCanvas);
        Set(s.SisterTalkController, "minPos", new Vector2(-300, 100));
        Set(s.SisterTalkController, "maxPos", new Vector2(300, 300));

        Set(s.ItemManager, "sisterCharaMovement", s.SisterCharaMovement);
        Set(s.ItemManager, "sisterTalkController", s.SisterTalkController);
    }
}
