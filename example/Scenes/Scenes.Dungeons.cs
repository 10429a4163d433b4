/*
 * Builds the dungeon half of the Game scene in code and keeps a reference to each piece on
 * GameScene, so the play scripts can click and read them. BuildDungeons runs six builders in an
 * order the wiring depends on. The controllers come first, because the view, the menu and the
 * release dialogue hand them references. The dungeon button is built before the menu, which gives
 * it its panel. The menu is built before the release dialogue, which passes its panel to every
 * name button. Each builder creates objects, adds the game's components and fills their fields
 * with Set, passing in the shared managers and configs that GameScene already holds.
 */
using System.Collections.Generic;
using Constants;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Key = Translation.UICommonWordsKey;

/// <summary>
/// The dungeon objects of the Game scene: the dungeon button and menu, the release
/// dialogue, the dungeon view with its battle texts and bars, the obtained-item grid, and the hero
/// walking between his bed and the dungeon on the map.
/// </summary>
public partial class GameScene
{
    // The button that opens the menu or brings the hero home
    public DungeonButton DungeonButton;
    /// <summary>
    /// The clickable Button of the dungeon button. The DungeonButton component sits on the same
    /// object, and this is what the play scripts invoke.
    /// </summary>
    public Button DungeonButtonClick;
    public Image DungeonButtonImage;
    public TextMeshProUGUI DungeonButtonLabel;
    /// <summary>
    /// The three looks the DungeonButton switches between. They are handed to it in
    /// BuildDungeonButton.
    /// </summary>
    public Sprite GoDungeonSprite;
    public Sprite GoHomeSprite;
    public Sprite DyingSprite;

    // The dungeon menu: name buttons (DungeonsPerPage a page), page buttons, info panel
    public const int DungeonsPerPage = 2;
    /// <summary>
    /// One page button is built per page, giving three pages of DungeonsPerPage names. Only
    /// DungeonsPerPage name buttons exist, and paging changes what they show.
    /// </summary>
    public const int DungeonPages = 3;
    public PanelController DungeonMenuPanel;
    public DungeonNameListController DungeonNameList;
    /// <summary>
    /// These four lists are filled in the same loop, so index i in each one belongs to name button
    /// i.
    /// </summary>
    public List<DungeonNameButton> DungeonNameButtons = new List<DungeonNameButton>();
    public List<TextMeshProUGUI> DungeonNameLabels = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> DungeonClearLabels = new List<TextMeshProUGUI>();
    public List<Image> DungeonCursors = new List<Image>();
    /// <summary>
    /// Index 0 is page 1.
    /// </summary>
    public List<DungeonPageButton> DungeonPageButtons = new List<DungeonPageButton>();
    public DungeonInfoController DungeonInfo;
    public TextMeshProUGUI DungeonInfoLabel;
    public TextMeshProUGUI DungeonItemsLabel;
    public Image DungeonImage;

    // The release dialogue
    public ReleaseConfirm.PanelController ReleasePanel;
    public TextMeshProUGUI ReleaseTalker;
    public TextMeshProUGUI ReleaseContent;
    public Image ReleaseCursor;
    public Button ReleaseActionButton;
    public Button ReleaseCancelButton;

    // Exploration and battle
    public DungeonController DungeonController;
    public DungeonEncounterCountroller DungeonEncounter;
    public BattleController BattleController;
    public StartDungeonUIController StartDungeonUI;
    public WalkDungeonUIController WalkDungeonUI;
    public EndDungeonUIController EndDungeonUI;
    public BattleAttackUIController BattleAttackUI;

