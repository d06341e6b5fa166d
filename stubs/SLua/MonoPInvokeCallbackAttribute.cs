// Stands in for SLua's LuaInterface.MonoPInvokeCallbackAttribute: a marker on callbacks (CoreCLR needs nothing more).
using System;

namespace LuaInterface
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}
