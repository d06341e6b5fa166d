using UnityEngine;

public enum MassStatus
{
    /// <summary>
    /// Values are explicit and grouped by role; keep each number stable when adding states.
    /// </summary>
    None                        = 0,//空底图
    //发起者相关
    Attacker_Wait               = 1,//集火发起者等待
    Attacker_March              = 2,//集火发起者行军
    Attacker_Battle             = 3,//集火发起者战斗
    //集结成员相关
    Member_March                = 4,//集火成员行军
    Member_Wait                 = 5,//玩家处于集火成员等待列表中
    Member_MassMarch            = 6,//集火成员集结行军
    Member_Battle               = 7,//玩家处于集火战斗列表中
    //防御者相关
    Defender_Wait               = 8,//防御者等待
    Defender_March              = 9,//防御者行军
    Defender_Battle             = 10,//防御者战斗
    //集结者相关
    Helper_Wait                 = 11,//集结者等待
    Helper_March                = 12,//集结者行军
    Helper_Battle               = 13,//集结者战斗
    //观众相关
    Audience_CanJoin            = 14,//可以加入 (同客户端表1043 )
    Audience_March              = 15,//观众行军
    Audience_Battle             = 16,//观众战斗
    //撤回
    Recall                      = 17,//撤回
};
