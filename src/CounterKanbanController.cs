/*
 * Plays the counter signboard's Open or Close animator trigger whenever the shop-opening flag
 * changes, using the enum member names as trigger names.
 */
using UniRx;
using UnityEngine;
using Random = System.Random;

public class CounterKanbanController : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;
    [SerializeField] private Animator animator;

    private void Start()
    {
        // ObserveEveryValueChanged also emits the current value when subscribed, so the signboard
        // matches the shop state right from Start.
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
