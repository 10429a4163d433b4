using UnityEngine;
using TMPro;

namespace Translation.Dungeon
{
    /// <summary>
    /// ダンジョン画面のテキストの基底クラス。
    /// </summary>
    public class TextBase : MonoBehaviour
    {
        [SerializeField] protected DungeonManager dungeonManager;

        protected TextMeshProUGUI Text_text;

        /// <summary>
        /// SetText より前に呼ぶこと。
        /// </summary>
        protected void InitGetComponent()
        {
            Text_text = GetComponent<TextMeshProUGUI>();
        }

        public void SetText(string text)
        {
            Text_text.text = text;
        }
    }
}
