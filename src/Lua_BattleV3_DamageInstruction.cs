/*
 * Exposes DamageInstruction to Lua: reg builds the type table, adds the TargetDeltaAttr property
 * backed by the getter and setter, and sets Instruction as the base type in the metatable. Each
 * callback pushes true before any result and turns exceptions into error(l,e).
 */
using System;
using SLua;
using LuaInterface;
public class Lua_BattleV3_DamageInstruction : LuaObject {
	public Lua_BattleV3_DamageInstruction() {}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			BattleV3.DamageInstruction o;
			o=new BattleV3.DamageInstruction();
			// The leading true is a success flag, so returning 2 means the flag plus the new
			// object.
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_TargetDeltaAttr(IntPtr l) {
		try {
			BattleV3.DamageInstruction self=(BattleV3.DamageInstruction)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.TargetDeltaAttr);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_TargetDeltaAttr(IntPtr l) {
		try {
			BattleV3.DamageInstruction self=(BattleV3.DamageInstruction)checkSelf(l);
			BattleV3.SkillContext v;
			// Stack slot 1 holds self, so the new SkillContext value is read from slot 2.
			checkType(l,2,out v);
			self.TargetDeltaAttr=v;
			pushValue(l,true);
			// Only the success flag is returned.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"DamageInstruction");
		addMember(l,"TargetDeltaAttr",get_TargetDeltaAttr,set_TargetDeltaAttr,true);
		createTypeMetatable(l,constructor, typeof(BattleV3.DamageInstruction),typeof(BattleV3.Instruction));
	}
}
