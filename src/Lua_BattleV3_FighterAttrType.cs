/*
 * Publishes FighterAttrType to Lua as named integers, from Life at 0 through Impale at 9.
 */
using System;
using LuaInterface;
using SLua;
using Object = UnityEngine.Object;
public class Lua_BattleV3_FighterAttrType : LuaObject {
	static public void reg(IntPtr l) {
		getEnumTable(l,"FighterAttrType");
		addMember(l,0,"Life");
		addMember(l,1,"Attack");
		addMember(l,2,"Defense");
		addMember(l,3,"AttackSpeed");
		addMember(l,4,"MoveSpeed");
		addMember(l,5,"Range");
		addMember(l,6,"Hit");
		addMember(l,7,"Dodge");
		addMember(l,8,"Crit");
		addMember(l,9,"Impale");
		// Pops the enum table that getEnumTable left on the stack.
		LuaDLL.lua_pop(l, 1);
	}
}