    // The dungeon view
    public Dungeons.Background DungeonBackground;
    public SpriteRenderer DungeonBackgroundRenderer;
    public Dungeons.AllyCharacter Ally;
    public SpriteRenderer AllyRenderer;
    public Dungeons.EnemyCharacter Enemy;
    public SpriteRenderer EnemyRenderer;
    public AttackEffect AllyAttackEffect;
    public AttackEffect EnemyAttackEffect;
    public BossAlertAnimation BossAlert;
    public SpriteRenderer BossAlertRenderer;
    public TextMeshProUGUI DamageLabel;
    public TextMeshProUGUI ExpLabel;
    public TextMeshProUGUI LevelUpLabel;
    public TextMeshProUGUI RoundLabel;
    public Dungeons.AllyHp AllyHp;
    public TextMeshProUGUI AllyHpLabel;
    public Dungeons.EnemyHp EnemyHp;
    public TextMeshProUGUI EnemyHpLabel;
    public TextMeshProUGUI EnemyAttackLabel;
    /// <summary>
    /// A fixed three drops. The view builder places them 0.4 apart and gives the same array to the
    /// obtained-item list.
    /// </summary>
    public Dungeons.DropItem[] DropItems = new Dungeons.DropItem[3];
    public ObtainedItem.ItemList ObtainedItemList;
    public ObtainedItem.Item ObtainedItemPrefab;

    // The hero on the map: route from the bed (0) to the dungeon exit (last)
    public MainCharaMovementManager MainCharaMovementManager;
    /// <summary>
    /// Program compares the hero's position with element 0 to tell that he is on his bed.
    /// </summary>
    public List<GameObject> HeroRoute = new List<GameObject>();
    public MainCharaMovement HeroPrefab;
}

public static partial class Scenes
{
    /// <summary>
    /// The order of these calls matters. Later builders read fields that earlier ones set, for
    /// example DungeonController, DungeonButton and DungeonNameButtons.
    /// </summary>
    static partial void BuildDungeons(GameScene s)
    {
        BuildDungeonControllers(s);
        BuildDungeonView(s);
        BuildDungeonButton(s);
        BuildDungeonMenu(s);
        BuildReleaseConfirm(s);
        BuildHeroOnTheMap(s);
    }

    /// <summary>
    /// The encounter, battle and view controllers are manager roots: they start before the dungeon
    /// controller, which may resume a saved run at once. That one wakes after the canvas:
    /// DungeonButton sets its starting look in Start and then follows only changes in the number of
    /// game states, so it must start first to see the resumed run and read "Return Home".
    /// </summary>
    private static void BuildDungeonControllers(GameScene s)
    {
        s.DungeonEncounter = Manager<DungeonEncounterCountroller>(s);
        s.BattleController = Manager<BattleController>(s);
        s.BattleAttackUI = Manager<BattleAttackUIController>(s);
        s.StartDungeonUI = Manager<StartDungeonUIController>(s);
        s.WalkDungeonUI = Manager<WalkDungeonUIController>(s);
        s.EndDungeonUI = Manager<EndDungeonUIController>(s);
        // The dungeon controller is built as a plain root in UiRoots rather than with Manager,
        // which is the waking order described above.
        var controller = Root(nameof(DungeonController));
        s.UiRoots.Add(controller);
        s.DungeonController = controller.AddComponent<DungeonController>();
    }

