/*
 * Registers List<BattleV3.BattleInputToLua> with SLua under the Lua name List_BattleInputToLua,
 * with no base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_System_Collections_Generic_List_1_BattleV3_BattleInputToLua : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"List_BattleInputToLua");
		createTypeMetatable(l,null, typeof(System.Collections.Generic.List<BattleV3.BattleInputToLua>));
	}
}
