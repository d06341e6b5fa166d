/*
 * Fetches the enum table DropItemVO.DropStyle, then pops it off the Lua stack.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_DropItemVO_DropStyle : LuaObject {
	static public void reg(IntPtr l) {
		getEnumTable(l,"DropItemVO.DropStyle");
		LuaDLL.lua_pop(l,1);
	}
}
