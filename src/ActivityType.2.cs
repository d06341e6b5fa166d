/// <summary>
/// Values count up from NONE at 0, so inserting a member renumbers all later ones.
/// </summary>
public enum ActivityType
{
	NONE,
	PlainText,
	SevenGoal,
	SumRecharge,
	LoopCharge,
	ContinuousCharge,
	SumExpense,
	TimeLimitPurchase,
	FirstPay,
	PayMent,
	GrowthFund,
	SevenDay,
	LoginReward,
	PlayerLevelRank,
	PlayerPowerRank,
	AlliancePowerRank,
	LevelGift,
	SuperLuckydraw,
	OnlineTime,
	SuperPve,
	Arena,
	TapResource,
	Treasure,
	MysteryShop,
	BindPhone
}
