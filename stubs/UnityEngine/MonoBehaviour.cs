// Stand-in for the Unity engine, written for this project: MonoBehaviour, coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(new Coroutine(this, routine));

        // By name, as Unity does: only a coroutine started by its name can be stopped by its name.
        public Coroutine StartCoroutine(string methodName) =>
            Engine.Start(new Coroutine(this, (IEnumerator)Engine.Call(this, methodName, null), methodName));

        public void StopCoroutine(string methodName) => Engine.Stop(this, methodName);

        public void Invoke(string methodName, float time) => Engine.Start(new Coroutine(this, InvokeLater(methodName, time)));

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName, null);
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal double resumeAt;
        internal long frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
