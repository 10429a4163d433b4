using UnityEngine;

/// <summary>
/// 遊び方パネル。閉じるまでゲームの状態に Help が残り、時間は止まったまま。
/// </summary>
[RequireComponent(typeof(PanelController))]
public class HelpPanelController : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;

    private CanvasGroup canvasGroup;
    private PanelController panelController;

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        panelController = GetComponent<PanelController>();
    }

    /// <summary>
    /// パネルを表示する。SerifPanelController が続けて OpenPanel と Help の追加を行う。
    /// </summary>
    public void StartHelp()
    {
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// 閉じるボタンから呼ぶ。パネルを閉じて Help を外し、時間を再開させる。
    /// </summary>
    public void CloseHelp()
    {
        SEController.ClickCancelButton();
        panelController.ClosePanel(0.2f);
        gameManager.RemoveGameStates(Constants.CGameState.Help);
    }
}
