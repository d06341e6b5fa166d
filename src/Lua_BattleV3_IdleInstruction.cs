/*
 * Lets Lua create IdleInstruction objects and read or write their IsCheering flag through a getter
 * and setter pair. As in the other bindings, each callback pushes true ahead of its results and
 * returns error when an exception occurs.
 */
using System;
using LuaInterface;
using SLua;
using Object = UnityEngine.Object;
public class Lua_BattleV3_IdleInstruction : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int constructor(IntPtr l) {
		try {
			BattleV3.IdleInstruction o;
			o=new BattleV3.IdleInstruction();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_IsCheering(IntPtr l) {
		try {
			BattleV3.IdleInstruction self=(BattleV3.IdleInstruction)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsCheering);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_IsCheering(IntPtr l) {
		try {
			BattleV3.IdleInstruction self=(BattleV3.IdleInstruction)checkSelf(l);
			System.Boolean v;
			// Index 2 must hold a boolean, while index 1 is the instruction.
			checkType(l,2,out v);
			self.IsCheering=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"IdleInstruction");
		// The final true marks IsCheering as an instance property rather than a static one.
		addMember(l,"IsCheering",get_IsCheering,set_IsCheering,true);
		createTypeMetatable(l,constructor, typeof(BattleV3.IdleInstruction),typeof(BattleV3.Instruction));
	}
}
