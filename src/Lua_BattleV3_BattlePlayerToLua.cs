/*
 * Exposes the static members of BattleV3.BattlePlayerToLua to Lua: three static methods and the
 * static battleInput property, plus a constructor. Lua code uses it to clear and add squad data
 * and to pass instruction lists. The callbacks follow the same success-flag and error protocol as
 * the other bindings.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections.Generic;
using BattleV3;
public class Lua_BattleV3_BattlePlayerToLua : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			var ret=new BattlePlayerToLua();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetInstruction_s(IntPtr l) {
		try {
			System.Collections.Generic.List<BattleV3.Instruction> arg0;
			// checkType converts the Lua value in slot 1 into a List of Instruction and throws if
			// it cannot.
			checkType(l,1,out arg0);
			BattlePlayerToLua.SetInstruction(arg0);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClearBattleSquadData_s(IntPtr l) {
		try {
			BattlePlayerToLua.ClearBattleSquadData();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddBattleSquadData_s(IntPtr l) {
		try {
			BattleV3.BattleInputToLua arg0;
			checkType(l,1,out arg0);
			// arg0 is a BattleInputToLua built in Lua through its own binding's constructor and
			// setters.
			BattlePlayerToLua.AddBattleSquadData(arg0);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_battleInput(IntPtr l) {
		try {
			pushValue(l,true);
			// Static property: no object is read from the stack, only the shared
			// BattlePlayerToLua.battleInput.
			pushValue(l,BattlePlayerToLua.battleInput);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_battleInput(IntPtr l) {
		try {
			BattleV3.BattleInput v;
			// The value is read from slot 2 even though the property is static.
			checkType(l,2,out v);
			BattlePlayerToLua.battleInput=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"BattlePlayerToLua");
		addMember(l,SetInstruction_s);
		addMember(l,ClearBattleSquadData_s);
		addMember(l,AddBattleSquadData_s);
		// false registers battleInput as a static property of the type table, not an instance
		// member.
		addMember(l,"battleInput",get_battleInput,set_battleInput,false);
		createTypeMetatable(l,constructor, typeof(BattlePlayerToLua));
	}
}
