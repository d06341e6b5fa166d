/*
 * Registers TweenAlpha with SLua under that name, with UITweener as its base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_TweenAlpha : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"TweenAlpha");
		createTypeMetatable(l,null, typeof(TweenAlpha),typeof(UITweener));
	}
}