    private static void BuildDungeonView(GameScene s)
    {
        // The view root goes into UiRoots like the controller and the hero's map.
        var view = Root("Dungeon");
        s.UiRoots.Add(view);

        var background = Child(view, "Background");
        s.DungeonBackgroundRenderer = background.AddComponent<SpriteRenderer>();
        // A Transition sits on the background object next to Dungeons.Background.
        background.AddComponent<Transition>();
        s.DungeonBackground = background.AddComponent<Dungeons.Background>();

        var ally = Child(view, "AllyCharacter");
        s.AllyRenderer = ally.AddComponent<SpriteRenderer>();
        s.AllyRenderer.sprite = NewSprite("emma_dungeon");
        ally.AddComponent<Animator>();
        s.Ally = ally.AddComponent<Dungeons.AllyCharacter>();

        var enemy = Child(view, "EnemyCharacter");
        s.EnemyRenderer = enemy.AddComponent<SpriteRenderer>();
        s.Enemy = enemy.AddComponent<Dungeons.EnemyCharacter>();
        Set(s.Enemy, "dungeonManager", s.DungeonManager);

        // The two attack effects sit at the same height, mirrored at x 2.0 and -2.0.
        s.AllyAttackEffect = NewAttackEffect(s, view, "AllyAttackEffect", new Vector3(2.0f, -0.7f, 0));
        s.EnemyAttackEffect = NewAttackEffect(s, view, "EnemyAttackEffect", new Vector3(-2.0f, -0.7f, 0));

        var alert = Child(view, "BossAlert");
        s.BossAlertRenderer = alert.AddComponent<SpriteRenderer>();
        s.BossAlertRenderer.sprite = NewSprite("boss_alert");
        alert.AddComponent<Animator>();
        s.BossAlert = alert.AddComponent<BossAlertAnimation>();

        // The texts, bars and drops sit on a canvas over the view, in the view's units.
        var canvas = Child(view, "Canvas_Dungeon");
        canvas.AddComponent<RectTransform>();
        canvas.AddComponent<Canvas>();

        s.DamageLabel = Label(canvas, "Text_Damage");
        // DamageText goes on the label here because BattleAttackUI later reads it back from this
        // label with GetComponent.
        s.DamageLabel.gameObject.AddComponent<DamageText>();

        s.ExpLabel = Label(canvas, "Text_Exp");
        var exp = s.ExpLabel.gameObject.AddComponent<ExpText>();
        Set(exp, "dungeonManager", s.DungeonManager);
        Set(exp, "battleManager", s.BattleManager);
        Set(exp, "animConfig", s.AnimConfig);

        // LevelUpText shows whatever its label holds.
        s.LevelUpLabel = Label(canvas, "Text_LevelUp", "Level Up!");
        var levelUp = s.LevelUpLabel.gameObject.AddComponent<LevelUpText>();
        Set(levelUp, "dungeonManager", s.DungeonManager);
        Set(levelUp, "mainCharaStatusManager", s.MainCharaStatusManager);
        Set(levelUp, "animConfig", s.AnimConfig);

        s.RoundLabel = Label(canvas, "Text_Round");
        var round = s.RoundLabel.gameObject.AddComponent<RoundText>();
        Set(round, "dungeonManager", s.DungeonManager);
        Set(round, "animConfig", s.AnimConfig);

        // The out parameter fills AllyHpLabel directly. Each bar gets the battle manager, plus the
        // status manager for the hero or the dungeon manager for the enemy.
        s.AllyHp = NewHpBar<Dungeons.AllyHp>(canvas, "AllyHp", out s.AllyHpLabel);
        Set(s.AllyHp, "mainCharaStatusManager", s.MainCharaStatusManager);
        Set(s.AllyHp, "battleManager", s.BattleManager);
        s.EnemyHp = NewHpBar<Dungeons.EnemyHp>(canvas, "EnemyHp", out s.EnemyHpLabel);
        Set(s.EnemyHp, "dungeonManager", s.DungeonManager);
        Set(s.EnemyHp, "battleManager", s.BattleManager);

        // The enemy info is a CanvasGroup panel with its own PanelController, and it holds the
        // enemy's attack label.
        var info = Ui<CanvasGroup>(canvas, "Panel_EnemyInfo");
        Set(info.gameObject.AddComponent<EnemyInfo.PanelController>(), "battleManager", s.BattleManager);
        s.EnemyAttackLabel = Label(info.gameObject, "Text_Attack");
        Set(s.EnemyAttackLabel.gameObject.AddComponent<EnemyInfo.AttackText>(), "dungeonManager", s.DungeonManager);

        // Each drop i sits at x = 1.6 + 0.4 i, giving 1.6, 2.0 and 2.4, at y -1.0. Each gets the
        // dungeon manager and both configs.
        for (var i = 0; i < s.DropItems.Length; i++)
        {
            var drop = Ui<Image>(canvas, "Image_DropItem" + (i + 1));
            drop.transform.localPosition = new Vector3(1.6f + 0.4f * i, -1.0f, 0);
            s.DropItems[i] = drop.gameObject.AddComponent<Dungeons.DropItem>();
            Set(s.DropItems[i], "dungeonManager", s.DungeonManager);
            Set(s.DropItems[i], "positionConfig", s.PositionConfig);
            Set(s.DropItems[i], "animConfig", s.AnimConfig);
        }

        // The obtained-item object is built as its own root, registered with Prefab, and handed to
        // the list as its obtainedItemPrefab.
        var item = Root("ObtainedItem");
        item.AddComponent<RectTransform>();
        item.AddComponent<Image>();
        item.AddComponent<ObtainedItem.Item>();
        s.ObtainedItemPrefab = Prefab<ObtainedItem.Item>(item);

        var grid = Ui<GridLayoutGroup>(canvas, "Grid_ObtainedItems");
        s.ObtainedItemList = grid.gameObject.AddComponent<ObtainedItem.ItemList>();
        Set(s.ObtainedItemList, "dungeonManager", s.DungeonManager);
        Set(s.ObtainedItemList, "obtainedItemPrefab", s.ObtainedItemPrefab);
        Set(s.ObtainedItemList, "animConfig", s.AnimConfig);
        // The list gets the same array the loop above filled, so the grid must be built after the
        // drops.
        Set(s.ObtainedItemList, "dropItems", s.DropItems);

        // All three phase UIs get the background, ally and enemy. Only the walk phase also gets
        // the boss alert, and the end phase gets no dungeon manager.
        Set(s.StartDungeonUI, "dungeonManager", s.DungeonManager);
        Set(s.StartDungeonUI, "background", s.DungeonBackground);
        Set(s.StartDungeonUI, "allyCharacter", s.Ally);
        Set(s.StartDungeonUI, "enemyCharacter", s.Enemy);
        Set(s.StartDungeonUI, "animConfig", s.AnimConfig);

        Set(s.WalkDungeonUI, "dungeonManager", s.DungeonManager);
        Set(s.WalkDungeonUI, "background", s.DungeonBackground);
        Set(s.WalkDungeonUI, "allyCharacter", s.Ally);
        Set(s.WalkDungeonUI, "enemyCharacter", s.Enemy);
        Set(s.WalkDungeonUI, "animConfig", s.AnimConfig);
        Set(s.WalkDungeonUI, "bossAlertAnimation", s.BossAlert);

        Set(s.EndDungeonUI, "background", s.DungeonBackground);
        Set(s.EndDungeonUI, "allyCharacter", s.Ally);
        Set(s.EndDungeonUI, "enemyCharacter", s.Enemy);
        Set(s.EndDungeonUI, "animConfig", s.AnimConfig);

        // Besides the characters, the attack UI gets the DamageText added earlier and both attack
        // effects.
        Set(s.BattleAttackUI, "dungeonManager", s.DungeonManager);
        Set(s.BattleAttackUI, "allyCharacter", s.Ally);
        Set(s.BattleAttackUI, "enemyCharacter", s.Enemy);
        Set(s.BattleAttackUI, "animConfig", s.AnimConfig);
        Set(s.BattleAttackUI, "damageText", s.DamageLabel.GetComponent<DamageText>());
        Set(s.BattleAttackUI, "allyAttackEffect", s.AllyAttackEffect);
        Set(s.BattleAttackUI, "enemyAttackEffect", s.EnemyAttackEffect);

        // The battle controller holds the managers it works with, including the item manager, and
        // the attack UI it drives.
        Set(s.BattleController, "dungeonManager", s.DungeonManager);
        Set(s.BattleController, "battleManager", s.BattleManager);
        Set(s.BattleController, "battleAttackUIController", s.BattleAttackUI);
        Set(s.BattleController, "mainCharaStatusManager", s.MainCharaStatusManager);
        Set(s.BattleController, "itemManager", s.ItemManager);
        Set(s.BattleController, "animConfig", s.AnimConfig);

        Set(s.DungeonEncounter, "dungeonManager", s.DungeonManager);

        // The dungeon controller is linked to the game, dungeon and battle managers and to the
        // start, walk and end UIs.
        Set(s.DungeonController, "gameManager", s.GameManager);
        Set(s.DungeonController, "dungeonManager", s.DungeonManager);
        Set(s.DungeonController, "battleManager", s.BattleManager);
        Set(s.DungeonController, "startDungeonUIController", s.StartDungeonUI);
        Set(s.DungeonController, "walkDungeonUIController", s.WalkDungeonUI);
        Set(s.DungeonController, "endDungeonUIController", s.EndDungeonUI);
    }

