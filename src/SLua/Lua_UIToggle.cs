/*
 * Registers UIToggle with SLua under that name, with UIWidgetContainer as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UIToggle : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UIToggle");
		createTypeMetatable(l,null, typeof(UIToggle),typeof(UIWidgetContainer));
	}
}
