/*
 * Lets Lua construct MoveInstruction objects and get or set Destination, TargetID and Speed. The
 * type is linked to Instruction so that inherited fields are reachable too. Each getter pushes
 * true and then the value and returns 2, while each setter pushes only true and returns 1.
 * Exceptions become Lua errors through error.
 */
using System;
using LuaInterface;
using SLua;
using Object = UnityEngine.Object;
public class Lua_BattleV3_MoveInstruction : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int constructor(IntPtr l) {
		try {
			BattleV3.MoveInstruction o;
			o=new BattleV3.MoveInstruction();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Destination(IntPtr l) {
		try {
			BattleV3.MoveInstruction self=(BattleV3.MoveInstruction)checkSelf(l);
			pushValue(l,true);
			// Destination is returned as a UnityEngine.Vector2, the same type that Position uses
			// in Instruction.
			pushValue(l,self.Destination);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Destination(IntPtr l) {
		try {
			BattleV3.MoveInstruction self=(BattleV3.MoveInstruction)checkSelf(l);
			UnityEngine.Vector2 v;
			checkType(l,2,out v);
			self.Destination=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_TargetID(IntPtr l) {
		try {
			BattleV3.MoveInstruction self=(BattleV3.MoveInstruction)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.TargetID);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_TargetID(IntPtr l) {
		try {
			BattleV3.MoveInstruction self=(BattleV3.MoveInstruction)checkSelf(l);
			System.Int32 v;
			// TargetID is a 32-bit integer, like SelfID on the base type.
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
	public static int get_Speed(IntPtr l) {
		try {
			BattleV3.MoveInstruction self=(BattleV3.MoveInstruction)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Speed);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Speed(IntPtr l) {
		try {
			BattleV3.MoveInstruction self=(BattleV3.MoveInstruction)checkSelf(l);
			System.Single v;
			// Speed is a single-precision float, so a Lua number such as 2.5 is converted to
			// System.Single.
			checkType(l,2,out v);
			self.Speed=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"MoveInstruction");
		addMember(l,"Destination",get_Destination,set_Destination,true);
		addMember(l,"TargetID",get_TargetID,set_TargetID,true);
		addMember(l,"Speed",get_Speed,set_Speed,true);
		// The second type argument chains this metatable to Instruction, so script code can also
		// use Uid, Tick, SelfID, SelfState and Position.
		createTypeMetatable(l,constructor, typeof(BattleV3.MoveInstruction),typeof(BattleV3.Instruction));
	}
}
