/*
 * Registers DI18n with SLua as the Lua type DI18n, with no base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_DI18n : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"DI18n");
		createTypeMetatable(l,null, typeof(DI18n));
	}
}
