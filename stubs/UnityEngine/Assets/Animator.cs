// Stands in for the Unity engine: UnityEngine.Animator and its assets; it holds the parameters and state it is given and animates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly HashSet<string> _triggers = new HashSet<string>();
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public bool isInitialized
        {
            get { return runtimeAnimatorController != null && gameObject.activeInHierarchy; }
        }

        private string _state;

        public static int StringToHash(string name)
        {
            return name.GetHashCode();
        }

        public void SetTrigger(string name)
        {
            _triggers.Add(name);
        }

        public void SetTrigger(int id)
        {
            // Stores the hash as decimal text, so SetTrigger(StringToHash(name)) and
            // SetTrigger(name) make two entries, and ResetTrigger(name) clears only one. In Unity,
            // both calls address the same parameter.
            _triggers.Add(id.ToString());
        }

        public void ResetTrigger(string name)
        {
            _triggers.Remove(name);
        }

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        public void Play(string stateName)
        {
            _state = stateName;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            _state = stateName;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimationClip : Object
    {
        private readonly List<AnimationEvent> _events = new List<AnimationEvent>();

        public float length { get; set; }

        public AnimationEvent[] events
        {
            get { return _events.ToArray(); }
        }

        public void AddEvent(AnimationEvent evt)
        {
            _events.Add(evt);
        }
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public SendMessageOptions messageOptions;
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash)
        {
        }
    }
}
