/*
 * Base class for the HP gauges. Subclasses fill the image list and the text and keep maxHp
 * current. UpdateUI draws the gauge from those values.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Dungeons
{
    public abstract class HpBase : MonoBehaviour
    {
        protected List<Image>         Image_images = new ();
        protected TextMeshProUGUI     Text_text;

        protected int maxHp;
        
        public void UpdateUI(int nowHp)
        {
            // A value of 30 with a maxHp of 120 gives a fill of 0.25 and the text "30 / 120".
            Image_images[0].fillAmount = (float)nowHp / maxHp;
            Text_text.text = $"{nowHp} / {maxHp}";
        }

        public void SetEnabled(bool enabled)
        {
            Image_images.ForEach(i => i.enabled = enabled);
            Text_text.enabled = enabled;
        }
    }
}
