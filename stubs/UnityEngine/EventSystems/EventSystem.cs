// Stand-in for Unity's EventSystem, PointerEventData and RaycastResult: RaycastAll reports what the host says is under the pointer (Host.Hovered).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        /// <summary>
        /// Ignores the pointer position in eventData and reports Host.Hovered in list order,
        /// whereas Unity raycasts at that position and sorts the hits.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (GameObject hovered in Host.Hovered)
            {
                if (hovered != null && hovered.activeInHierarchy)
                {
                    raycastResults.Add(new RaycastResult { gameObject = hovered });
                }
            }
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}
