/*
 * Wraps one pooled obtained-item icon, giving its owner calls to swap the sprite, show or hide the
 * image, re-parent it and read its position.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using Lean.Pool;

namespace ObtainedItem
{
    public class Item : MonoBehaviour
    {
        private Image Image_ItemImage;
        
        /// <summary>
        /// Awake caches the Image, so every other method here needs Awake to have run first.
        /// </summary>
        private void Awake()
        {
            Image_ItemImage = GetComponent<Image>();
        }

        /// <summary>
        /// Returns the world position; casting to Vector2 drops z.
        /// </summary>
        public Vector2 GetPosition()
        {
            return this.transform.position;
        }

        public void SetSprite(Sprite sprite)
        {
            Image_ItemImage.sprite = sprite;
        }

        public void SetParent(Transform parentTransform)
        {
            this.transform.SetParent(parentTransform);
        }

        public void SetEnabled(bool enabled)
        {
            Image_ItemImage.enabled = enabled;
        }
    }
}
