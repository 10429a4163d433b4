/*
 * The Refining game state is toggled here and shown through the button's sprite and translated
 * label. The look is refreshed whenever the number of game states changes. Start then sets the OFF
 * look directly, because that subscription gives no initial value. The F key toggles only when
 * none of the blocking states is present, and it also plays the apply click sound.
 */
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Constants;

/// <summary>
/// The F key, or the button (its click wired to SwitchRefineStatus), toggles refining mode. OnClick does nothing.
/// </summary>
[RequireComponent(typeof(Image))]
public class RefineButton : ButtonBase
{
    [SerializeField] private GameManager gameManager;
    [SerializeField] private TextMeshProUGUI Text_Label;
    [SerializeField] private Sprite Image_NonRefine;
    [SerializeField] private Sprite Image_Refine;
    bool isDuringRefine;
    private Image Image_Button;
    /// <summary>
    /// Both colours are white, so the label colour never changes between modes.
    /// </summary>
    Color nonRefineTextColor = new Color(1, 1, 1);
    Color refineTextColor = new Color(1, 1, 1);
    /// <summary>
    /// Any of these states blocks the F key.
    /// </summary>
    Constants.CGameState[] deavailableStates = new Constants.CGameState[]{
        Constants.CGameState.Introducing,
        Constants.CGameState.System,
        Constants.CGameState.DungeonClearSerif,
        Constants.CGameState.DragingItem,
        Constants.CGameState.SelectingDungeon,
            Constants.CGameState.GameOver,
            Constants.CGameState.GameClear,
            Constants.CGameState.Help
    };
    void Start()
    {
        Image_Button = GetComponent<Image>();

        var alchemyModeOFFTranslationWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.AlchemyModeOFF);
        var alchemyModeONTranslationWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.AlchemyModeON);
        
        gameManager.RPCGameStates
            .ObserveCountChanged()
            .Subscribe(_ =>
            {
                if (gameManager.RPCGameStates.Where(a => a == Constants.CGameState.Refining).Count() != 0)
                {
                    Image_Button.sprite = Image_Refine;
                    Text_Label.text = alchemyModeONTranslationWord;
                    Text_Label.color = nonRefineTextColor;
                }
                else
                {
                    Image_Button.sprite = Image_NonRefine;
                    Text_Label.text = alchemyModeOFFTranslationWord;
                    Text_Label.color = refineTextColor;
                }
            }).AddTo(gameObject);

        // The initial look assumes refining is off when Start runs.
        Text_Label.text = alchemyModeOFFTranslationWord;
        Image_Button.sprite = Image_NonRefine;
        Text_Label.color = nonRefineTextColor;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F) && IsAvailableState())
        {
            SwitchRefineStatus();
            // Only the key path plays this sound.
            SEController.ClickApplyButton();
        }
    }

    /// <summary>
    /// Each toggle changes the state count, which triggers the look refresh. AlchemyDescription
    /// also reads Refining at the start of every drag.
    /// </summary>
    public void SwitchRefineStatus()
    {
        if (gameManager.RPCGameStates.Where(a => a == Constants.CGameState.Refining).Count() != 0)
        {
            gameManager.RemoveGameStates(Constants.CGameState.Refining);
        }
        else
        {
            gameManager.AddGameStates(Constants.CGameState.Refining);
        }
    }

    public override void OnClick()
    {
    }

    bool IsAvailableState()
    {
        // Returns false on the first blocking state found; with no states at all it returns true.
        foreach (var state in deavailableStates)
        {
            if (gameManager.RPCGameStates.Contains(state))
            {
                return false;
            }
        }

        return true;
    }
}
