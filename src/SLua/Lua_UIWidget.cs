/*
 * Registers UIWidget with SLua under that name, with UIRect as its base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UIWidget : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UIWidget");
		createTypeMetatable(l,null, typeof(UIWidget),typeof(UIRect));
	}
}
