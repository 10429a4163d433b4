/*
 * Opens or closes a back panel depending on whether the game manager's reactive state list holds
 * Refining or DragingItem.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class BackPanelController : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;
    [SerializeField] private PanelController backPanel;

    List<Constants.CGameState> timeStopGameStates = new List<Constants.CGameState>
        {Constants.CGameState.DragingItem, Constants.CGameState.Refining};

    // Start is called before the first frame update
    void Start()
    {
        // Re-evaluated each time the collection reports a count change, and AddTo disposes the
        // subscription together with this GameObject.
        gameManager.RPCGameStates.ObserveCountChanged()
            .Subscribe(_ =>
            {
                // Any matching entry opens the panel; for example [Refining] opens it, and
                // removing that entry leaves no match, so the panel closes.
                if (gameManager.RPCGameStates.Where(
                        b => b == Constants.CGameState.Refining || b == Constants.CGameState.DragingItem)
                    .Count() != 0)
                {
                    backPanel.OpenPanel();
                }
                else
                {
                    backPanel.ClosePanel();
                }
            }).AddTo(gameObject);
    }
}
