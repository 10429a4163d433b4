// Stand-in for Unity's Animator: SetTrigger(name) enters the state of that name on the next frame,
// reported to the controller's StateMachineBehaviours; a state lasts a fixed clip time divided by
// speed, then the animator goes back to its default state (the exit is reported). Nothing is played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string stateName;

        internal AnimatorStateInfo(string stateName) { this.stateName = stateName; }

        public int fullPathHash => Animator.StringToHash("Base Layer." + stateName);

        public bool IsName(string name) => name == stateName || name == "Base Layer." + stateName;
    }

    public class Animator : Behaviour
    {
        /// <summary>How long a triggered state lasts at speed 1.</summary>
        internal const float ClipSeconds = 0.5f;
        internal const string DefaultState = "Default";

        private readonly Queue<string> triggers = new Queue<string>();
        private readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        private string state = DefaultState;
        private float stateTime;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1;

        /// <summary>The state the animator is in, for the host to read.</summary>
        public string CurrentState => state;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = 17;
                foreach (char c in name)
                {
                    hash = hash * 31 + c;
                }
                return hash;
            }
        }

        public void SetTrigger(string name) => triggers.Enqueue(name);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            var found = behaviours.OfType<T>().FirstOrDefault();
            if (found == null)
            {
                found = ScriptableObject.CreateInstance<T>();
                behaviours.Add(found);
            }
            return found;
        }

        /// <summary>Runs after Update each frame for every enabled animator of an active object.</summary>
        internal static void TickAll()
        {
            foreach (var animator in Lifecycle.Behaviours.OfType<Animator>().ToList())
            {
                if (!animator.destroyed && animator.isActiveAndEnabled)
                {
                    animator.Tick();
                }
            }
        }

        private void Tick()
        {
            if (triggers.Count > 0)
            {
                Exit();
                state = triggers.Dequeue();
                stateTime = ClipSeconds / (speed > 0 ? speed : 1);
                foreach (var b in behaviours.ToList())
                {
                    b.OnStateEnter(this, new AnimatorStateInfo(state), 0);
                }
                return;
            }
            if (state != DefaultState)
            {
                stateTime -= Time.deltaTime;
                if (stateTime <= 0)
                {
                    Exit();
                    state = DefaultState;
                }
            }
        }

        private void Exit()
        {
            if (state == DefaultState)
            {
                return;
            }
            foreach (var b in behaviours.ToList())
            {
                b.OnStateExit(this, new AnimatorStateInfo(state), 0);
            }
        }
    }
}
