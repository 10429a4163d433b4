/*
 * The OpeningShop game state is toggled from the button, throttled, or from the D key, and each
 * toggle plays an open or close sound. The button's sprite and label follow
 * GameManager.RPIsOpeningShop rather than reading the state set directly. The D key is ignored
 * while any state in deavailableStates is present; clicks are not checked against that list.
 */
using System.Linq;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class OpenShopButton : ButtonBase
{
    [SerializeField] private GameManager gameManager;
    [SerializeField] private TextMeshProUGUI Text_Label;
    [SerializeField] private Sprite Image_Open;
    [SerializeField] private Sprite Image_Close;

    private Image Image_Button;
    /// <summary>
    /// Both colours are white, so the label colour is the same whether the shop is open or closed.
    /// </summary>
    Color openTextColor = new Color(1, 1, 1);
    Color closeTextColor = new Color(1, 1, 1);

    /// <summary>
    /// If any of these states is in the game-state set, the D key shortcut is ignored.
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
        // After one click, further clicks within 500 ms are dropped, and the stream ends when this
        // component is destroyed.
        GetComponent<Button>()
            .OnClickAsObservable()
            .TakeUntilDestroy(this)
            .ThrottleFirst(System.TimeSpan.FromMilliseconds(500))
            .Subscribe(_ =>
            {
                OnClick();
            });

        Image_Button = GetComponent<Image>();

        var opendTranslationWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Opend);
        var closedTranslationWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Closed);
        // The first value is emitted on the first check, so the initial look needs no separate
        // call.
        gameManager.RPIsOpeningShop
            .ObserveEveryValueChanged(a => a.Value)
            .Subscribe(isOpeningShop =>
            {
                if (isOpeningShop)
                {
                    Image_Button.sprite = Image_Open;
                    Text_Label.text = opendTranslationWord;
                    Text_Label.color = openTextColor;
                }
                else
                {
                    Image_Button.sprite = Image_Close;
                    Text_Label.text = closedTranslationWord;
                    Text_Label.color = closeTextColor;
                }
            }).AddTo(gameObject);
    }

    void Update()
    {
        // The key path bypasses the 500 ms click throttle.
        if (Input.GetKeyDown(KeyCode.D) && IsAvailableState())
        {
            OnClick();
        }
    }

    public override void OnClick()
    {
        // Whether OpeningShop is present decides the direction of the toggle: present means close,
        // absent means open.
        if (gameManager.RPCGameStates.Where(a => a == Constants.CGameState.OpeningShop).Count() != 0)
        {
            gameManager.RemoveGameStates(Constants.CGameState.OpeningShop);
            SEController.CloseShop();
        }
        else
        {
            gameManager.AddGameStates(Constants.CGameState.OpeningShop);
            SEController.OpenShop();
        }
    }



    bool IsAvailableState()
    {
        // Returns false as soon as one blocking state is found; an empty state set returns true.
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
