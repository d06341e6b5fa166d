/*
 * Registers TweenScale with SLua under that name, with UITweener as its base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_TweenScale : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"TweenScale");
		createTypeMetatable(l,null, typeof(TweenScale),typeof(UITweener));
	}
}
