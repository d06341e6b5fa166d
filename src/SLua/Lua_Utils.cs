/*
 * Registers Utils with SLua as the Lua type Utils, with no base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_Utils : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"Utils");
		createTypeMetatable(l,null, typeof(Utils));
	}
}
