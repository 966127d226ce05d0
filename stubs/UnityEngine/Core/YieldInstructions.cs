// Stands in for the Unity engine: coroutines and the instructions a coroutine can yield.
using System;
using System.Collections;

namespace UnityEngine
{
    public partial class YieldInstruction
    {
    }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal enum WaitKind
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            Operation,
            Child
        }

        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        internal bool Finished;
        internal WaitKind Wait;
        internal int YieldFrame;
        internal float ResumeTime;
        internal AsyncOperation Operation;
        internal Coroutine WaitingOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Routine = routine;
        }
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction
    {
    }

    public partial class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        /// <summary>
        /// This stub only stores the flag. Setting it to false doesn't hold a scene load back here,
        /// unlike Unity, where the load stops before activating and isDone stays false until the
        /// flag is set back to true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
    }

    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed partial class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitWhile(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return _predicate(); }
        }
    }

    public sealed partial class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !_predicate(); }
        }
    }
}
