/*
 * Registers UIBasicSprite with SLua under that name, with UIWidget as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UIBasicSprite : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UIBasicSprite");
		createTypeMetatable(l,null, typeof(UIBasicSprite),typeof(UIWidget));
	}
}
