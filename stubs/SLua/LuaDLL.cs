// Stands in for SLua's LuaInterface.LuaDLL: the Lua C API calls src makes, forwarded to KeraLua (Lua 5.4).
using System;
using SLua;

namespace LuaInterface
{
    public static class LuaDLL
    {
        public static void lua_pop(IntPtr l, int n) { LuaState.lua(l).Pop(n); }

        public static void lua_settop(IntPtr l, int index) { LuaState.lua(l).SetTop(index); }

        public static bool lua_isnil(IntPtr l, int index) { return LuaState.lua(l).IsNil(index); }

        public static int lua_isuserdata(IntPtr l, int index) { return LuaState.lua(l).IsUserData(index) ? 1 : 0; }

        public static int lua_gettop(IntPtr l) { return LuaState.lua(l).GetTop(); }

        public static void lua_pushstring(IntPtr l, string s) { LuaState.lua(l).PushString(s); }
    }
}
