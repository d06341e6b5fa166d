/*
 * Keeps an on or off state per push notification id. DoInit turns on every id in the notification
 * table, and a SYSTEMCONF_LIST response overwrites the ids it knows. SetNotificationState marks
 * the map dirty, so SendAllNotificationSetting uploads the whole map once.
 */
using proto_structs;
using GDSKit;
using System;
using System.Collections.Generic;

public class NotificationProxy : Proxy
{
    public RpSystemConfList systemConfigList;
    public Dictionary<int, bool> notificationState = new Dictionary<int, bool>();
    public bool ChangeSettingFlag = false;
    static notification.notificationFilter dlv;

    public NotificationProxy()
    {

    }
    public override void DoInit()
    {
        //初始化打开所有notification
        List<notification> list = notification.Find(
            delegate(notification obj)
            {
                return true;
            }
        );

        foreach (var item in list)
        {
            // Add throws on a repeated noti_id, and also on a second DoInit.
            notificationState.Add(item.noti_id,true);
        }

        //监听 系统设定表
        App.SocketMgr.AddListener(common.ResponseId.SYSTEMCONF_LIST, OnReciveSystemConfig);
    }

    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(common.ResponseId.SYSTEMCONF_LIST, OnReciveSystemConfig);
    }

    private void OnReciveSystemConfig(object vo)
    {
        systemConfigList = vo as RpSystemConfList;

        foreach (SystemConf item in systemConfigList.pnConfs)
        {
            int key = -1;
            // Keys that are not numbers, or not in the table, are skipped; a nonzero value counts
            // as on.
            if (int.TryParse(item.key, out key))
            {
                bool state = Convert.ToBoolean(item.value);
                if (notificationState.ContainsKey(key))
                {
                    notificationState[key] = state;
                }
            }
        }
    }

    public void SendAllNotificationSetting()
    {
        if (!ChangeSettingFlag)
        {
            return;
        }
        // Cleared before sending, so calls made without new changes send nothing.
        ChangeSettingFlag = false;

        RqSetSystemConf req = RequestVO.Create<RqSetSystemConf>();
        req.typ = "pn";
        foreach (var item in this.notificationState)
        {
            SystemConf conf = new SystemConf();
            conf.key = item.Key.ToString();
            // On is sent as 1, off as 0.
            conf.value = Convert.ToUInt32(item.Value);

            req.confs.Add(conf);
        }
        App.SocketMgr.SendProto(common.RequestId.H_POST_SET_SYSTEMCONF, req.rqData.seqNum, req, false);
    }

    public void SetNotificationState(int id, bool state)
    {
        if (notificationState.ContainsKey(id))
        {
            // Unknown ids and unchanged states leave the flag alone.
            if (!notificationState[id].Equals(state))
            {
                notificationState[id] = state;
                ChangeSettingFlag = true;
            }
        }
    }

    public bool GetNotificationState(int id)
    {
        if (notificationState.ContainsKey(id))
        {
            return notificationState[id];
        }
        // Unknown ids read as off.
        return false;
    }
}
