/*
 * Registers List<BattleV3.Instruction> with SLua under the Lua name List_Instruction, with no base
 * type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_System_Collections_Generic_List_1_BattleV3_Instruction : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"List_Instruction");
		createTypeMetatable(l,null, typeof(System.Collections.Generic.List<BattleV3.Instruction>));
	}
}
