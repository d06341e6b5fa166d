/*
 * Registers List<int> with SLua under the Lua name List_int, with no base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_System_Collections_Generic_List_1_int : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"List_int");
		createTypeMetatable(l,null, typeof(System.Collections.Generic.List<System.Int32>));
	}
}
