/*
 * Registers RewardToaster.RewardToasterInfo with SLua under that dotted name, with
 * Toaster.ToasterInfo as its base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_RewardToaster_RewardToasterInfo : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"RewardToaster.RewardToasterInfo");
		createTypeMetatable(l,null, typeof(RewardToaster.RewardToasterInfo),typeof(Toaster.ToasterInfo));
	}
}
