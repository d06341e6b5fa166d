// Stands in for SLua's LuaDelegate: the Lua function behind a C# delegate built by LuaDelegation, with that delegate cached in d.
using KeraLua;

namespace SLua
{
    public class LuaDelegate : LuaFunction
    {
        public object d;

        internal LuaDelegate(LuaState state, int valueRef) : base(state, valueRef)
        {
        }

        // The handler from LuaObject.pushTry sits at errFunc with nArgs arguments above it: the function goes in
        // between and its results start at errFunc+1. An error is logged and gives false.
        public bool pcall(int nArgs, int errFunc)
        {
            Lua l = state.vm;
            push(l);
            l.Insert(errFunc + 1);
            if (l.PCall(nArgs, -1, errFunc) != LuaStatus.OK)
            {
                LuaState.LogError(l.ToString(-1, false));
                l.Pop(1);
                return false;
            }
            return true;
        }
    }
}
