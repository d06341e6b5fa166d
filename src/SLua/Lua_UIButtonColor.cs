/*
 * Registers UIButtonColor with SLua under that name, with UIWidgetContainer as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UIButtonColor : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UIButtonColor");
		createTypeMetatable(l,null, typeof(UIButtonColor),typeof(UIWidgetContainer));
	}
}
