/*
 * Drives the dialog for speeding up or finishing one job, identified by the job id given when it
 * opens. OnOpen resolves the job from JobProxy and fills the view with a title and icon loader,
 * the remaining time and gold cost, and the list of matching speedup items. Heartbeat and job
 * events call UpdateSelf, which refreshes progress or closes the dialog once the job is missing or
 * finished. Item events rebuild the item list, and map tile data rewrites the destination text for
 * march-type jobs. The buttons either request an instant finish, free or paid, or buy and use one
 * item, sending the job id as serialized SpeedUpItemArgs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class InstantFinishMediator : Mediator<InstantFinishDialog>
{
    /// <summary>
    /// Set in OnOpen. Every refresh, the item requests and the map-data handler look the job up
    /// again by this id rather than holding a JobVO.
    /// </summary>
    private string jobId;
    /// <summary>
    /// Invoked only from the success callback of a paid instant finish. The free path does not call
    /// it.
    /// </summary>
    private Action onInstantFinish;
    private string prefabName;
    /// <summary>
    /// A snapshot passed to the view: seconds remaining, gold cost, fraction completed from 0 to 1,
    /// whether the speedup is free, and the job type.
    /// </summary>
    public class FinishInfo
    {
        public int timeRemain;
        public int ruby;
        public float rate;
        public bool free;
        public JobVO.JobType jobType;
    }

    /// <summary>
    /// Cleared by CloseView, so a click that arrives after the dialog starts closing is ignored.
    /// </summary>
    private bool isJobValid = true;

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.HeartBeat, OnHeartbeat);
        AddListener(EventId.PlayerItemsUpdated, OnPlayerItemsUpdated);
        AddListener(EventId.OneJobUpdated, OnJobChanged);
        AddListener(EventId.OneJobAdded, OnJobChanged);
        AddListener(EventId.OneJobRemoving, OnJobChanged);
        AddListener(EventId.MapCoordDataReceived, OnMapCoordDataRecv);
    }

    public override void OnOpen(object param)
    {
        // Two forms are accepted: a bare Tupple of job id and callback, or an object array holding
        // that Tupple first and the use-ruby flag second.
        Tupple<string, Action> tupple = null;
        bool useRuby = false;
        if (param is Tupple<string, Action>)
        {
            tupple = param as Tupple<string, Action>;
        }
        else
        {
            object[] arr = (object[])param;
            if (arr == null || arr.Length < 2)
            {
                DebugLogger.LogError("param eroor", DebuggerType.Common);
                return;
            }
            tupple = arr[0] as Tupple<string, Action>;
            useRuby = (bool)arr[1];
        }
        jobId = tupple.Item1;
        onInstantFinish = tupple.Item2;
        JobVO vo = App.ProxyMgr.JobProxy.GetJobByJobID(jobId);
        // When the job no longer exists, the method returns before any handlers are wired or data
        // is set.
        if (vo == null)
        {
            return;
        }
        View.hdlBtnInstantClicked = OnBtnInstantClicked;
        View.SetData(vo.JobID, GetJobInfo(vo), GetFinishInfo(vo), useRuby);
        View.itemListView.hdlBtnBuyAndUseClicked = OnBtnBuyAndUseClicked;
        View.itemListView.hdlBtnUseClicked = OnBtnUseClicked;
        updateItem(vo);
    }

    private void OnHeartbeat(object param)
    {
        UpdateSelf();
    }

    private void OnJobChanged(object param)
    {
        UpdateSelf();
    }
    private void updateItem(JobVO _jobVo)
    {
        PlayerItemType itemType = getUseItemType(_jobVo.Type);

        List<ItemVO> itemList = getItemList(itemType);
        View.itemListView.SetData(itemList, itemType, _jobVo.Type);
    }

    private void OnPlayerItemsUpdated(object param)
    {
        updateItemList();
    }
    private void updateItemList()
    {
        JobVO vo = App.ProxyMgr.JobProxy.GetJobByJobID(jobId);
        if (vo == null)
        {
            return;
        }
        updateItem(vo);
    }
    private void onUseSuccess(ItemVO _item)
    {
        updateItemList();
        UpdateSelf();
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("item_name", _item.name);
        App.GUIMgr.ShowTextToaster(DI18n.T("toaster.item_speedup.used", param));
    }

    private PlayerItemType getUseItemType(JobVO.JobType _jobType)
    {
        // The general speedup type is the fallback. The default branch upgrades it only for march
        // and mass-march jobs.
        PlayerItemType type = PlayerItemType.ITEM_TYPE_SPEEDUP;
        switch (_jobType)
        {
            case JobVO.JobType.Building:
            case JobVO.JobType.Training:
            case JobVO.JobType.KingdomQuest:
            case JobVO.JobType.SatelliteCityBuilding:
            case JobVO.JobType.Research:
                {
                    type = PlayerItemType.ITEM_TYPE_SPEEDUP;
                    break;
                }
            default:
                if (JobVO.IsMarchJob(_jobType))
                {
                    type = PlayerItemType.ITEM_TYPE_MARCH_SPEEDUP;
                }
                else if (JobVO.IsMassMarchJob(_jobType))
                {
                    type = PlayerItemType.ITEM_TYPE_MASS_MARCH_SPEEDUP;
                }
                break;
        }
        return type;
    }

    private List<ItemVO> getItemList(PlayerItemType _useItemType)
    {
        Dictionary<string, ItemVO> itemDic = new Dictionary<string, ItemVO>();
        // The first pass collects every shop row whose item has the wanted type, keeping the shop
        // row so it can be bought, together with the current owned count.
        GDSKit.shop.Find((obj) =>
        {
            GDSKit.item item = GDSKit.item.GetInstance(obj.item_name);
            if (item.item_type == (int)_useItemType)
            {
                ItemVO tmp_itemVo = new ItemVO();
                tmp_itemVo.item = item;
                tmp_itemVo.shop = obj;
                tmp_itemVo.ownCnt = App.ProxyMgr.PlayerItemProxy.GetItemCount(obj.item_name);
                itemDic.Add(obj.item_name, tmp_itemVo);
            }
            return false;
        });

        // The second pass adds owned items of that type that are not sold in the shop. These have
        // no shop row, so they can only be used. Names already added from the shop are skipped.
        foreach (KeyValuePair<string, int> keyValue in App.ProxyMgr.PlayerItemProxy.itemsDict)
        {
            GDSKit.item item = GDSKit.item.GetInstance(keyValue.Key);
            if (item.item_type != (int)_useItemType)
            {
                continue;
            }
            if (itemDic.ContainsKey(item.item_name))
            {
                continue;
            }
            ItemVO tmp_itemVo = new ItemVO();
            tmp_itemVo.item = item;
            tmp_itemVo.ownCnt = keyValue.Value;
            itemDic.Add(keyValue.Key, tmp_itemVo);
        }
        List<ItemVO> list = new List<ItemVO>(itemDic.Values);
        return list;
    }

    /// <summary>
    /// Returns a title, a subtitle, an icon loader and a sprite name for the job. Job types not
    /// matched below, or a kingdom quest that cannot be found, return the tuple with nothing set.
    /// </summary>
    private Tupple<string, string, InstantFinishDialog.JobSprLoader, string> GetJobInfo(JobVO vo)
    {
        Tupple<string, string, InstantFinishDialog.JobSprLoader, string> info = new Tupple<string, string, InstantFinishDialog.JobSprLoader, string>();
        if (vo.IsBuildingJob)
        {
            uint slotId = vo.GetSlotId();
            proto_structs.Building building = App.ProxyMgr.CityProxy.GetBuilding(slotId);
            Utils.AssertNotNull(building);
            info.Item1 = DI18n.T("building." + building.name + ".name");
            info.Item2 = DI18n.T("common.level") + " " + building.level;
            info.Item3 = LoadBuildingSprCo;
            info.Item4 = "building_icon_" + building.name.ToLower();
        }
        else if (vo.Type == JobVO.JobType.Training)
        {
            JobVO.TrainingJobArgs training = vo.TrainingArgs;
            Utils.AssertNotNull(training);
            info.Item1 = DI18n.T("troop." + training.type + "_" + training.level + ".name");
            // The troop count is appended in parentheses to the translated name, for example a
            // name followed by "(50)".
            info.Item1 += "(" + training.quantity + ")";
            info.Item2 = string.Empty;
            info.Item3 = LoadTroopSprCo;
            info.Item4 = training.type + "_" + training.level;
        }
        else if (vo.Type == JobVO.JobType.KingdomQuest)
        {
            proto_structs.DailyKingdomQuest quest = App.ProxyMgr.DailyKingdomQuestProxy.GetKingdomQuestInfoByJobID(vo.JobID);
            if (quest != null)
            {
                info.Item1 = DI18n.T("daily_quest." + quest.questId + ".name");
                info.Item2 = string.Empty;
                info.Item3 = LoadKingdomSprCo;
                info.Item4 = "DailyKingdomQuestIcon";
            }
        }
        else if (vo.Type == JobVO.JobType.March || vo.Type == JobVO.JobType.MassMarch || vo.Type == JobVO.JobType.Retreat)
        {
            // These march types find their march through vo.MarchId. The transport, troop march,
            // mining and reinforce branches below look it up by the job id instead.
            string marchId = vo.MarchId;
            MarchVO vMO = App.ProxyMgr.MarchProxy.GetMarchByMarchId(marchId);
            string target = vMO.GetDestinationName();
            info.Item1 = vMO.GetOrientationDesc();
            info.Item1 += " " + target;
            info.Item2 = string.Empty;
            info.Item3 = LoadTroopSprCo;
            info.Item4 = "cavalry_1";
        }
        else if (vo.Type == JobVO.JobType.Transport)
        {
            string marchId = vo.JobID;
            MarchVO vMO = App.ProxyMgr.MarchProxy.GetMarchByMarchId(marchId);
            info.Item1 = vMO.GetOrientationDesc() + vMO.MarchInfo.pvpTargetInfo.rpPlayerInfo.playerName + DI18n.T("common.player_castle");
            info.Item2 = string.Empty;
            info.Item3 = LoadKingdomSprCo;
            info.Item4 = "quest_icon_transport";
        }
        else if (vo.Type == JobVO.JobType.TroopMarch)
        {
            string marchId = vo.JobID;
            MarchVO vMO = App.ProxyMgr.MarchProxy.GetMarchByMarchId(marchId);
            string target = vMO.GetDestinationName();
            info.Item1 = vMO.GetOrientationDesc();
            info.Item1 += " " + target;
            info.Item2 = string.Empty;
            info.Item3 = LoadKingdomSprCo;
            info.Item4 = "quest_icon_trooptransport";
        }
        else if (vo.Type == JobVO.JobType.Mining)
        {
            string jobId = vo.JobID;
            MarchVO vMO = App.ProxyMgr.MarchProxy.GetMarchByMarchId(jobId);
            string target = vMO.GetDestinationName();
            info.Item1 = vMO.GetOrientationDesc();
            info.Item1 += " " + target;
            info.Item2 = string.Empty;
            info.Item3 = LoadKingdomSprCo;
            info.Item4 = "quest_icon_transport";
        }
        else if (vo.Type == JobVO.JobType.Reinforce)
        {
            string jobId = vo.JobID;
            MarchVO vMO = App.ProxyMgr.MarchProxy.GetMarchByMarchId(jobId);
            string target = vMO.GetDestinationName();
            info.Item1 = vMO.GetOrientationDesc();
            info.Item1 += " " + target;
            info.Item2 = string.Empty;
            info.Item3 = LoadTroopSprCo;
            info.Item4 = "cavalry_1";
        }
        else if (vo.Type == JobVO.JobType.Research)
        {
            string jobId = vo.JobID;
            // The research name serves as the translation key, the level lookup key and the sprite
            // name.
            string prefabName = vo.GetResearchName();
            info.Item1 = DI18n.T("research." + prefabName + ".name");
            int level = App.ProxyMgr.ResearchProxy.GetResearchLevel(prefabName);
            info.Item2 = DI18n.T("common.level") + " " + level.ToString();
            info.Item3 = loadResearchSpCo;
            info.Item4 = prefabName;
        }

        return info;
    }

    /// <summary>
    /// Being an iterator, the body runs only when the caller first advances the enumerator.
    /// Everything then happens in that one step, because it ends with yield break. Building icons
    /// use the texture at 200 by 200.
    /// </summary>
    private IEnumerator LoadBuildingSprCo(UISprite researchIcon, LoadTexture texIcon, string prefabName)
    {
        researchIcon.gameObject.SetActive(false);
        texIcon.gameObject.SetActive(true);
        texIcon.spriteName = prefabName;
        texIcon.GetComponent<GUIAnchor>().Width = 200f;
        texIcon.GetComponent<GUIAnchor>().Height = 200f;
        yield break;
    }
    /// <summary>
    /// Kingdom-style icons use the texture at 256 by 256.
    /// </summary>
    private IEnumerator LoadKingdomSprCo(UISprite researchIcon, LoadTexture texIcon, string textureName)
    {
        texIcon.gameObject.SetActive(true);
        researchIcon.gameObject.SetActive(false);
        texIcon.spriteName = textureName;
        texIcon.GetComponent<GUIAnchor>().Width = 256f;
        texIcon.GetComponent<GUIAnchor>().Height = 256f;
        yield break;
    }
    /// <summary>
    /// Troop icons use the texture at 200 by 294.
    /// </summary>
    private IEnumerator LoadTroopSprCo(UISprite researchIcon, LoadTexture texIcon, string textureName)
    {
        texIcon.gameObject.SetActive(true);
        researchIcon.gameObject.SetActive(false);
        texIcon.spriteName = textureName;
        texIcon.GetComponent<GUIAnchor>().Width = 200f;
        texIcon.GetComponent<GUIAnchor>().Height = 294f;
        yield break;
    }

    /// <summary>
    /// Research is the only loader that shows the sprite and hides the texture, so it sets no size.
    /// </summary>
    private IEnumerator loadResearchSpCo(UISprite researchIcon, LoadTexture texIcon, string textureName)
    {
        texIcon.gameObject.SetActive(false);
        researchIcon.gameObject.SetActive(true);
        researchIcon.spriteName = textureName;
        yield break;
    }

    private FinishInfo GetFinishInfo(JobVO vo)
    {
        FinishInfo tmp_info = new FinishInfo();

        tmp_info.timeRemain = vo.TimeRemain;
        tmp_info.ruby = App.ProxyMgr.JobProxy.GetInstantFinishRuby(vo.JobID);
        // The fraction done comes from the remaining time over the duration. For example, 150
        // seconds left of 600 gives 1 - 0.25 = 0.75.
        tmp_info.rate = 1f - vo.TimeRemain / (float)vo.Duration;
        tmp_info.free = vo.FreeSpeedup;
        tmp_info.jobType = vo.Type;

        return tmp_info;
    }

    private void UpdateSelf()
    {
        JobVO vo = App.ProxyMgr.JobProxy.GetJobByJobID(jobId);

        if (vo == null)
        {
            CloseView();
            return;
        }

        // Listed job types refresh while they are unfinished. A finished job, or any unlisted
        // type, closes the dialog.
        switch (vo.Type)
        {
            case JobVO.JobType.Building:
            case JobVO.JobType.Retreat:
            case JobVO.JobType.Training:
            case JobVO.JobType.March:
            case JobVO.JobType.Research:
            case JobVO.JobType.Transport:
            case JobVO.JobType.Reinforce:
            case JobVO.JobType.KingdomQuest:
            case JobVO.JobType.SatelliteCityBuilding:
            case JobVO.JobType.MassMarch:
            case JobVO.JobType.TroopMarch:
            case JobVO.JobType.Mining:
                if (!vo.HasFinish)
                {
                    View.Refresh(GetFinishInfo(vo));
                }
                else
                {
                    CloseView();
                }
                break;
            default:
                CloseView();
                break;
        }
    }

    private void CloseView()
    {
        // The flag is cleared before the view check, so clicks are blocked even when the view is
        // already gone.
        isJobValid = false;
        if (null != View)
        {
            View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        }
    }

    private void OnBtnInstantClicked(string jobId)
    {
        // The jobId parameter comes from the view and is used here in place of the field.
        if (!isJobValid)
        {
            return;
        }
        JobVO vo = App.ProxyMgr.JobProxy.GetJobByJobID(jobId);
        if (vo == null)
        {
            App.GUIMgr.OpenConfirmation(DI18n.T("popup.job-expired"));
            return;
        }

        // A free speedup is requested without a callback, so onInstantFinish is not run and the
        // dialog is not closed here. Closing is left to the job events handled by UpdateSelf.
        if (vo.FreeSpeedup)
        {
            App.ProxyMgr.JobProxy.RequestInstantJob(vo.JobID);
            return;
        }

        // The gold cost is cast to ulong so it can be compared against player.gold.
        ulong needRuby = (ulong)App.ProxyMgr.JobProxy.GetInstantFinishRuby(vo.JobID);

        if (App.ProxyMgr.PlayerProxy.player.gold < needRuby)
        {
            App.GUIMgr.OpenGoldNotEnough();
            return;
        }

        // The caller's callback runs first and the dialog closes after it, only once the server
        // confirms.
        SocketMgr.SuccessCallback successCallback = () =>
        {
            if (onInstantFinish != null)
            {
                onInstantFinish();
            }
            CloseView();
            return;
        };

        App.ProxyMgr.JobProxy.RequestInstantJob(vo.JobID, successCallback);
    }

    private void OnBtnBuyAndUseClicked(ItemVO itemVO)
    {
        proto_structs.SpeedUpItemArgs useItemParam = new proto_structs.SpeedUpItemArgs();

        // The View check skips the list refresh and toast if the dialog has already been destroyed
        // when the reply arrives.
        SocketMgr.SuccessCallback successCallback = () =>
        {
            if (View != null)
            {
                onUseSuccess(itemVO);
            }
        };
        SocketMgr.FailCallbak failCallbak = () =>
        {
        };

        // The item request carries the job id from the field, serialized with protobuf-net into a
        // byte array. Exactly one item is bought and used.
        useItemParam.jobId = jobId;
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
        {
            ProtoBuf.Serializer.Serialize(ms, useItemParam);
            App.ProxyMgr.PlayerItemProxy.BuyAndUseItem((string)itemVO.item.item_name, 1, ms.ToArray(), successCallback, failCallbak);
        }
    }
    private void OnBtnUseClicked(ItemVO itemVO)
    {
        proto_structs.SpeedUpItemArgs useItemParam = new proto_structs.SpeedUpItemArgs();

        SocketMgr.SuccessCallback successCallback = () =>
        {
            if (View != null)
            {
                onUseSuccess(itemVO);
            }
        };
        SocketMgr.FailCallbak failCallbak = () =>
        {
        };

        useItemParam.jobId = jobId;
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
        {
            ProtoBuf.Serializer.Serialize(ms, useItemParam);
            // Same as the buy path, except it uses an owned item instead of buying one.
            App.ProxyMgr.PlayerItemProxy.UseItem((string)itemVO.item.item_name, 1, ms.ToArray(), successCallback, failCallbak);
        }
    }

    /// <summary>
    /// Tile data arriving from the map supplies a destination name that may not have been known
    /// when the dialog opened.
    /// </summary>
    private void OnMapCoordDataRecv(object param)
    {
        TileData tileData = param as TileData;
        if (tileData == null)
        {
            return;
        }
        JobVO vo = App.ProxyMgr.JobProxy.GetJobByJobID(jobId);
        if (vo == null)
        {
            return;
        }
        Tupple<string, string, InstantFinishDialog.JobSprLoader, string> info = new Tupple<string, string, InstantFinishDialog.JobSprLoader, string>();
        // Only March, MassMarch and Retreat jobs fill the tuple. For any other type, RefreshDesc
        // receives a tuple with nothing set.
        if (vo.Type == JobVO.JobType.March || vo.Type == JobVO.JobType.MassMarch || vo.Type == JobVO.JobType.Retreat)
        {
            string marchId = vo.MarchId;
            MarchVO vMO = App.ProxyMgr.MarchProxy.GetMarchByMarchId(marchId);
            string target = MarchVO.GetDestinationName(tileData);
            info.Item1 = vMO.GetOrientationDesc();
            info.Item1 += " " + target;
            info.Item2 = string.Empty;
            info.Item3 = LoadTroopSprCo;
            info.Item4 = "cavalry_1";
        }
        View.RefreshDesc(info);
    }
}
