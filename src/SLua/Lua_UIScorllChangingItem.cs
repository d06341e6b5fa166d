/*
 * Registers UIScorllChangingItem with SLua under that same name, with MonoBehaviour as its base
 * type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UIScorllChangingItem : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UIScorllChangingItem");
		createTypeMetatable(l,null, typeof(UIScorllChangingItem),typeof(UnityEngine.MonoBehaviour));
	}
}