    /// <summary>
    /// Places a child at the given local position with a SpriteRenderer and an Animator, then adds
    /// the AttackEffect with the shared AnimConfig.
    /// </summary>
    private static AttackEffect NewAttackEffect(GameScene s, GameObject parent, string name, Vector3 position)
    {
        var go = Child(parent, name);
        go.transform.localPosition = position;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animator>();
        var effect = go.AddComponent<AttackEffect>();
        Set(effect, "animConfig", s.AnimConfig);
        return effect;
    }

    /// <summary>
    /// An HP bar: the fill image (the first Image under it) and the "30 / 30" label.
    /// </summary>
    private static T NewHpBar<T>(GameObject parent, string name, out TextMeshProUGUI label) where T : Component
    {
        // The bar gets a RectTransform, then its fill image before any other Image, then its
        // label. The component T is added last, once those children exist.
        var go = Child(parent, name);
        go.AddComponent<RectTransform>();
        Ui<Image>(go, "Image_Fill");
        label = Label(go, "Text_Hp");
        return go.AddComponent<T>();
    }

    /// <summary>
    /// DungeonButton adds its own click listener in Start.
    /// </summary>
    private static void BuildDungeonButton(GameScene s)
    {
        // The button is built on the main canvas with a label child and its three sprites.
        s.DungeonButtonClick = NewButton(s.Canvas, "Button_Dungeon");
        s.DungeonButtonImage = s.DungeonButtonClick.GetComponent<Image>();
        s.DungeonButtonLabel = Label(s.DungeonButtonClick.gameObject, "Text_Label");
        s.GoDungeonSprite = NewSprite("button_go_dungeon");
        s.GoHomeSprite = NewSprite("button_go_home");
        s.DyingSprite = NewSprite("button_dying");
        s.DungeonButton = s.DungeonButtonClick.gameObject.AddComponent<DungeonButton>();
        // The label, the three sprites and the three managers are set here. The menu panel is set
        // later in BuildDungeonMenu, once that panel exists.
        Set(s.DungeonButton, "Text_Label", s.DungeonButtonLabel);
        Set(s.DungeonButton, "Image_GoHome", s.GoHomeSprite);
        Set(s.DungeonButton, "Image_GoDungeon", s.GoDungeonSprite);
        Set(s.DungeonButton, "Image_Dying", s.DyingSprite);
        Set(s.DungeonButton, "gameManager", s.GameManager);
        Set(s.DungeonButton, "mainCharaStatusManager", s.MainCharaStatusManager);
        Set(s.DungeonButton, "dungeonManager", s.DungeonManager);
    }

