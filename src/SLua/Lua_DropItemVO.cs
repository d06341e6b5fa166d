/*
 * Registers DropItemVO with SLua as the Lua type DropItemVO, with no base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_DropItemVO : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"DropItemVO");
		createTypeMetatable(l,null, typeof(DropItemVO));
	}
}
