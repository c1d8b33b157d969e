// Stand-in for UnityEngine's MonoBehaviour: the base of the game's scripts, with coroutines and delayed calls (written from the game's calls).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Script base whose coroutine, stop and delayed-call methods hand the work to Engine, which
    /// also keeps the lifecycle flags. Only a coroutine started by name records that name, so
    /// StopCoroutine(string) leaves ones started from an IEnumerator running.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        // Lifecycle state kept by the engine.
        internal bool awoken;
        internal bool started;
        internal bool isOn;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName);
            IEnumerator routine = m == null ? null : Messages.Invoke(this, m, value) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, c => c.methodName == methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(this, c => c.routine == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutines(this, c => c == routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, c => true);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time);
        }

    }
}
