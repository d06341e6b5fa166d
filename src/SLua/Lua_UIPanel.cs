/*
 * Registers UIPanel with SLua under that name, with UIRect as its base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UIPanel : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UIPanel");
		createTypeMetatable(l,null, typeof(UIPanel),typeof(UIRect));
	}
}
