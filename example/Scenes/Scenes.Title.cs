using Constants;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Key = Translation.UICommonWordsKey;

/// <summary>
/// The objects of the Title scene that tests and the start read.
/// </summary>
public class TitleScene
{
    public TextMeshProUGUI TitleLabel;
    public TextMeshProUGUI VersionLabel;
    public Button NewGameButton;
    public Button ContinueButton;
    public Button SettingsButton;
    public Button QuitButton;

    public PanelController SettingsPanel;
    public TMP_Dropdown LanguageDropdown;
    public Slider BgmSlider;
    public TextMeshProUGUI BgmValueLabel;
    public Slider SeSlider;
    public TextMeshProUGUI SeValueLabel;
    public Button SettingsCloseButton;

    public PanelController QuitPanel;
    public TextMeshProUGUI QuitDescription;
    public Button QuitConfirmButton;
    public Button QuitCancelButton;

    public SavePanel Save;

    public CanvasGroup DlcPanel;
    public DLCSelect DlcSelect;
    public GameObject CharaSelect;
    public Button OriginalCostumeButton;
    public Button DlcCostumeButton;
}

/// <summary>
/// The save slot list with its confirmation: the same panel serves loading (Title) and saving (Game).
/// </summary>
public class SavePanel
{
    public PanelController Panel;
    public SaveDataList List;
    public TextMeshProUGUI[] SlotLabels = new TextMeshProUGUI[3];
    public Button[] SlotButtons = new Button[3];
    public Button CloseButton;
    public TextMeshProUGUI CompletedLabel;
    public CompletedSaveText Completed;
    public PanelController ConfirmPanel;
    public TextMeshProUGUI ConfirmLabel;
    public ConfirmDescriptionText Confirm;
    public Button YesButton;
    public Button NoButton;
}

public static partial class Scenes
{
    private static TitleScene BuildTitle()
    {
        EnsurePersistent();
        var t = new TitleScene();

        var manager = Root("TitleManager");
        manager.AddComponent<TitleManager>();

        var canvas = Root("Canvas");
        canvas.AddComponent<RectTransform>();
        canvas.AddComponent<Canvas>();
        // Panel offsets such as the ±150 below are in units of this 1920 × 1080 reference.
        canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);

        t.TitleLabel = Word(canvas, "Text_Title", Key.GameTitle, CFont.Bold);
        t.VersionLabel = Label(canvas, "Text_Version");
        t.VersionLabel.gameObject.AddComponent<VersionText>();

        // はじめから
        t.NewGameButton = NewButton(canvas, "Button_NewGame", Key.NewGame);
        var newGame = t.NewGameButton.gameObject.AddComponent<NewGameButton>();
        t.NewGameButton.onClick.AddListener(newGame.OnClick);

        // つづきから: opens the save list
        t.Save = NewSavePanel(canvas);
        t.ContinueButton = NewButton(canvas, "Button_Continue", Key.Continue);
        var continueGame = t.ContinueButton.gameObject.AddComponent<ContinueGameButton>();
        Set(continueGame, "saveDataPanel", t.Save.Panel);
        Set(continueGame, "completedSaveText", t.Save.Completed);
        Set(continueGame, "saveDataList", t.Save.List);
        t.ContinueButton.onClick.AddListener(continueGame.OnClick);

        BuildSettings(t, canvas);
        BuildQuit(t, canvas);
        BuildDlcSelect(t, canvas);

        var loading = NewLoading();

