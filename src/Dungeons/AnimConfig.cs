/*
 * Dungeon animation timings kept as field initial values on a ScriptableObject, one field per step
 * of the walk, battle and item sequences.
 */
using UnityEngine;

namespace Dungeons
{
    /// <summary>
    /// ダンジョン演出の時間設定。値はフィールドの初期値で持つ。
    /// Time は秒、Delay はミリ秒。
    /// </summary>
    public class AnimConfig : ScriptableObject
    {
        public float PlayerWalkTime = 1.0f;
        public float EnemyWalkTime = 0.8f;
        public float BgTransitionTime = 0.5f;
        public float BgSlideTime = 1.0f;
        public float BattleStartTime = 0.5f;
        public float BattleTextTime = 0.5f;
        public float AttackTime = 0.2f;
        public float BeAttackedTime = 0.2f;
        public float DamageTextTime = 0.5f;
        public float EnemyDownTime = 0.5f;
        /// <summary> Animator の再生速度として使われる </summary>
        public float AttackEffectTime = 1.0f;
        public float ItemDropTime = 0.3f;
        public float ItemGetTime = 0.6f;
        public int AlertSeCount = 3;
        /// <summary>
        /// An integer in milliseconds, so 300 here is 0.3 seconds, unlike the float Time fields,
        /// which are already seconds.
        /// </summary>
        public int ItemDropDelay = 300;
        public int ItemGetDelay = 500;
    }
}
