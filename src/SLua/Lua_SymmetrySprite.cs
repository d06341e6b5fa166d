/*
 * Registers SymmetrySprite with SLua under that name, with UISprite as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_SymmetrySprite : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"SymmetrySprite");
		createTypeMetatable(l,null, typeof(SymmetrySprite),typeof(UISprite));
	}
}