        // Wake comes last, so every field set above is in place before these roots' components
        // wake.
        Wake(new[] { manager, canvas, loading });
        return t;
    }

    private static void BuildSettings(TitleScene t, GameObject canvas)
    {
        t.SettingsPanel = Panel(canvas, "Panel_Setting");
        var panel = t.SettingsPanel.gameObject;
        Word(panel, "Text_Setting", Key.Setting);
        var sound = panel.AddComponent<SoundSettingController>();

        // Language: the options follow CLanguage's order (JA, EN, CHS).
        t.LanguageDropdown = Ui<TMP_Dropdown>(panel, "Dropdown_Language");
        var language = t.LanguageDropdown.gameObject.AddComponent<LanguageDropdown>();
        // The new index is dropped. OnChanged takes no argument, so the component reads the
        // dropdown itself.
        t.LanguageDropdown.onValueChanged.AddListener(_ => language.OnChanged());

        Word(panel, "Text_Volume", Key.Volume);
        // Each value label holds the text of its slider's starting value (0), as the scene file
        // does: the saved volume set in Awake changes it only when it differs from 0.
        t.BgmSlider = Ui<Slider>(panel, "Slider_BGM");
        t.BgmValueLabel = Label(t.BgmSlider.gameObject, "Text_Value", "0/100");
        var bgm = t.BgmSlider.gameObject.AddComponent<BGMVolumeSlider>();
        Set(bgm, "soundSettingController", sound);
        Set(bgm, "Text_Value", t.BgmValueLabel);
        t.BgmSlider.onValueChanged.AddListener(_ => bgm.ChangeSliderValue());

        t.SeSlider = Ui<Slider>(panel, "Slider_SE");
        t.SeValueLabel = Label(t.SeSlider.gameObject, "Text_Value", "0/100");
        var se = t.SeSlider.gameObject.AddComponent<SEVolumeSlider>();
        t.SeSlider.gameObject.AddComponent<SESlider>();
        Set(se, "soundSettingController", sound);
        Set(se, "Text_Value", t.SeValueLabel);
        t.SeSlider.onValueChanged.AddListener(_ => se.ChangeSliderValue());

        t.SettingsCloseButton = NewButton(panel, "Button_Close", Key.Cancel);
        // Panels open and close over 0.2 seconds throughout this scene.
        t.SettingsCloseButton.onClick.AddListener(() => t.SettingsPanel.ClosePanel(0.2f));

        t.SettingsButton = NewButton(canvas, "Button_Setting", Key.Setting);
        t.SettingsButton.onClick.AddListener(() => t.SettingsPanel.OpenPanel(0.2f));
    }

    private static void BuildQuit(TitleScene t, GameObject canvas)
    {
        t.QuitPanel = Panel(canvas, "Panel_QuitConfirm");
        var panel = t.QuitPanel.gameObject;
        t.QuitDescription = Label(panel, "Text_Description");
        Set(panel.AddComponent<QuitConfirmDescriptionText>(), "description", t.QuitDescription);
        t.QuitConfirmButton = NewButton(panel, "Button_Quit", Key.Quit);
        var quit = t.QuitConfirmButton.gameObject.AddComponent<QuitGameButton>();
        t.QuitConfirmButton.onClick.AddListener(quit.OnClick);
        t.QuitCancelButton = NewButton(panel, "Button_Cancel", Key.Cancel);
        t.QuitCancelButton.onClick.AddListener(() => t.QuitPanel.ClosePanel(0.2f));

        t.QuitButton = NewButton(canvas, "Button_QuitGame", Key.QuitGame);
        t.QuitButton.onClick.AddListener(() => t.QuitPanel.OpenPanel(0.2f));
    }

    /// <summary>
    /// Costume select (add-on): DLCSelect shows it only when the add-on is owned.
    /// </summary>
    private static void BuildDlcSelect(TitleScene t, GameObject canvas)
    {
        var panel = Child(canvas, "Panel_DLCSelect");
        panel.AddComponent<RectTransform>();
        t.DlcPanel = panel.AddComponent<CanvasGroup>();
        t.DlcSelect = panel.AddComponent<DLCSelect>();

        var original = Child(panel, "Position_Original");
        // The two costume positions sit 300 units apart, mirrored about the panel's centre.
        original.transform.localPosition = new Vector3(-150, 0, 0);
        var dlc = Child(panel, "Position_DLC");
        dlc.transform.localPosition = new Vector3(150, 0, 0);
        t.CharaSelect = Ui<Image>(panel, "Image_CharaSelect").gameObject;
        // The cursor starts on the original costume.
        t.CharaSelect.transform.localPosition = original.transform.localPosition;
        Set(t.DlcSelect, "charaSelect", t.CharaSelect);
        Set(t.DlcSelect, "original", original);
        Set(t.DlcSelect, "dlc", dlc);

        t.OriginalCostumeButton = NewButton(panel, "Button_Original");
        // The method names as spelled in DLCSelect.
        t.OriginalCostumeButton.onClick.AddListener(t.DlcSelect.CaroOriginalCostume);
        t.DlcCostumeButton = NewButton(panel, "Button_DLC");
        t.DlcCostumeButton.onClick.AddListener(t.DlcSelect.CaroDLCCostume);
    }

    /// <summary>
    /// The save slot list (slots 1-3) under the given parent, with its confirmation panel and the
    /// "saving completed" message. In the Game scene the caller also sets SaveDataList's manager
    /// fields (gameManager, capitalManager, ...).
    /// </summary>
    public static SavePanel NewSavePanel(GameObject parent)
    {
        var s = new SavePanel();
        s.Panel = Panel(parent, "Panel_SaveData");
        var panel = s.Panel.gameObject;
        s.List = panel.AddComponent<SaveDataList>();

        // Three slots, matching the length-3 arrays. Slot ids run from 1 to 3.
        for (int i = 0; i < 3; i++)
        {
            // Copied per iteration. Without the copy, every lambda would capture the single loop
            // variable and read 3 after the loop, asking for slot 4.
            int id = i + 1;
            s.SlotButtons[i] = NewButton(panel, "Button_SaveData" + id);
            s.SlotLabels[i] = Label(s.SlotButtons[i].gameObject, "Text_SaveData");
            s.SlotButtons[i].onClick.AddListener(() => s.List.SelectSaveData(id));
        }
        s.CompletedLabel = Label(panel, "Text_Completed");
        s.Completed = s.CompletedLabel.gameObject.AddComponent<CompletedSaveText>();
        s.CloseButton = NewButton(panel, "Button_Close", Key.Cancel);
        s.CloseButton.onClick.AddListener(() => s.Panel.ClosePanel(0.2f));

        s.ConfirmPanel = Panel(panel, "Panel_Confirm");
        var confirm = s.ConfirmPanel.gameObject;
        s.ConfirmLabel = Label(confirm, "Text_Description");
        s.Confirm = s.ConfirmLabel.gameObject.AddComponent<ConfirmDescriptionText>();
        s.YesButton = NewButton(confirm, "Button_Yes", Key.Confirm);
        // Bound to this SaveDataList instance. Its fields are set below, before the panel wakes.
        s.YesButton.onClick.AddListener(s.List.ConfirmSaveData);
        s.NoButton = NewButton(confirm, "Button_No", Key.Cancel);
        s.NoButton.onClick.AddListener(s.List.CancelSaveData);

        Set(s.List, "Text_SaveDatas", s.SlotLabels);
        Set(s.List, "confirmDescriptionText", s.Confirm);
        Set(s.List, "confirmPanel", s.ConfirmPanel);
        Set(s.List, "completedSaveText", s.Completed);
        return s;
    }

    /// <summary>
    /// The loading overlay (tag Loading): LoadSceneUtils fades it in before a scene change. It
    /// starts hidden; five dots bounce while it exists.
    /// </summary>
    public static GameObject NewLoading()
    {
        var loading = Root("Loading");
        loading.AddComponent<RectTransform>();
        Tag(loading, CGameObjectTag.Loading);
        var group = loading.AddComponent<CanvasGroup>();
        // Alpha 0 alone would still catch clicks, so raycast blocking is turned off as well.
        group.alpha = 0;
        group.blocksRaycasts = false;
        // Dots are named Image_Dot0 to Image_Dot4.
        for (int i = 0; i < 5; i++)
        {
            Ui<Image>(loading, "Image_Dot" + i);
        }
        // Added after the dots, so they exist when the player wakes.
        loading.AddComponent<LoadingAnimPlayer>();
        return loading;
    }
}
