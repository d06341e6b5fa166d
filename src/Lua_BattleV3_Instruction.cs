/*
 * Binds the Instruction type that the dead, idle and move instruction bindings name as their
 * parent. Lua can construct one and get or set its Uid, Tick, SelfID, SelfState and Position. Each
 * getter returns a success flag and the value, while each setter returns only the flag. Because
 * the subtypes link to this metatable, these properties become reachable on them once this type is
 * registered.
 */
using System;
using LuaInterface;
using SLua;
using Object = UnityEngine.Object;
public class Lua_BattleV3_Instruction : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int constructor(IntPtr l) {
		try {
			BattleV3.Instruction o;
			o=new BattleV3.Instruction();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Uid(IntPtr l) {
		try {
			BattleV3.Instruction self=(BattleV3.Instruction)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Uid);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Uid(IntPtr l) {
		try {
			BattleV3.Instruction self=(BattleV3.Instruction)checkSelf(l);
			System.Int32 v;
			// Uid is read as a 32-bit integer, and a non-numeric argument throws and is reported
			// through error.
			checkType(l,2,out v);
			self.Uid=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Tick(IntPtr l) {
		try {
			BattleV3.Instruction self=(BattleV3.Instruction)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Tick);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Tick(IntPtr l) {
		try {
			BattleV3.Instruction self=(BattleV3.Instruction)checkSelf(l);
			System.Int64 v;
			// Tick is a 64-bit integer, wider than the Int32 used for Uid and SelfID.
			checkType(l,2,out v);
			self.Tick=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_SelfID(IntPtr l) {
		try {
			BattleV3.Instruction self=(BattleV3.Instruction)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.SelfID);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_SelfID(IntPtr l) {
		try {
			BattleV3.Instruction self=(BattleV3.Instruction)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.SelfID=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_SelfState(IntPtr l) {
		try {
			BattleV3.Instruction self=(BattleV3.Instruction)checkSelf(l);
			pushValue(l,true);
			// The state goes to Lua as its integer value, matching the numbers FighterState
			// publishes, so Dead arrives as 5.
			pushEnum(l,(int)self.SelfState);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_SelfState(IntPtr l) {
		try {
			BattleV3.Instruction self=(BattleV3.Instruction)checkSelf(l);
			BattleV3.FighterState v;
			// checkEnum turns the Lua number back into FighterState, so a script can pass the
			// published FighterState.Moving, which is 1.
			checkEnum(l,2,out v);
			self.SelfState=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Position(IntPtr l) {
		try {
			BattleV3.Instruction self=(BattleV3.Instruction)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Position);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Position(IntPtr l) {
		try {
			BattleV3.Instruction self=(BattleV3.Instruction)checkSelf(l);
			UnityEngine.Vector2 v;
			// Position is converted from a Lua value into a UnityEngine.Vector2, and assigning it
			// replaces the whole vector.
			checkType(l,2,out v);
			self.Position=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Registers the five properties as instance members before building the metatable, with no
	/// parent type named.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"Instruction");
		addMember(l,"Uid",get_Uid,set_Uid,true);
		addMember(l,"Tick",get_Tick,set_Tick,true);
		addMember(l,"SelfID",get_SelfID,set_SelfID,true);
		addMember(l,"SelfState",get_SelfState,set_SelfState,true);
		addMember(l,"Position",get_Position,set_Position,true);
		createTypeMetatable(l,constructor, typeof(BattleV3.Instruction));
	}
}
