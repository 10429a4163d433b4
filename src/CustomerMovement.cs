/*
 * Moves a pooled customer sprite along waypoint paths using DOTween, and returns it to the
 * LeanPool pool when it reaches the last point. The caller first sets the waypoint lists and then
 * calls PassThroughStore or EnterStore. Each waypoint callback switches the animation trigger and
 * the sprite's sorting layer or order. On the walk into the shop, the customer also buys the first
 * item for sale. A UniRx subscription made on enable pauses or plays whichever tween is stored in
 * tweener, following the GameManager's time-running flag.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UniRx;
using UnityEngine;
using Cysharp.Threading.Tasks;
using Lean.Pool;

[RequireComponent(typeof(Animator))]
public class CustomerMovement : MonoBehaviour
{
    /// <summary>
    /// Both managers are found by tag in Awake, so the scene must hold objects tagged GameManager
    /// and ItemManager before a customer wakes.
    /// </summary>
    private GameManager gameManager;
    private ItemManager itemManager;

    private Animator animator;

    /// <summary>
    /// Holds the path tween that is running now. EnterStore replaces it for the walk out, and the
    /// time-stop subscription pauses or plays whichever tween it holds at that moment.
    /// </summary>
    private Tweener tweener;

    /// <summary>
    /// Made in OnEnable and disposed in OnDisable, so a customer that has gone back to the pool
    /// stops reacting to the time flag.
    /// </summary>
    private System.IDisposable timeStopDisposable;

    private SpriteRenderer spriteRenderer;

    /// <summary>
    /// Waypoints for PassThroughStore; the customer is snapped to the first one before it moves.
    /// </summary>
    public List<GameObject> targets { get; private set; }
    /// <summary>
    /// Waypoints for the walk into the shop; the purchase happens when the customer reaches the one
    /// at index 2.
    /// </summary>
    public List<GameObject> targetsPhase01 { get; private set; }
    /// <summary>
    /// Waypoints for the walk out; this path starts from wherever the customer stands when the
    /// first leg finishes.
    /// </summary>
    public List<GameObject> targetsPhase02 { get; private set; }

    /// <summary>
    /// PassThroughStore takes its route from its own parameter, not from this property.
    /// </summary>
    public Constants.CCustomerRoute CCustomerRoute { get; private set; }

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
        gameManager = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.GameManager.ToString()).GetComponent<GameManager>();
        itemManager = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.ItemManager.ToString()).GetComponent<ItemManager>();
    }
    public void SetTargets(List<GameObject> targets)
    {
        this.targets = targets;
    }

    public void SetTargetsPhase01(List<GameObject> targetsPhase01)
    {
        this.targetsPhase01 = targetsPhase01;
    }

    public void SetTargetsPhase02(List<GameObject> targetsPhase02)
    {
        this.targetsPhase02 = targetsPhase02;
    }

    public void SetCustomerRoutes(Constants.CCustomerRoute cCustomerRoute)
    {
        CCustomerRoute = cCustomerRoute;
    }

    //GameManagerから時間停止のフラグを受け取って、時間を止める
    private void OnEnable()
    {
        // Each time the object is enabled from the pool this subscribes again, and OnDisable
        // disposes it when the pool takes the object back.
        timeStopDisposable = gameManager.RPCanStartTime.ObserveEveryValueChanged(property => property.Value)
            .Subscribe(value =>
            {
                // tweener is null until one of the path methods has run, so a flag change before
                // that is ignored.
                if (tweener != null)
                {
                    if (value)
                    {
                        tweener.Play();
                    }
                    else
                    {
                        tweener.Pause();
                    }
                }
            });
    }

    private void OnDisable()
    {
        timeStopDisposable?.Dispose();
    }

    public void PassThroughStore(Constants.CCustomerRoute customerRoute)
    {
        // The customer starts on the first waypoint, so waypoint 0 is reached at once and its case
        // sets the sorting order and walking direction for the rest of the walk.
        transform.position = targets[0].transform.position;
        // The whole path takes 10 seconds at constant speed, whatever its length, so a longer
        // route makes the customer walk faster.
        tweener = transform.DOPath(targets.Select(target => target.transform.position).ToArray(), 10f, PathType.Linear)
            .SetEase(Ease.Linear)
            .OnWaypointChange(targetNum =>
            {
                // Only ROUTE_B and ROUTE_C change anything: B walks top-left at sorting order 10,
                // and C walks bottom-right at order 20. Both return the customer to the pool at
                // waypoint 1, so any points after it are never walked.
                switch (customerRoute)
                {
                    case Constants.CCustomerRoute.ROUTE_B:
                        switch (targetNum)
                        {
                            case 0:
                                spriteRenderer.sortingOrder = 10;
                                animator.SetTrigger(Constants.CCustomerAnimation.WalkTopLeft.ToString());
                                break;
                            case 1:
                                LeanPool.Despawn(gameObject);
                                break;
                        }
                        break;
                    case Constants.CCustomerRoute.ROUTE_C:
                        switch (targetNum)
                        {
                            case 0:
                                spriteRenderer.sortingOrder = 20;
                                animator.SetTrigger(Constants.CCustomerAnimation.WalkBottomRight.ToString());
                                break;
                            case 1:
                                LeanPool.Despawn(gameObject);
                                break;
                        }
                        break;
                }
            })
            .SetLink(gameObject);
    }

    public void EnterStore()
    {
        transform.position = targetsPhase01[0].transform.position;
        tweener = transform.DOPath(targetsPhase01.Select(target => target.transform.position).ToArray(), 5f, PathType.Linear)
            .SetEase(Ease.Linear)
            .OnWaypointChange(targetNum =>
            {
                switch (targetNum)
                {
                    case 0:
                        spriteRenderer.sortingLayerName = Constants.CSortingLayer.Road.ToString();
                        spriteRenderer.sortingOrder = 0;
                        animator.SetTrigger(Constants.CCustomerAnimation.WalkTopLeft.ToString());
                        break;
                    case 1:
                        spriteRenderer.sortingLayerName = Constants.CSortingLayer.StoreInterior.ToString();
                        spriteRenderer.sortingOrder = 20;
                        animator.SetTrigger(Constants.CCustomerAnimation.WalkTopRight.ToString());
                        break;
                    case 2:
                        // The purchase happens only while the shop is open and the first sale slot
                        // holds an item. Otherwise the missing-item sound plays and the customer
                        // walks on without buying.
                        if (gameManager.RPIsOpeningShop.Value && itemManager.RPSellItemList.Count > 0 && itemManager.RPSellItemList[0] != null)
                        {
                            itemManager.BuyItem(itemManager.RPSellItemList[0], 0);
                            animator.SetTrigger(Constants.CCustomerAnimation.ReceiveItem.ToString());
                        }
                        else
                        {
                            SEController.SelledItemMissing();
                        }

                        break;
                }
            })
            .OnComplete(async () =>
            {
                // After the 5-second walk in, the customer idles for 2 seconds and then waits
                // until the clock is running.
                animator.SetTrigger(Constants.CCustomerAnimation.IdleTopRight.ToString());
                await UniTask.Delay(2000);

                await UniTask.WaitUntil(() =>
                {
                    return gameManager.RPCanStartTime.Value;
                });

                // The subscription reacts only to changes of the flag, so a tween created while
                // time is stopped would not be paused. Creating the walk out only after time runs
                // avoids this, and storing it in tweener lets later stops pause it.
                tweener = transform.DOPath(targetsPhase02.Select(target => target.transform.position).ToArray(), 5f, PathType.Linear)
                .SetEase(Ease.Linear)
                .OnWaypointChange(targetNum =>
                {
                    switch (targetNum)
                    {
                        case 0:
                            animator.SetTrigger(Constants.CCustomerAnimation.WalkBottomLeft.ToString());
                            break;
                        case 1:
                            spriteRenderer.sortingLayerName = Constants.CSortingLayer.Road.ToString();
                            spriteRenderer.sortingOrder = 0;
                            animator.SetTrigger(Constants.CCustomerAnimation.WalkTopLeft.ToString());
                            break;
                        case 2:
                            // Reaching the last exit waypoint returns the customer to the pool,
                            // which triggers OnDisable and ends the time-stop subscription.
                            LeanPool.Despawn(gameObject);
                            break;
                    }
                });
            })
            .SetLink(gameObject);
    }
}
