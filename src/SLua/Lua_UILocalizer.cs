/*
 * Registers UILocalizer with SLua under that name, with MonoBehaviour as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UILocalizer : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UILocalizer");
		createTypeMetatable(l,null, typeof(UILocalizer),typeof(UnityEngine.MonoBehaviour));
	}
}
