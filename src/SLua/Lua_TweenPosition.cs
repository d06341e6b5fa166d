/*
 * Registers TweenPosition with SLua under that name, with UITweener as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_TweenPosition : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"TweenPosition");
		createTypeMetatable(l,null, typeof(TweenPosition),typeof(UITweener));
	}
}
