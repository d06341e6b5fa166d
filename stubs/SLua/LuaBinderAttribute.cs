// Stands in for SLua's LuaBinderAttribute: marks the class whose GetBindList() holds the binders; lower order runs first.
using System;

namespace SLua
{
    [AttributeUsage(AttributeTargets.Class)]
    public class LuaBinderAttribute : Attribute
    {
        public int order;

        public LuaBinderAttribute(int order)
        {
            this.order = order;
        }
    }
}
