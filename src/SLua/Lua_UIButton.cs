/*
 * Registers UIButton with SLua under that name, with UIButtonColor as its base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UIButton : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UIButton");
		createTypeMetatable(l,null, typeof(UIButton),typeof(UIButtonColor));
	}
}
