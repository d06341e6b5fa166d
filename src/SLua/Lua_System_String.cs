/*
 * Registers System.String with SLua as the Lua type String, with no base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_System_String : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"String");
		createTypeMetatable(l,null, typeof(System.String));
	}
}
