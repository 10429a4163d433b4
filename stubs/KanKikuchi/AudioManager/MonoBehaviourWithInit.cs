// Stand-in for the KanKikuchi AudioManager asset's MonoBehaviourWithInit: a MonoBehaviour whose Init runs once, on Awake or on first use.
using UnityEngine;

namespace KanKikuchi.AudioManager
{
    public class MonoBehaviourWithInit : MonoBehaviour
    {
        private bool isInitialized = false;

        public void InitIfNeeded()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;
            Init();
        }

        protected virtual void Init()
        {
        }

        protected virtual void Awake()
        {
            InitIfNeeded();
        }
    }
}
