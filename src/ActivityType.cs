using UnityEngine;

/// <summary>
/// Values run on implicitly from NONE = 0. Lua_ActivityType writes the same numbers by hand, so
/// reorder or insert in both.
/// Values count up from NONE at 0, so inserting a member renumbers all later ones.
/// </summary>
public enum ActivityType
{
    NONE = 0,		//默认
    PlainText, //纯文本
    SevenGoal, // 七日目标
    SumRecharge, // 累计充值
    LoopCharge, // 累计充值循环
    ContinuousCharge, // 连续充值
    SumExpense, // 消费排行
    TimeLimitPurchase, // 限时购买
    FirstPay, // 首充
    PayMent, // 礼包购买
    GrowthFund, // 成长基金
    SevenDay, // 七日活动
    LoginReward, // 登陆奖励
    PlayerLevelRank, // 玩家等级排名
    PlayerPowerRank, // 玩家战力排名
    AlliancePowerRank, // 联盟战力排名
    LevelGift,	// 等级礼包
    SuperLuckydraw,	// 至尊抽奖
    OnlineTime, // 在线时长
    SuperPve, // 超级PVE
    Arena, //竞技场
    TapResource, //点击获得资源
    Treasure, //探宝（抽卡）
    MysteryShop,//神秘商店
    BindPhone, //绑定手机
}
