/*
 * Exposes ActivityType to Lua as a table named ActivityType that maps each member name to its
 * integer value.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_ActivityType : LuaObject
{
	public static void reg(IntPtr l)
	{
		getEnumTable(l, "ActivityType");
		// Each number is the member's position counting from NONE at 0; for example, MysteryShop
		// is the 24th member, so it gets 23.
		addMember(l, 0, "NONE");
		addMember(l, 1, "PlainText");
		addMember(l, 2, "SevenGoal");
		addMember(l, 3, "SumRecharge");
		addMember(l, 4, "LoopCharge");
		addMember(l, 5, "ContinuousCharge");
		addMember(l, 6, "SumExpense");
		addMember(l, 7, "TimeLimitPurchase");
		addMember(l, 8, "FirstPay");
		addMember(l, 9, "PayMent");
		addMember(l, 10, "GrowthFund");
		addMember(l, 11, "SevenDay");
		addMember(l, 12, "LoginReward");
		addMember(l, 13, "PlayerLevelRank");
		addMember(l, 14, "PlayerPowerRank");
		addMember(l, 15, "AlliancePowerRank");
		addMember(l, 16, "LevelGift");
		addMember(l, 17, "SuperLuckydraw");
		addMember(l, 18, "OnlineTime");
		addMember(l, 19, "SuperPve");
		addMember(l, 20, "Arena");
		addMember(l, 21, "TapResource");
		addMember(l, 22, "Treasure");
		addMember(l, 23, "MysteryShop");
		addMember(l, 24, "BindPhone");
		// Pops the enum table that getEnumTable pushed.
		LuaDLL.lua_pop(l, 1);
	}
}