    /// <summary>
    /// The name list comes first under the panel: it sets the page size that the name buttons
    /// and the info panel read at Start. The menu has no close button: no script of the game
    /// removes SelectingDungeon except entering a dungeon.
    /// </summary>
    private static void BuildDungeonMenu(GameScene s)
    {
        s.DungeonMenuPanel = Panel(s.Canvas, "Panel_DungeonMenu");
        var panel = s.DungeonMenuPanel.gameObject;
        // DungeonButton was built earlier, so it can receive the menu panel now.
        Set(s.DungeonButton, "daungeonMenupanel", s.DungeonMenuPanel);
        Word(panel, "Text_Title", Key.Dungeons, CFont.Bold);

        var list = Child(panel, "DungeonNameList");
        list.AddComponent<RectTransform>();
        s.DungeonNameList = list.AddComponent<DungeonNameListController>();
        // Names are black by default and mid grey (0.5) when locked.
        Set(s.DungeonNameList, "defaultTextColor", Color.black);
        Set(s.DungeonNameList, "lockedTextColor", new Color(0.5f, 0.5f, 0.5f));
        Set(s.DungeonNameList, "dungeonManager", s.DungeonManager);
        Set(s.DungeonNameList, "dungeonMenuManager", s.DungeonMenuManager);
        // Each of the DungeonsPerPage name buttons is tagged and gets a name label, a cursor and a
        // "CLEAR" label, and its buttonNum is set to the slot index i.
        for (var i = 0; i < GameScene.DungeonsPerPage; i++)
        {
            var button = NewButton(list, "Button_DungeonName" + (i + 1));
            Tag(button.gameObject, CGameObjectTag.DungeonNameButton);
            var name = Label(button.gameObject, "Text_DungeonName");
            var cursor = Ui<Image>(button.gameObject, "Image_Cursor");
            var clear = Label(button.gameObject, "Text_Clear", "CLEAR");
            var nameButton = button.gameObject.AddComponent<DungeonNameButton>();
            Set(nameButton, "dungeonManager", s.DungeonManager);
            Set(nameButton, "dungeonController", s.DungeonController);
            Set(nameButton, "buttonNum", i);
            Set(nameButton, "dungeonMenuManager", s.DungeonMenuManager);
            Set(nameButton, "dungeonMenuPanel", s.DungeonMenuPanel);
            Set(nameButton, "Text_DungeonName", name);
            Set(nameButton, "cursor", cursor);
            Set(nameButton, "Text_ClaerText", clear);
            // The click listener is added here, unlike on the dungeon button.
            button.onClick.AddListener(nameButton.OnClick);
            s.DungeonNameButtons.Add(nameButton);
            s.DungeonNameLabels.Add(name);
            s.DungeonCursors.Add(cursor);
            s.DungeonClearLabels.Add(clear);
        }

        // Page indices are zero-based while their labels read 1 to 3. Every page button gets the
        // same moveGoalPos of (0, 8, 0) and a duration of 0.6.
        for (var page = 0; page < GameScene.DungeonPages; page++)
        {
            var button = NewButton(panel, "Button_Page" + (page + 1));
            Label(button.gameObject, "Text_Page", (page + 1).ToString());
            var pageButton = button.gameObject.AddComponent<DungeonPageButton>();
            Set(pageButton, "page", page);
            Set(pageButton, "moveGoalPos", new Vector3(0, 8, 0));
            Set(pageButton, "duration", 0.6f);
            Set(pageButton, "dungeonMenuManager", s.DungeonMenuManager);
            Set(pageButton, "dungeonManager", s.DungeonManager);
            Set(pageButton, "gameManager", s.GameManager);
            Set(pageButton, "gameResultManager", s.GameResultManager);
            button.onClick.AddListener(pageButton.OnClick);
            s.DungeonPageButtons.Add(pageButton);
        }

        // The info panel holds two fixed titles from word keys and three outputs that
        // DungeonInfoController fills: the info text, the items text and the image.
        var info = Child(panel, "DungeonInfo");
        info.AddComponent<RectTransform>();
        Word(info, "Text_InfoTitle", Key.DungeonsInformation);
        s.DungeonInfoLabel = Label(info, "Text_DungeonInfo");
        Word(info, "Text_ItemsTitle", Key.GetableItems);
        s.DungeonItemsLabel = Label(info, "Text_GetableItems");
        s.DungeonImage = Ui<Image>(info, "Image_Dungeon");
        s.DungeonInfo = info.AddComponent<DungeonInfoController>();
        Set(s.DungeonInfo, "dungeonMenuManager", s.DungeonMenuManager);
        Set(s.DungeonInfo, "Text_dungeonInfo", s.DungeonInfoLabel);
        Set(s.DungeonInfo, "Text_dungeonGetableItems", s.DungeonItemsLabel);
        Set(s.DungeonInfo, "Image_DungeonImage", s.DungeonImage);
    }

