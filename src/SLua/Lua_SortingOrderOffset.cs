/*
 * Registers SortingOrderOffset with SLua under that name, with MonoBehaviour as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_SortingOrderOffset : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"SortingOrderOffset");
		createTypeMetatable(l,null, typeof(SortingOrderOffset),typeof(UnityEngine.MonoBehaviour));
	}
}
