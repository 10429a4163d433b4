using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Constants;
using UnityEngine.Scripting.APIUpdating;

/// <summary>
/// Clicking switches DungeonMenuManager to the page set in the inspector and resets the selected
/// menu button to index 0. Start hides the button's image, and after the end of the first frame it
/// starts an endless back-and-forth move.
/// </summary>
public class DungeonPageButton : ButtonBase
{
   [SerializeField] private int page;
   [SerializeField] private Vector3 moveGoalPos;
   [SerializeField] private float duration;
   [SerializeField] private DungeonMenuManager dungeonMenuManager;
   [SerializeField] private DungeonManager dungeonManager;
   [SerializeField] private GameManager gameManager;
   [SerializeField] private GameResultManager gameResultManager;
   private RectTransform rectTransform;
   private Image Image_buttonImage;
   const int first = 0;

   void Awake()
   {
      rectTransform = GetComponent<RectTransform>();
      Image_buttonImage = GetComponent<Image>();
   }

   void Start()
   {
      CoroutineUtils.CallWaitForEndOfFrame(gameObject, () => 
      { 
         StartCursorAnim();
      });

      // Nothing in this class enables the image again, because SetEnabled is private.
      SetEnabled(false);
   }
   public override void OnClick()
   {
      dungeonMenuManager.SetDungeonMenuPage(page);
      dungeonMenuManager.SetDungeonMenuButtonNum(first);
   }

   void SetEnabled(bool isEnabled)
   {
      Image_buttonImage.enabled = isEnabled;
   }

   void StartCursorAnim()
   {
      // SetRelative makes moveGoalPos an offset from the current local position, -1 loops forever
      // with Yoyo, and SetLink ties the tween to this object's lifetime.
      rectTransform.DOLocalMove(moveGoalPos, duration)
      .SetRelative(true)
      .SetEase(Ease.OutQuad)
      .SetLoops(-1, LoopType.Yoyo)
      .SetLink(gameObject);

   }
}
