using System.Collections.Generic;
using proto_structs;
using GDSKit;

/// <summary>
/// One rank band of the border-fortress (camp war) rank rewards: the ranks it covers and its
/// rewards from border_fortress_reward.
/// </summary>
public class BorderRankAward
{
    public border_fortress_reward reward;

    private List<DropItemVO> mDropVos;

    public BorderRankAward(border_fortress_reward reward)
    {
        this.reward = reward;
    }

    /// <summary>
    /// Built once and cached, since the list asks for it for both the row height and the row
    /// data. Rewards with no drop view are left out.
    /// </summary>
    public List<DropItemVO> GetDropVos()
    {
        if (mDropVos != null)
        {
            return mDropVos;
        }
        mDropVos = new List<DropItemVO>();
        for (int i = 0; i < reward.rewards.Length; i++)
        {
            border_fortress_reward.composed_rewards item = reward.rewards[i];
            DropItemVO vo = DropItemVO.CreatDropItemVO(new Reward() {
                name = item.id,
                num = (uint)item.number,
                type = (ItemType)(item.type),
            }, DropItemVO.DropStyle.CountBelowIcon, true, false);
            if (vo != null)
            {
                vo.isShowName = false;
                mDropVos.Add(vo);
            }
        }
        return mDropVos;
    }
}