    /// <summary>
    /// The release dialogue starts active so its Start runs (it hides itself there).
    /// </summary>
    private static void BuildReleaseConfirm(GameScene s)
    {
        var panel = Ui<CanvasGroup>(s.Canvas, "Panel_ReleaseConfirm").gameObject;
        // The panel also gets an Image of its own.
        panel.AddComponent<Image>();
        s.ReleaseTalker = Label(panel, "Text_Talker");
        s.ReleaseContent = Label(panel, "Text_TalkContent");
        s.ReleaseCursor = Ui<Image>(panel, "Image_Cursor");
        s.ReleasePanel = panel.AddComponent<ReleaseConfirm.PanelController>();

        // The Release button's listener is added here, and its action gets the menu manager, the
        // capital manager and the panel.
        s.ReleaseActionButton = NewButton(panel, "Button_Release", Key.Release);
        var action = s.ReleaseActionButton.gameObject.AddComponent<ReleaseConfirm.ActionButton>();
        Set(action, "dungeonMenuManager", s.DungeonMenuManager);
        Set(action, "capitalManager", s.CapitalManager);
        Set(action, "panelController", s.ReleasePanel);
        s.ReleaseActionButton.onClick.AddListener(action.OnClick);

        // The cancel listener is OnClickO, the method as the component names it.
        s.ReleaseCancelButton = NewButton(panel, "Button_Cancel", Key.Cancel);
        var cancel = s.ReleaseCancelButton.gameObject.AddComponent<ReleaseConfirm.CancelButton>();
        Set(cancel, "panelController", s.ReleasePanel);
        s.ReleaseCancelButton.onClick.AddListener(cancel.OnClickO);

        // The panel controller is given both buttons, its texts and cursor, and the dungeon
        // button.
        Set(s.ReleasePanel, "dungeonMenuManager", s.DungeonMenuManager);
        Set(s.ReleasePanel, "dungeonManager", s.DungeonManager);
        Set(s.ReleasePanel, "Text_Talker", s.ReleaseTalker);
        Set(s.ReleasePanel, "Text_TalkContent", s.ReleaseContent);
        Set(s.ReleasePanel, "Image_Cursor", s.ReleaseCursor);
        Set(s.ReleasePanel, "dungeonButton", s.DungeonButton);
        Set(s.ReleasePanel, "actionButton", action);
        Set(s.ReleasePanel, "cancelButton", cancel);

        // This needs DungeonNameButtons already filled, so BuildDungeonMenu must run first.
        foreach (var nameButton in s.DungeonNameButtons)
        {
            Set(nameButton, "releaseConfirmPanel", s.ReleasePanel);
        }
    }

