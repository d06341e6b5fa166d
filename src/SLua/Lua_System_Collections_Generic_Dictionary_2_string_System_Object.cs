/*
 * Registers Dictionary<string, object> with SLua under the Lua name Dictionary_string_object, with
 * no base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_System_Collections_Generic_Dictionary_2_string_System_Object : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"Dictionary_string_object");
		createTypeMetatable(l,null, typeof(System.Collections.Generic.Dictionary<System.String,System.Object>));
	}
}
