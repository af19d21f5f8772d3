// Stand-in for UnityEngine.Coroutine: a routine that runs to each yield and resumes in a later frame.
using System.Collections;

namespace UnityEngine
{
    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Resume()
        {
            Engine.coroutines.Remove(this);
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                resumeAt = Time.fixedTime + (wait == null ? 0f : wait.seconds);
                Engine.coroutines.Add(this);
            }
        }
    }
}
