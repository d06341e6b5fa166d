/*
 * Registers UIScrollView with SLua under that name, with MonoBehaviour as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UIScrollView : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UIScrollView");
		createTypeMetatable(l,null, typeof(UIScrollView),typeof(UnityEngine.MonoBehaviour));
	}
}
