/*
 * Publishes FighterState to Lua as named integers, from Idle at 0 through None at 7.
 */
using System;
using LuaInterface;
using SLua;
using Object = UnityEngine.Object;
public class Lua_BattleV3_FighterState : LuaObject {
	static public void reg(IntPtr l) {
		getEnumTable(l,"FighterState");
		addMember(l,0,"Idle");
		addMember(l,1,"Moving");
		addMember(l,2,"CastSkill");
		addMember(l,3,"Retreating");
		addMember(l,4,"WinCheer");
		addMember(l,5,"Dead");
		addMember(l,6,"WarStartCheer");
		addMember(l,7,"None");
		// Balances the stack by removing the table getEnumTable pushed.
		LuaDLL.lua_pop(l, 1);
	}
}
