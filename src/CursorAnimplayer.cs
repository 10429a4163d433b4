/*
 * Moves this UI element's local position back and forth by a fixed offset forever, starting the
 * tween through CoroutineUtils.CallWaitForEndOfFrame from Start.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// カーソル移動アニメーションを実行します。
/// </summary>
public class CursorAnimPlayer : MonoBehaviour
{
    #region SerializeField
    [SerializeField] private Vector3 moveGoalPos; //カーソルが移動する際の相対位置
    [SerializeField] private float duration;
    #endregion
    RectTransform rectTransform;
    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    private void Start()
    {
        CoroutineUtils.CallWaitForEndOfFrame(this.gameObject, () =>
        {
            StartCursorAnim();
        });
    }

    private void StartCursorAnim()
    {
        // SetRelative makes moveGoalPos an offset from the current position; -1 loops endlessly
        // with Yoyo reversing each pass, and SetLink ties the tween to this GameObject.
        rectTransform.DOLocalMove(moveGoalPos, duration)
            .SetRelative()
            .SetEase(Ease.OutQuad)
            .SetLoops(-1, LoopType.Yoyo)
            .SetLink(this.gameObject);
    }
}
