/*
 * Registers GridView with SLua under that name, with MonoBehaviour as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_GridView : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"GridView");
		createTypeMetatable(l,null, typeof(GridView),typeof(UnityEngine.MonoBehaviour));
	}
}
