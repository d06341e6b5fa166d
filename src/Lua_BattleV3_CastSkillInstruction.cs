/*
 * Lets Lua create CastSkillInstruction objects and read or write TargetID, SkillID and DamageDelay
 * through SLua. The callbacks push true before any result and return the count of values pushed;
 * exceptions become Lua errors through error. reg also names Instruction as the parent type, so
 * Lua treats these objects as Instructions too. That lets a script build cast-skill instructions
 * and put them in the List of Instruction that BattlePlayerToLua.SetInstruction takes.
 */
using System;
using LuaInterface;
using SLua;
using BattleV3;
public class Lua_BattleV3_CastSkillInstruction : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			var ret=new CastSkillInstruction();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_TargetID(IntPtr l) {
		try {
			CastSkillInstruction self=(CastSkillInstruction)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.TargetID);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_TargetID(IntPtr l) {
		try {
			CastSkillInstruction self=(CastSkillInstruction)checkSelf(l);
			System.Int32 v;
			// TargetID and SkillID are read as Int32, while DamageDelay below is read as Single,
			// so only DamageDelay keeps a fractional Lua value.
			checkType(l,2,out v);
			self.TargetID=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_SkillID(IntPtr l) {
		try {
			CastSkillInstruction self=(CastSkillInstruction)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.SkillID);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_SkillID(IntPtr l) {
		try {
			CastSkillInstruction self=(CastSkillInstruction)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.SkillID=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DamageDelay(IntPtr l) {
		try {
			CastSkillInstruction self=(CastSkillInstruction)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.DamageDelay);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DamageDelay(IntPtr l) {
		try {
			CastSkillInstruction self=(CastSkillInstruction)checkSelf(l);
			// Slot 2 holds the new DamageDelay; a value that is not a number throws, and the catch
			// reports it to Lua.
			System.Single v;
			checkType(l,2,out v);
			self.DamageDelay=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"CastSkillInstruction");
		addMember(l,"TargetID",get_TargetID,set_TargetID,true);
		addMember(l,"SkillID",get_SkillID,set_SkillID,true);
		addMember(l,"DamageDelay",get_DamageDelay,set_DamageDelay,true);
		// The extra typeof(Instruction) names the parent type, so Lua can look up members
		// registered for Instruction on these objects; that binding must already be registered for
		// those lookups to work.
		createTypeMetatable(l,constructor, typeof(CastSkillInstruction),typeof(Instruction));
	}
}
