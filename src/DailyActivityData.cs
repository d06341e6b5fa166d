/*
 * Holds the daily-activity quest definitions and score totals in a lazily created singleton. It
 * answers quest and reward state queries by searching DailyActivityProxy's server-side lists.
 * GetInstance creates the instance once and loads the quest table. TotalScore is the sum, over all
 * quests, of points per completion times maximum completions. SortQuestList orders the quests for
 * display, and reward state combines CurrentScore with the proxy's list of claimed reward keys.
 */
using System.Collections.Generic;
using GDSKit;
using proto_structs;

public class DailyActivityData
{
    public enum RewardType
    {
        ITEM = 1,
        FRAGMENT = 2,
        GOLD = 3
    }


    public enum RewardState
    {
        UNFINISH,
        FINISH,
        COLLECTED
    }

    private DailyActivityData() { }

    private static DailyActivityData _instance = null;

    /// <summary>
    /// The first call creates the instance and runs InitFromGDS. Later calls return it unchanged,
    /// so the quest list and TotalScore stay fixed unless InitFromGDS is called again.
    /// </summary>
    public static DailyActivityData GetInstance()
    {
        if (_instance == null)
        {
            _instance = new DailyActivityData();
            _instance.InitFromGDS();
        }
        return _instance;
    }

    public int TotalScore { get; private set; }

    /// <summary>
    /// Compared against each reward's required score in GetRewardState.
    /// </summary>
    public int CurrentScore { get; set; }

    public List<dailyactivity_quest> DailyActivityList = new List<dailyactivity_quest>();

    public void InitFromGDS()
    {
        // In publication builds the lucky-draw quest is left out, so it also adds nothing to
        // TotalScore.
        DailyActivityList = dailyactivity_quest.Find((obj) =>
        {
            if (AppEnv.IsPublication && obj.dailyactivity_name == "dailyactivity_luckydraw")
            {
                return false;
            }
            return true;
        });
        SortQuestList();

        //fake data
        TotalScore = 0;
        CurrentScore = 125;

        foreach (var dailyquest in DailyActivityList)
        {
            // For example, a quest worth 5 points that can be done 4 times adds 20.
            TotalScore += dailyquest.dailyactivity_score * dailyquest.dailyactivity_maxcount;
        }   
    }

    /// <summary>
    /// Orders incomplete quests before complete ones, and among incomplete ones, quests unlocked at
    /// the player's level before locked ones. Within each group quests go by ascending
    /// dailyactivity_order, and the stable sort keeps table order for ties. Completion is checked
    /// before the lock.
    /// </summary>
    public void SortQuestList()
    {
        Utils.StableSort(DailyActivityList, delegate(dailyactivity_quest data1, dailyactivity_quest data2)
       {
           // The player level is read on every comparison, so the order reflects the level at the
           // time of sorting.
           int playerLevel = (int)App.ProxyMgr.PlayerProxy.player.level;
           if (this.IsQuestComplete(data1.dailyactivity_name) || this.IsQuestComplete(data2.dailyactivity_name))
           {
               if (this.IsQuestComplete(data1.dailyactivity_name) && this.IsQuestComplete(data2.dailyactivity_name))
               {
                   return data1.dailyactivity_order - data2.dailyactivity_order;
               }

               //data1完成了的话，data1的order大就返回1，小就返回-1
               if (this.IsQuestComplete(data1.dailyactivity_name))
               {
                   return 1;
               }

               //data2完成了的话，data2的order大就返回-1，小就返回1
               if (this.IsQuestComplete(data2.dailyactivity_name))
               {
                   return -1;
               }                   
           }
           //没有达到工具的话，如果有一个没达到要求就进行处理，都没达到的话排序规则继续按order
           else if (data1.unlock_player_level > playerLevel || data2.unlock_player_level > playerLevel)
           {

               if (data1.unlock_player_level > playerLevel && data2.unlock_player_level > playerLevel)
               {
                   return data1.dailyactivity_order - data2.dailyactivity_order;
               }

               if (data1.unlock_player_level > playerLevel)
               {
                   return 1;
               }

               if (data2.unlock_player_level > playerLevel)
               {
                   return -1;
               }       
           }
           return data1.dailyactivity_order - data2.dailyactivity_order;
       });
    }

    public bool IsQuestComplete(string questKey)
    {
        var quest = App.ProxyMgr.DailyActivityProxy.allquests.Find(data => data.questId == questKey);
        if (quest != null)
        {
            // A quest counts as complete only when its progress equals the maximum exactly. A
            // quest id the proxy does not have counts as incomplete.
            return quest.curProcess == quest.maxProcess;
        }
        return false;
    }

    public int GetQuestProgress(string questKey)
    {
        var quest = App.ProxyMgr.DailyActivityProxy.allquests.Find(data => data.questId == questKey);
        if (quest != null)
        {
            // A quest id the proxy does not have gives 0 here, and GetQuestProgressMax does the
            // same.
            return (int)quest.curProcess;
        }
        return 0;
    }

    public int GetQuestProgressMax(string questKey)
    {
        var quest = App.ProxyMgr.DailyActivityProxy.allquests.Find(data => data.questId == questKey);
        if (quest != null)
        {
            return (int)quest.maxProcess;
        }
        return 0;
    }

    public bool IsRewardColloected(string rewardKey)
    {
        // True when the key appears in the proxy's list of claimed reward keys.
        var result = App.ProxyMgr.DailyActivityProxy.claimedreward.Find(obj => obj == rewardKey);
        return result == rewardKey;
    }

    /// <summary>
    /// The score is checked first. Below the required score the state is UNFINISH, even if the key
    /// is in the claimed list. Otherwise it is COLLECTED if claimed, or FINISH if not.
    /// </summary>
    public RewardState GetRewardState(string rewardKey)
    {
        RewardState state = RewardState.UNFINISH;
        dailyactivity_reward rewardInfo = dailyactivity_reward.GetInstance(rewardKey);
        if (CurrentScore >= rewardInfo.need_dailyactivity_score)
        {
            if (IsRewardColloected(rewardKey))
            {
                state = RewardState.COLLECTED;
            }
            else
            {
                state = RewardState.FINISH;
            }
        }
        else
        {
            state = RewardState.UNFINISH;
        }
        return state;
    }

    /// <summary>
    /// Wraps one reward-table entry as a Reward and builds a drop item view object with it, using
    /// the CountBesidesIconNoScale style.
    /// </summary>
    public DropItemVO GetDropItemInfoFromGDS(dailyactivity_reward.composed_dailyactivity_reward_content gdsInfo)
    {
        return DropItemVO.CreatDropItemVO(new Reward { type = (ItemType)gdsInfo.reward_type
                                                     , name = gdsInfo.reward_name
                                                     , num = (uint)gdsInfo.item_quantity }
                                        , DropItemVO.DropStyle.CountBesidesIconNoScale, true, false);
    }
}
