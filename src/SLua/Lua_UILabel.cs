/*
 * Registers UILabel with SLua under that name, with UIWidget as its base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UILabel : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UILabel");
		createTypeMetatable(l,null, typeof(UILabel),typeof(UIWidget));
	}
}
