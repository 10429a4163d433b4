/*
 * Watches the game-state set and opens the result panel for a game over or for a first game clear.
 * It fills in the shared capital text, then switches the images, comments, colour, sound and
 * buttons for that outcome. Game over takes priority when both states are present. The clear
 * screen appears once per save, because the cleared flag loaded from save data blocks it
 * afterwards, and KeepGoing lets play continue past it.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Constants;
using System.Linq;

public class GameResultManager : MonoBehaviour
{
    [SerializeField]
    private GameManager gameManager;
    [SerializeField]
    private CapitalManager capitalManager;
    [SerializeField]
    private DateTimeManager dateTimeManager;
    [SerializeField]
    private PanelController gameResultPanel;
    [SerializeField]
    private Image Image_GameClear;
    [SerializeField]
    private Image Image_GameOver;
    [SerializeField]
    private GameObject ContinueButton;
    [SerializeField]
    private GameObject BackToTitleButton;
    [SerializeField]
    private TextMeshProUGUI Text_comment_GameClear;
    [SerializeField]
    private TextMeshProUGUI Text_comment_GameOver;
    [SerializeField]
    private TextMeshProUGUI Text_result;
    [SerializeField]
    private TextMeshProUGUI Text_capital;
    [SerializeField]
    private TextMeshProUGUI Text_datetime;

    private Color gameclearColor = new Color(210 / 255.0f, 180 / 255.0f, 84 / 255.0f);
    private Color gameoverColor = new Color(49 / 255.0f, 111 / 255.0f, 239 / 255.0f);
    /// <summary>
    /// Start overwrites this with the saved value, or with false for a new game, before the
    /// subscription is made.
    /// </summary>
    private ReactiveProperty<bool> rpHasGameCleard = new ReactiveProperty<bool>(true);

    public IReadOnlyReactiveProperty<bool> RPHasGameCleard => rpHasGameCleard;

    private void Start()
    {
        SetHasGameCleard(GetHasGameCleard());

        gameManager.RPCGameStates.ObserveCountChanged()
        .Subscribe(_ => {
            // Runs on every add, remove or clear of states. While GameOver stays in the set, any
            // such change opens the panel and sets the texts again.
            if (IsGameOver())
            {
                gameResultPanel.OpenPanel(0.2f);
                SetCommonText();
                SetGameOver();
            } else if (!RPHasGameCleard.Value && IsGameClear())
            {
                // Set before the panel opens, so later count changes do not reopen the clear
                // screen. This includes the change caused by KeepGoing removing GameClear.
                SetHasGameCleard(true);
                gameResultPanel.OpenPanel(0.2f);
                SetCommonText();
                SetGameClear();
            }
        })
        .AddTo(gameObject);
    }

    bool IsGameOver() { return gameManager.RPCGameStates.Where(gameState => gameState == CGameState.GameOver).Count() != 0; }
    bool IsGameClear() { return gameManager.RPCGameStates.Where(gameState => gameState == CGameState.GameClear).Count() != 0; }

    private void SetCommonText()
    {
        // N0 adds group separators and no decimals, following the current culture; for example,
        // 1234567 becomes "1,234,567 G".
        this.Text_capital.text = capitalManager.RPCapital.Value.ToString("N0") + " G";
    }

    private void SetGameClear()
    {
        this.Text_result.text = "GAME CLEAR!!";
        this.Text_result.color = gameclearColor;
        this.Image_GameOver.enabled = false;
        this.Image_GameClear.enabled = true;
        this.Text_comment_GameOver.enabled = false;
        this.Text_comment_GameClear.enabled = true;
        SEController.GameClear();
        // After a clear, only the continue button is shown; after a game over, only the
        // back-to-title button.
        this.ContinueButton.SetActive(true);
        this.BackToTitleButton.SetActive(false);
    }

    private void SetGameOver()
    {
        this.Text_result.text = "GAME OVER...";
        this.Text_result.color = gameoverColor;
        this.Image_GameOver.enabled = true;
        this.Image_GameClear.enabled = false;
        this.Text_comment_GameOver.enabled = true;
        this.Text_comment_GameClear.enabled = false;
        SEController.GameOver();
        this.ContinueButton.SetActive(false);
        this.BackToTitleButton.SetActive(true);
    }

    private bool GetHasGameCleard()
    {
        if (SaveDataLoadingManager.Instance.isNewGame)
        {
            return false;
        }
        else
        {
            return SaveDataLoadingManager.Instance.GetCurrentSaveData().HasGameCleard;
        }
    }

    public void SetHasGameCleard(bool hasGameCleard)
    {
        this.rpHasGameCleard.Value = hasGameCleard;
    }

    public void BackToTitle()
    {
        LoadSceneUtils.NextScene(CScene.Title);
    }

    public void KeepGoing()
    {
        gameResultPanel.ClosePanel(0.2f);
        // Removing GameClear changes the state count, which reruns the Start handler; the cleared
        // flag is already true, so the panel stays closed.
        gameManager.RemoveGameStates(CGameState.GameClear);
    }
}
