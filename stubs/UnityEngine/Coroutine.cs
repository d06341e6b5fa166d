// Stand-in for UnityEngine.Coroutine: a running coroutine, stepped once a frame by the engine loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float waitUntil;
        internal bool done;
        internal int steppedFrame;

        internal Coroutine() { }
    }
}
