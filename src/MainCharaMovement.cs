/*
 * Moves the main character sprite along a waypoint path with DOTween, and SetTargets must be
 * called first to store the path and a reversed copy. GoToDungeon walks the path forward and
 * returns the object to the pool at the fourth waypoint. BackHomeToSleep walks it backward and
 * clears the GoingHome game state there. At each waypoint the sorting layer and walk animation
 * change, so the sprite is drawn on the road, shop or bedroom layer.
 */
using DG.Tweening;
using Lean.Pool;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class MainCharaMovement : MonoBehaviour
{
    GameManager gameManager;
    Animator animator;
    Tweener tweener;
    SpriteRenderer spriteRenderer;
    public List<GameObject> targets { get; private set; }
    public List<GameObject> reverseTargets { get; private set; }
    public CDungeonState dungeonState { get; private set; }

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
        gameManager = GameObject.FindGameObjectWithTag(Constants.CGameObjectTag.GameManager.ToString()).GetComponent<GameManager>();
    }

    public void SetTargets(List<GameObject> targets)
    {
        this.targets = targets;
        //リバース用のリストを作る
        this.reverseTargets = new List<GameObject>(targets);
        this.reverseTargets.Reverse();
    }

    public void SetDungeonState(CDungeonState dungeonState)
    {
        this.dungeonState = dungeonState;
    }

    public void OnTheBed()
    {
        // Puts the character on the first waypoint, the point where BackHomeToSleep ends, and
        // plays the sleep animation without a tween.
        transform.position = targets.First().transform.position;
        animator.SetTrigger(Constants.CMainCharaAnimation.Sleep.ToString());
    }

    public void BackHomeToSleep()
    {
        // Starts at the last waypoint of targets and ends on the first, taking 3 seconds at
        // constant speed.
        transform.position = reverseTargets.First().transform.position;
        // SetLink ties the tween to this GameObject, so the tween is killed when the object is
        // destroyed.
        tweener = transform
            .DOPath(reverseTargets.Select(target => target.transform.position)
            .ToArray(), 3f, PathType.Linear, PathMode.Full3D)
            .SetEase(Ease.Linear)
            .OnWaypointChange(targetNum => {
                // targetNum is the index of the waypoint just reached, 0 at the start; the state
                // change and sleep at index 3 need at least four waypoints.
                switch (targetNum)
                {
                    case 0:
                        spriteRenderer.sortingLayerName = Constants.CSortingLayer.Road.ToString();
                        animator.SetTrigger(Constants.CMainCharaAnimation.WalkBottomRight.ToString());
                        break;
                    case 1:
                        spriteRenderer.sortingLayerName = Constants.CSortingLayer.StoreInterior.ToString();
                        animator.SetTrigger(Constants.CMainCharaAnimation.WalkTopRight.ToString());
                        break;
                    case 2:
                        spriteRenderer.sortingLayerName = Constants.CSortingLayer.BedRoomInterior.ToString();
                        animator.SetTrigger(Constants.CMainCharaAnimation.WalkTopRight.ToString());
                        break;
                    case 3:
                        gameManager.RemoveGameStates(Constants.CGameState.GoingHome);
                        animator.SetTrigger(Constants.CMainCharaAnimation.Sleep.ToString());
                        break;
                }
            })
            .SetLink(gameObject);
    }

    public void GoToDungeon()
    {
        transform.position = targets.First().transform.position;
        tweener = transform
            .DOPath(targets.Select(target => target.transform.position)
            .ToArray(), 2f, PathType.Linear, PathMode.Full3D)
            .SetEase(Ease.Linear)
            .OnWaypointChange(targetNum => {
                switch (targetNum)
                {
                    case 0:
                        animator.SetTrigger(Constants.CMainCharaAnimation.WalkBottomLeft.ToString());
                        spriteRenderer.sortingLayerName = Constants.CSortingLayer.BedRoomInterior.ToString();
                        break;
                    case 1:
                        spriteRenderer.sortingLayerName = Constants.CSortingLayer.StoreInterior.ToString();
                        animator.SetTrigger(Constants.CMainCharaAnimation.WalkBottomLeft.ToString());
                        break;
                    case 2:
                        spriteRenderer.sortingLayerName = Constants.CSortingLayer.Road.ToString();
                        animator.SetTrigger(Constants.CMainCharaAnimation.WalkTopLeft.ToString());
                        break;
                    case 3:
                        // At the fourth waypoint the character leaves the scene by going back to
                        // the LeanPool.
                        LeanPool.Despawn(gameObject);
                        break;
                }
            })
            .SetLink(gameObject);
    }
}
