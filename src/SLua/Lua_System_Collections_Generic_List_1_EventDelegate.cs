/*
 * Registers List<EventDelegate> with SLua under the Lua name List_EventDelegate, with no base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_System_Collections_Generic_List_1_EventDelegate : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"List_EventDelegate");
		createTypeMetatable(l,null, typeof(System.Collections.Generic.List<EventDelegate>));
	}
}
