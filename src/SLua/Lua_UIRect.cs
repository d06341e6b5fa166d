/*
 * Registers UIRect with SLua under that name, with MonoBehaviour as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UIRect : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UIRect");
		createTypeMetatable(l,null, typeof(UIRect),typeof(UnityEngine.MonoBehaviour));
	}
}
