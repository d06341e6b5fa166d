/*
 * Registers UISprite with SLua under that name, with UIBasicSprite as its base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UISprite : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UISprite");
		createTypeMetatable(l,null, typeof(UISprite),typeof(UIBasicSprite));
	}
}
