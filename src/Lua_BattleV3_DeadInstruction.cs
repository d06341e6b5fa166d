/*
 * Lets Lua construct DeadInstruction objects and registers the type under Instruction.
 */
using System;
using LuaInterface;
using SLua;
using Object = UnityEngine.Object;
public class Lua_BattleV3_DeadInstruction : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int constructor(IntPtr l) {
		try {
			BattleV3.DeadInstruction o;
			o=new BattleV3.DeadInstruction();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"DeadInstruction");
		// Naming Instruction as parent lets Lua reach its members, such as Uid and Tick, on this
		// object.
		createTypeMetatable(l,constructor, typeof(BattleV3.DeadInstruction),typeof(BattleV3.Instruction));
	}
}
