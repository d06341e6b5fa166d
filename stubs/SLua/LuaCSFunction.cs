// Stands in for SLua's LuaInterface.LuaCSFunction: the shape of a C# function that Lua calls.
using System;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr luaState);
}
