/*
 * Registers ScrollView with SLua under that name, with UIScrollView as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_ScrollView : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"ScrollView");
		createTypeMetatable(l,null, typeof(ScrollView),typeof(UIScrollView));
	}
}
