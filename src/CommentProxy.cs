/*
 * Handles the rate-reward exchange with the server and the external pages opened from the feedback
 * flow. RequestRateReward sends an empty claim request. The RATE_REWARD reply stores its success
 * flag; on success it shows a gold toaster, and on failure it opens the store page.
 * CheckShouldPopGoToCommentDialog opens the follow-up dialog once after a successful claim.
 * GotoWeltevel builds a URL from the player's profile and opens it.
 */
using System;
using UnityEngine;

public class CommentProxy : Proxy {

    /// <summary>
    /// Set by each reward reply and cleared by CheckShouldPopGoToCommentDialog.
    /// </summary>
    bool isWaitingPopGotoDialog;

    public CommentProxy(){
	}
	
	/// <summary>
	/// The listener added here is removed in DoDestroy, so the handler does not outlive the proxy.
	/// </summary>
	public override void DoInit ()
	{
		App.SocketMgr.AddListener(common.ResponseId.RATE_REWARD, OnRateReward);
	}
	
	public override void DoDestroy ()
	{
		App.SocketMgr.RmListener(common.ResponseId.RATE_REWARD, OnRateReward);
	}

    void OnRateReward(object rp)
    {
        proto_structs.RpRateReward t = rp as proto_structs.RpRateReward;
        isWaitingPopGotoDialog = t.success;
        if (t.success)
        {
            MailRewardToaster.MailAttachmentToasterInfo info = new MailRewardToaster.MailAttachmentToasterInfo();
            info.title = DI18n.T("toaster.comment.positive");
            // The gold amount comes from the comment_reward parameter, the same value
            // GoToCommentDialog shows as text.
            info.goldReward = System.Convert.ToInt32(GDSKit.parameter.GetInstance("comment_reward").parameter_value);
            App.GUIMgr.ShowToaster(info);
        }
        else
        {
            App.ProxyMgr.CommentProxy.GotoGooglePlay();
        }
    }

    public void RequestRateReward()
    {
        proto_structs.RqData data = RequestVO.CreateEmpty();
        App.SocketMgr.SendProto(common.RequestId.H_CLAIM_RATE_REWARD, data.seqNum, data);
    }

    public void CheckShouldPopGoToCommentDialog()
    {
        if (isWaitingPopGotoDialog)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.GoToCommentDialog);
        }
        // Cleared on every call, so one successful claim opens the dialog at most once.
        isWaitingPopGotoDialog = false;
    }

    /// <summary>
    /// 评论苹果粗项
    /// </summary>
    public void GotoAppStore()
    {
        string AppID = "APP_STORE_ID";
        string url = string.Format("http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?pageNumber=0&sortOrdering=1&type=Purple+Software&mt=8&id={0}", AppID);
        Application.OpenURL(url);
    }

    public void GotoGooglePlay()
    {
        string id = "APP_PACKAGE_ID";
        string url = "market://details?id=" + id;
        Application.OpenURL(url);
    }

    public void GotoWeltevel()
	{
        proto_structs.RpPlayer rpPlayer = App.ProxyMgr.PlayerProxy.player;
        string user_id = App.ProxyMgr.PlayerProxy.player.userId;
        // Profile fields are converted to strings and passed to Utils.GenURL, which builds the
        // address that gets opened.
        string created_time = TranslatePlayerCreateAt(rpPlayer.createAt);
        string language = GetCompatibleLanguage(App.ProxyMgr.ApplicationProxy.ApplicationLocale);
        string server_id = rpPlayer.realmId.ToString();
        string character_name = rpPlayer.name;
        string total_charge = App.ProxyMgr.ApplicationProxy.user.totalCharge.ToString();
        string url = Utils.GenURL(user_id, created_time, total_charge, language, server_id, character_name);
        Application.OpenURL(url);
	}

    static string TranslatePlayerCreateAt(long createAt)
    {
        DateTime date = TimeFormatter.TimeToDateTime((ulong)createAt);
        // Month, day and year, zero-padded to 2, 2 and 4 digits, concatenated in MMDDYYYY order.
        return string.Format("{0:D2}", date.Month) + string.Format("{0:D2}", date.Day) + string.Format("{0:D4}", date.Year);
    }

    /// <summary>
    /// Maps the two Chinese locales, Japanese and Korean to language tags; any other locale falls
    /// back to "en".
    /// </summary>
    public static string GetCompatibleLanguage(proto_structs.Locale locale)
    {
        if (locale == proto_structs.Locale.ZS)
        {
            return "zh-cn";
        }
        else if (locale == proto_structs.Locale.ZT)
        {
            return "zh-tw";
        }
        else if (locale == proto_structs.Locale.JA)
        {
            return "ja-JP";
        }
        else if (locale == proto_structs.Locale.KO)
        {
            return "ko-KR";
        }
        else
        {
            return "en";
        }
    }
}
