// Stand-in for Unity UI's CanvasScaler and layout groups: plain values the host sets (no layout is computed).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        public float preferredWidth { get; set; }
    }

    public class GridLayoutGroup : LayoutGroup
    {
    }
}
