/*
 * Registers UITexture with SLua under that name, with UIBasicSprite as its base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UITexture : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UITexture");
		createTypeMetatable(l,null, typeof(UITexture),typeof(UIBasicSprite));
	}
}
