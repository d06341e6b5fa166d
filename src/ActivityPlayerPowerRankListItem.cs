/*
 * Renders one row of the player power ranking: the reward icons, an optional player panel and a
 * rank caption. Reward icons are pooled as children of the grid. A row can be rebound to new data
 * repeatedly, and each call reshows or hides only as many children as the data needs. Init fills
 * the static power caption and runs once per instance, before SetData.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;

/// <summary>
/// Row data. rankStart and rankEnd give the rank range the rewards cover, and playerInfo may be
/// absent.
/// </summary>
public class ActivityPlayerPowerRankItemData
{
    public DropItemVO[] rewardItems;
    public PlayerPowerRkAc playerInfo;  // no player info when playerInfo == null
    public int rankStart;
    public int rankEnd;
}

public class ActivityPlayerPowerRankListItem : MonoBehaviour
{
    public UILabel lblRank;

    public UIGrid itemGrid;
    public GameObject objPlayerInfo;
    public UILabel lblStaticPower;
    public UILabel lblPower;
    public UISprite sprRankIcon;
    public UILabel lblPlayerName;
    public UISprite sprPlayerIcon;
    public DropItem itemTemplate;

    public void Init()
    {
        lblStaticPower.text = DI18n.T("common.power");
    }

    public void SetData(ActivityPlayerPowerRankItemData data)
    {
        // Only missing children are created. With 3 rewards and 5 existing children this is -2, so
        // the loop is skipped and the surplus is hidden below.
        var needToInstantiate = data.rewardItems.Length - itemGrid.transform.childCount;
        while (needToInstantiate-- > 0)
        {
            var item = GameObject.Instantiate<DropItem>(itemTemplate);
            item.transform.parent = itemGrid.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }

        // Every child is visited, so icons left over from a longer earlier row get hidden.
        for (int i = 0; i < itemGrid.transform.childCount; i++)
        {
            var itemTrans = itemGrid.transform.GetChild(i);
            if (i < data.rewardItems.Length)
            {
                itemTrans.gameObject.SetActive(true);
                var itemInstance = itemTrans.GetComponent<DropItem>();
                itemInstance.SetData(data.rewardItems[i]);
                
            }
            else
            {
                itemTrans.gameObject.SetActive(false);
            }
        }

        // The grid is laid out again after visibility changes, so hidden icons leave no gaps.
        itemGrid.Reposition();

        if (data.playerInfo == null)
        {
            objPlayerInfo.SetActive(false);
            // The rank icon is cleared too, because it sits outside objPlayerInfo and would
            // otherwise keep the previous row's sprite.
            sprRankIcon.spriteName = string.Empty;
        }
        else
        {
            objPlayerInfo.SetActive(true);
            sprPlayerIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, data.playerInfo.icon);
            string playerName = data.playerInfo.name;
            // For tag "ABC" and name "Bob", the label reads "[ABC]Bob".
            if (!string.IsNullOrEmpty(data.playerInfo.allianceTag))
                playerName = "[" + data.playerInfo.allianceTag + "]" + playerName;
            lblPlayerName.text = playerName;
            lblPower.text = data.playerInfo.power.ToString();
            // For rank 2, the sprite is "icon_rank2".
            sprRankIcon.spriteName = "icon_rank" + data.playerInfo.rank.ToString();
        }

        // A range with equal ends, such as 4 to 4, uses the single-number text, while 4 to 10 uses
        // the min/max text.
        if (data.rankStart == data.rankEnd)
        {
            var args = new Dictionary<string, object>();
            args.Add("number", data.rankStart);
            lblRank.text = DI18n.T("dialog.new_tournament.rank", args);
        }
        else
        {
            var args = new Dictionary<string, object>();
            args.Add("min", data.rankStart);
            args.Add("max", data.rankEnd);
            lblRank.text = DI18n.T("dialog.new_tournament.rank_between", args);
        }
    }
}
