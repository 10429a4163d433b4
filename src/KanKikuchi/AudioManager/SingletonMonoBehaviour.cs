/*
 * Gives each component type T one shared, lazily found instance: Instance searches the scene on
 * first use, runs InitIfNeeded on what it finds and caches it, while Awake logs an error when a
 * second object of the same type starts.
 */
using UnityEngine;

namespace KanKikuchi.AudioManager
{
    /// <summary>
    /// 毎回名前でFindしなくてよくなるオブジェクト
    /// Awakeをoverrideして何かを実行する場合は、base.Awake()を記述して親クラスのAwakeを実行すること
    /// </summary> 
    public class SingletonMonoBehaviour<T> : MonoBehaviourWithInit where T : MonoBehaviourWithInit
    {
        /// <summary>
        /// A static field is kept per closed generic type, so each T caches its own instance.
        /// </summary>
        private static T _instance;
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));

                    if (_instance == null)
                    {
                        Debug.LogError(typeof(T) + " is nothing");
                    }
                    else
                    {
                        _instance.InitIfNeeded();
                    }
                }

                return _instance;
            }
        }

        protected override void Awake()
        {
            // 他のゲームオブジェクトにアタッチされているか調べる
            // アタッチされている場合はエラーを出す。
            if (this != Instance)
            {
                Debug.LogError(typeof(T) + " is duplicated");
                return;
            }
        }
    }
}
