// Stands in for SLua's LuaVar: a C# handle on a Lua value, held as a registry reference of its LuaState.
using System;
using KeraLua;

namespace SLua
{
    public abstract class LuaVar : IDisposable
    {
        internal readonly LuaState state;
        internal int valueRef;

        internal LuaVar(LuaState state, int valueRef)
        {
            this.state = state;
            this.valueRef = valueRef;
        }

        ~LuaVar()
        {
            // Lua is single-threaded: the finalizer only queues the reference, the state frees it on its own thread.
            if (valueRef != 0) state.released.Enqueue(valueRef);
        }

        internal void push(Lua l)
        {
            l.RawGetInteger(LuaRegistry.Index, valueRef);
        }

        public void Dispose()
        {
            if (valueRef != 0) state.released.Enqueue(valueRef);
            valueRef = 0;
            GC.SuppressFinalize(this);
        }
    }
}
