// Stand-in for the Unity engine's MonoBehaviour and its yield instructions: invokes and coroutines
// are kept and run by the stand-in's frame loop (Engine).
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Base of the game's scripts. Awake, Start, Update and invoked methods are found by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        /// <summary>
        /// Drops this behaviour's pending invokes, not its coroutines.
        /// </summary>
        public void CancelInvoke()
        {
            Engine.CancelInvokes(this);
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.Find(GetType(), methodName, 0).Invoke(this, null));
        }

        /// <summary>
        /// Runs the routine up to its first yield now, the rest from the frame loop.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine);
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    /// <summary>
    /// Resumes a coroutine after this much game time.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Resumes a coroutine at the end of the frame.
    /// </summary>
    public class WaitForEndOfFrame
    {
    }
}
