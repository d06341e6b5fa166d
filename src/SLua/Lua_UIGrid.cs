/*
 * Registers UIGrid with SLua under that name, with UIWidgetContainer as its base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UIGrid : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UIGrid");
		createTypeMetatable(l,null, typeof(UIGrid),typeof(UIWidgetContainer));
	}
}
