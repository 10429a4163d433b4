/*
 * Sets the shop signboard's Open or Close animator trigger each time the shop-opening flag
 * changes, naming triggers after the enum members.
 */
using UniRx;
using UnityEngine;
using Random = System.Random;

public class KanbanController : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;
    [SerializeField] private Animator animator;

    private void Start()
    {
        // The observer emits the current value on subscribe, so the signboard's state is set
        // during Start as well.
        gameManager.RPIsOpeningShop
            .ObserveEveryValueChanged(a => a.Value)
            .Subscribe(isOpeningShop =>
            {
                if (isOpeningShop)
                {
                    animator.SetTrigger(Constants.CKanbanAnimation.Open.ToString());
                }
                else
                {
                    animator.SetTrigger(Constants.CKanbanAnimation.Close.ToString());
                }
            }).AddTo(gameObject);
    }
}
