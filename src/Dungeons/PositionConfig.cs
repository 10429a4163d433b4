using UnityEngine;

namespace Dungeons
{
    /// <summary>
    /// ダンジョン演出の位置設定。
    /// </summary>
    public class PositionConfig : ScriptableObject
    {
    }
}
