/*
 * Registers UIWidgetContainer with SLua under that name, with MonoBehaviour as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UIWidgetContainer : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UIWidgetContainer");
		createTypeMetatable(l,null, typeof(UIWidgetContainer),typeof(UnityEngine.MonoBehaviour));
	}
}
