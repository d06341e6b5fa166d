/*
 * Registers UIEventListener with SLua under that name, with MonoBehaviour as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UIEventListener : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UIEventListener");
		createTypeMetatable(l,null, typeof(UIEventListener),typeof(UnityEngine.MonoBehaviour));
	}
}