    /// <summary>
    /// The hero's route on the map: bed, bedroom door, shop door, dungeon exit. The hero is a
    /// prefab the movement manager spawns.
    /// </summary>
    private static void BuildHeroOnTheMap(GameScene s)
    {
        var map = Root("MainCharaMovementManager");
        s.UiRoots.Add(map);
        // Index 0 is the bed at (-6, 2). Then come (-4, 0), (-1, -2), and the dungeon exit last at
        // (4, -3).
        var points = new[] { new Vector3(-6, 2, 0), new Vector3(-4, 0, 0), new Vector3(-1, -2, 0), new Vector3(4, -3, 0) };
        for (var i = 0; i < points.Length; i++)
        {
            var point = Child(map, "Route" + i);
            // The route points are children of the map but are placed in world position.
            point.transform.position = points[i];
            s.HeroRoute.Add(point);
        }

        // The hero is built as its own root with a sprite, an Animator and MainCharaMovement, then
        // registered as a prefab.
        var hero = Root("MainChara");
        hero.AddComponent<SpriteRenderer>().sprite = NewSprite("emma");
        hero.AddComponent<Animator>();
        hero.AddComponent<MainCharaMovement>();
        s.HeroPrefab = Prefab<MainCharaMovement>(hero);

        // The movement manager is given the route, the dungeon manager and the hero prefab.
        s.MainCharaMovementManager = map.AddComponent<MainCharaMovementManager>();
        Set(s.MainCharaMovementManager, "route", s.HeroRoute);
        Set(s.MainCharaMovementManager, "dungeonManager", s.DungeonManager);
        Set(s.MainCharaMovementManager, "mainChara", s.HeroPrefab);
    }
}
