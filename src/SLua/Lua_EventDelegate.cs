/*
 * Registers EventDelegate with SLua as the Lua type EventDelegate, with no base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_EventDelegate : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"EventDelegate");
		createTypeMetatable(l,null, typeof(EventDelegate));
	}
}
