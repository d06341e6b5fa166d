// Stand-in for UnityEngine.AsyncOperation: a background operation a coroutine can wait for.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        volatile bool done;

        public bool isDone { get { return done; } }

        internal void Complete() { done = true; }
    }
}
