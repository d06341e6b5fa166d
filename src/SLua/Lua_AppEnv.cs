/*
 * Registers AppEnv with SLua as the Lua type AppEnv, with no base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_AppEnv : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"AppEnv");
		createTypeMetatable(l,null, typeof(AppEnv));
	}
}
