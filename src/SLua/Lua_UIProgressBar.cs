/*
 * Registers UIProgressBar with SLua under that name, with UIWidgetContainer as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UIProgressBar : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UIProgressBar");
		createTypeMetatable(l,null, typeof(UIProgressBar),typeof(UIWidgetContainer));
	}
}
