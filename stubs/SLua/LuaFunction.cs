// Stands in for SLua's LuaFunction: a Lua function that C# calls.
namespace SLua
{
    public class LuaFunction : LuaVar
    {
        internal LuaFunction(LuaState state, int valueRef) : base(state, valueRef)
        {
        }

        // A run-time error in the function is logged and gives null; one result comes back as itself, several as object[].
        public object call(params object[] args)
        {
            state.ReleaseDead();
            push(state.vm);
            return state.CallPushed(args);
        }
    }
}
