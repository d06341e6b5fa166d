/*
 * Registers RewardToaster.QuestRewardToasterInfo with SLua under that dotted name, with
 * Toaster.ToasterInfo as its base.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_RewardToaster_QuestRewardToasterInfo : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"RewardToaster.QuestRewardToasterInfo");
		createTypeMetatable(l,null, typeof(RewardToaster.QuestRewardToasterInfo),typeof(Toaster.ToasterInfo));
	}
}
