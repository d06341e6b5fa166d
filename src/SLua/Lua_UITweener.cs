/*
 * Registers UITweener with SLua under that name, with MonoBehaviour as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UITweener : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UITweener");
		createTypeMetatable(l,null, typeof(UITweener),typeof(UnityEngine.MonoBehaviour));
	}
}
