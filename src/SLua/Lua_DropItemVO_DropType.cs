/*
 * Fetches the enum table DropItemVO.DropType, then pops it off the Lua stack.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_DropItemVO_DropType : LuaObject {
	static public void reg(IntPtr l) {
		getEnumTable(l,"DropItemVO.DropType");
		LuaDLL.lua_pop(l,1);
	}
}
