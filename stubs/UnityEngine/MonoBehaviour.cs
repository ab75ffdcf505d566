// Stand-in for Unity's engine (Unity does not run here): MonoBehaviour with its coroutines and Invoke, and the
// yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A script: the frame loop finds Awake, Start, Update, FixedUpdate and the physics messages by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void StartCoroutine(string methodName)
        {
            Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName), methodName);
        }

        /// <summary>
        /// Stops the coroutines that this script started by the method's name.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutine(this, methodName);
        }

        /// <summary>
        /// Calls the method of that name after time seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeLater(methodName, time));
        }

        private IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }

        /// <summary>
        /// Writes to standard output in this stub, unlike Unity, where print logs through
        /// Debug.Log.
        /// </summary>
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Waits that many seconds of scaled time.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Waits while keepWaiting is true.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }
}
