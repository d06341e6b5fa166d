/*
 * Registers Dictionary<string, string> with SLua under the Lua name Dictionary_string_string, with
 * no base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_System_Collections_Generic_Dictionary_2_string_string : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"Dictionary_string_string");
		createTypeMetatable(l,null, typeof(System.Collections.Generic.Dictionary<System.String,System.String>));
	}
}
