/*
 * Draws one chat row from a ChatMsgVO. System notices fill the systemContent panel; player
 * messages fill chatContent with avatar, camp flag, VIP level, optional alliance banner, and
 * either a text bubble or a voice-clip bubble. SetData picks the branch, sizes the bubble, then
 * mirrors the row: right-anchored for the local player's own messages, left-anchored for others.
 * AddListeners wires the avatar click, which reports the sender id that SetData stored.
 * OnMessageClicked either plays the row's voice clip or opens the share link under the last touch.
 * ChatMsgVO carries the precomputed wrapped line count and send flag that SetData reads.
 */
using System;
using UnityEngine;
using proto_structs;

public class ChatItem : MonoBehaviour
{

    /// <summary>
    /// Set only in the player-message branch of SetData, so a system row keeps whatever an earlier
    /// SetData call stored, or null.
    /// </summary>
    private string mPlayerId;
    public GameObject chatContent;
    public GameObject systemContent;

    public GameObject rootAnchor;
    public UILabel senderName;
    public UILabel msg_chat;
    public UISprite campFlag;
    public UISprite senderHead;
    public UILabel timestamp_chat;
    public GUIAnchor textBg_chat;
    /// <summary>
    /// Exactly one of the two arrows is active at a time: my arrow on own messages, the other on
    /// everyone else's.
    /// </summary>
    public GameObject textBgArrow_chat_my;
    public GameObject textBgArrow_chat_nomy;

    public UIButton btnResend;

	public GameObject allianceBannerAnchor;
	public UILabel lblVIPlevel;
	public UISprite sprVIP;
    public UISprite sprGloryIcon;

	/// <summary>
	/// Sender name position when there is no alliance banner; senderNameOffsetPos is used when the
	/// banner is shown.
	/// </summary>
	public GameObject senderNameBasePos;
	public GameObject senderNameOffsetPos;
    /// <summary>
    /// Filled from a "length|id" voice payload and cleared for text messages; voiceId is the key
    /// that OnMessageClicked plays and that the playing and unplayed checks look up.
    /// </summary>
    private string voiceLen = string.Empty;
    private string voiceId = string.Empty;
    //voice info
    public GameObject voiceInfo;
    public UILabel lbVoiceLen;
    public GUIAnchor voiceAnchor;
	public GameObject voiceDot;
	public GUIAnchor voiceDotAnchor;
    public UISpritePlayAnim animCompoment;

    //for system msg
    public UILabel msg_system;
    public UILabel timestamp_system;
    public GUIAnchor textBg_system;
    public UISprite system_head;
    public UILabel system_name;

    /// <summary>
    /// Own-message text and bubble colours; the general pair below is used for other players.
    /// </summary>
    public Color myTextColor;
    public Color myMsgColor;

    public Color generalTextColor;
    public Color generalMsgColor;

    /// <summary>
    /// Banner instance created from bannerTemplate on the first message that needs it, then reused
    /// by later SetData calls.
    /// </summary>
    private AllianceBanner banner;
	public AllianceBanner bannerTemplate;
    private ChatMsgVO mVO;
    public ChatMsgVO vo
    {
        get { return mVO; }
    }

    
    /// <summary>
    /// Receives mPlayerId when the sender avatar is clicked.
    /// </summary>
    private Action<string> mPlayerClickedHandler;
    public void AddListeners(Action<string> playerClickHandler)
    {
        mPlayerClickedHandler = playerClickHandler;
        // Plain assignment, so a second AddListeners call replaces the avatar click handler
        // instead of adding one.
        UIEventListener.Get(senderHead.gameObject).onClick = OnPlayerIconClicked;
    }

    public void SetData(ChatMsgVO chatMsgVO)
    {
        // Hidden by default; only the other-player branch below can turn it back on.
        sprGloryIcon.transform.gameObject.SetActive(false);

        mVO = chatMsgVO;
        bool isVoice = mVO.vo.proto.msgType == proto_structs.ChatMsgType.VOICE;

        ChatMessageTrans chatMessage = chatMsgVO.vo;
		GUIAnchor rootGUIAnchor = GetComponent<GUIAnchor>();

		// Reset on every call; only the other-player voice branch re-enables it.
		voiceDot.SetActive(false);

        if (ChatUtil.IsSystem(chatMessage.proto))
        {
            chatContent.SetActive(false);
            voiceInfo.SetActive(false);
            systemContent.SetActive(true);
            msg_system.text = chatMessage.Text;
            system_name.text = DI18n.T("dialog.notice.title");
            timestamp_system.text = TimeFormatter.FormatForMailDisplay(App.ProxyMgr.ApplicationProxy.SecondsSince(chatMessage.proto.sendAt));
            
            // Row height follows the wrapped notice label plus 20 of padding.
            rootGUIAnchor.Size = new Vector2(rootGUIAnchor.Width, msg_system.height + 20);
            // The icon comes from the local player's camp, not the sender's, with the camp enum's
            // integer value appended to the sprite name.
            system_head.spriteName = "npc_quest_" + (int)App.ProxyMgr.PlayerProxy.player.campType;
        }
        else
        {
            mPlayerId = chatMessage.proto.senderPlayerInfo.playerId;
            lblVIPlevel.text = App.ProxyMgr.VIPProxy.VIPLevel(chatMessage.proto.senderPlayerInfo.vipExperience).ToString();

            // The resend button shows only when the message failed to send.
            btnResend.transform.gameObject.SetActive(!chatMsgVO.isSuccess);

            chatContent.SetActive(true);
            systemContent.SetActive(false);
            if (!isVoice)
            {
                voiceInfo.SetActive(false);

                msg_chat.text = chatMessage.Text;
                voiceId = string.Empty;
                voiceLen = string.Empty;
            }
            else
            {
                msg_chat.text = string.Empty;
                voiceInfo.SetActive(true);

                // A payload such as "5|abc" gives length "5", id "abc" and the label (5"). Any
                // payload that does not split into exactly two parts leaves voiceLen, voiceId and
                // the label as the previous call set them.
                string[] onlyVoiceInfo = chatMessage.proto.messageInfo.chatMessage.Split('|');
                if (onlyVoiceInfo.Length == 2)
                {
                    voiceLen = onlyVoiceInfo[0];
                    voiceId = onlyVoiceInfo[1];
                    lbVoiceLen.text = "(" + voiceLen + "\")";
                }
                else
                {
                }

                
            }
            
            // The camp enum's integer value is used as an index into the CampIcon array.
            campFlag.spriteName = RankListProxy.CampIcon[(int)chatMessage.proto.senderPlayerInfo.camp];
            senderHead.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, chatMessage.proto.senderPlayerInfo.playerIcon);
            timestamp_chat.text = TimeFormatter.FormatForMailDisplay(App.ProxyMgr.ApplicationProxy.SecondsSince(chatMessage.proto.sendAt));

            if (!String.IsNullOrEmpty(chatMessage.proto.senderPlayerInfo.allianceId))
            {
                allianceBannerAnchor.SetActive(true);
                if (banner == null)
                {
                    Utils.AddPrefab(bannerTemplate.gameObject, allianceBannerAnchor, Vector3.zero);
                    banner = allianceBannerAnchor.GetComponentInChildren<AllianceBanner>();
                }
                if (banner != null)
                {
                    banner.SetFlagStr(chatMessage.proto.senderPlayerInfo.allianceFlag);
                }
            }
            else
            {
                allianceBannerAnchor.SetActive(false);
            }
            if (!isVoice)
            {
                // A single-line bubble is the printed text width plus 20, with a minimum of 175.
                // For example, text 100 wide gives 175 and text 300 wide gives 320. Multi-line
                // text always uses the full 870.
                if (chatMsgVO.lines == 1)
                {
                    textBg_chat.Width = Mathf.Max(msg_chat.printedSize.x + 20, 175);
                }
                else
                {
                    textBg_chat.Width = 870;
                }
            }
            else
            {
                // An unparsable length leaves lenSec at 0, which gives the 150 minimum.
                int lenSec = 0;
                int.TryParse(voiceLen, out lenSec);

                float maxWidth = 350;

                if (lenSec <= 3)
                {
                    textBg_chat.Width = 150;
                }
                else
                {
                    // Each second past 3 adds 400/14, about 28.6. So 8 s gives about 292.9, and 10
                    // s reaches exactly 350, the cap.
                    float width = 150f + (100f * 4 / 14f) * (lenSec - 3);
                    if (width > maxWidth)
                    {
                        width = maxWidth;
                    }
                    textBg_chat.Width = width;
                }
                
            }

            // Voice rows also pass through here, with an empty msg_chat text.
            rootGUIAnchor.Size = new Vector2(rootGUIAnchor.Width, msg_chat.height + 85);
            if (ChatUtil.IsMine(chatMessage.proto))
            {
                // Own messages show no name and no banner, whatever the alliance check above
                // decided.
                senderName.text = string.Empty;
                allianceBannerAnchor.SetActive(false);

                //segment 1: sender
                GUIAnchor senderNameGUIAnchor = senderName.GetComponent<GUIAnchor>();
                senderNameGUIAnchor.Position = Vector2.zero;

                //segment 2: msg
                GUIAnchor msg_chatGUIAnchor = msg_chat.GetComponent<GUIAnchor>();
                msg_chatGUIAnchor.anchorType = GUIAnchor.AnchorType.RightTop;
                // This reduces to "single-line text or any voice". Those bubbles hug the right
                // edge, while wrapped text stays left-aligned inside the full-width bubble.
                if ((chatMsgVO.lines == 1 && !isVoice) || isVoice)
                {
                    msg_chat.alignment = NGUIText.Alignment.Right;
                    textBg_chat.anchorType = GUIAnchor.AnchorType.RightTop;
                    textBg_chat.Position = new Vector2(10, textBg_chat.Position.y);
                }
                else
                {
                    msg_chat.alignment = NGUIText.Alignment.Left;
                }

                //voice specail logic
                if (isVoice)
                {
                    voiceAnchor.anchorType = GUIAnchor.AnchorType.RightTop;
                    voiceAnchor.position = new Vector2(-100, voiceAnchor.Position.y);
                    voiceDot.SetActive(false);

                    // Start or stop the speaker animation so a reused row reflects whether this
                    // clip is currently playing.
                    if (App.VoiceTalkPlayMgr.IsPlayVoiceData(voiceId))
                    {
                        animCompoment.Play();
                    }
                    else
                    {
                        animCompoment.Stop();
                    }
                }

                //segment 3:flag
                GUIAnchor campFlagGUIAnchor = campFlag.GetComponent<GUIAnchor>();
				// The camp flag's anchor records which side the row was last laid out for. If it
				// is already RightTop, the remaining mirroring steps are skipped, and so are the
				// voiceAnchor update and ForceUpdateLayouts at the end of the method. Any
				// per-message setting added after this check will not run for rows reused on the
				// same side.
				if (campFlagGUIAnchor.anchorType == GUIAnchor.AnchorType.RightTop)
				{
					return;
				}
                campFlagGUIAnchor.anchorType = GUIAnchor.AnchorType.RightTop;
                senderHead.GetComponent<GUIAnchor>().anchorType = GUIAnchor.AnchorType.RightTop;
                senderHead.GetComponent<GUIAnchor>().Position = new Vector2(-15, 0);

                //segment 4:chatbg
                GUIAnchor rootAnchor1GUIAnchor = rootAnchor.GetComponent<GUIAnchor>();
                rootAnchor1GUIAnchor.anchorType = GUIAnchor.AnchorType.RightTop;
                rootAnchor1GUIAnchor.Position = new Vector2(-168, rootAnchor1GUIAnchor.Position.y);

                senderName.alignment = NGUIText.Alignment.Right;

                GUIAnchor timestampGUIanchor = timestamp_chat.GetComponent<GUIAnchor>();
                timestampGUIanchor.anchorType = GUIAnchor.AnchorType.LeftBottom;
				timestampGUIanchor.Position = new Vector2(-5, 30);
                timestamp_chat.pivot = UIWidget.Pivot.TopRight;

                //segment 5:alliance
                GUIAnchor allianceBannerGUIAnchor = allianceBannerAnchor.GetComponent<GUIAnchor>();
                allianceBannerGUIAnchor.anchorType = GUIAnchor.AnchorType.RightTop;
                allianceBannerGUIAnchor.Position = new Vector2(-148, allianceBannerGUIAnchor.position.y);
               
                msg_chat.color = myTextColor;
                textBg_chat.GetComponent<UISprite>().color = myMsgColor;
                textBgArrow_chat_my.SetActive(true);
                textBgArrow_chat_nomy.SetActive(false);
            }
            else
            {
                // The glory rank icon shows only for a nonzero feats level; its sprite is looked
                // up by that level.
                sprGloryIcon.transform.gameObject.SetActive(chatMessage.proto.senderPlayerInfo.featsLevel != 0);
                sprGloryIcon.spriteName =(string) App.ProxyMgr.PlayerProxy.GetGloryDat("RankIconS", (int)chatMessage.proto.senderPlayerInfo.featsLevel);

                senderName.text = ChatUtil.GetColoredName(chatMessage);



                GUIAnchor vipGUIAnchor = sprVIP.GetComponent<GUIAnchor>();

                GUIAnchor senderNameGUIAnchor = senderName.GetComponent<GUIAnchor>();
                // allianceBannerAnchor was switched on or off above, so the name shifts aside only
                // when a banner is actually shown.
                if (allianceBannerAnchor.activeSelf)
                {
                    
                    senderNameGUIAnchor.Position = senderNameOffsetPos.transform.localPosition;
                }
                else
                {
                    senderNameGUIAnchor.Position = senderNameBasePos.transform.localPosition;
                }

                GUIAnchor rootAnchorGUIAnchor = rootAnchor.GetComponent<GUIAnchor>();
				// These anchors are refreshed before the early return below, so the per-message
				// name position takes effect even when the side-switch steps are skipped.
				senderNameGUIAnchor.UpdateToAnchor();
				rootAnchorGUIAnchor.UpdateToAnchor();
				vipGUIAnchor.UpdateToAnchor();

                //voice logic here
                if (isVoice)
                {
                    voiceAnchor.anchorType = GUIAnchor.AnchorType.LeftTop;
                    voiceAnchor.Position = new Vector2(50, voiceAnchor.Position.y);

                    // The red dot marks clips from other players that ChatProxy still lists as
                    // unplayed; SetDirty makes its anchor re-place it.
                    voiceDot.SetActive(App.ProxyMgr.ChatProxy.IsUnPlayVoice(voiceId));
					voiceDotAnchor.SetDirty();

                    if (App.VoiceTalkPlayMgr.IsPlayVoiceData(voiceId))
                    {
                        animCompoment.Play();
                    }
                    else
                    {
                        animCompoment.Stop();
                    }
                }

                //segment 3:flag
                GUIAnchor campFlagGUIAnchor = campFlag.GetComponent<GUIAnchor>();
                // Same side check as the own-message branch. Rows already laid out left-anchored
                // stop here, skipping the final layout steps.
                if (campFlagGUIAnchor.anchorType == GUIAnchor.AnchorType.LeftTop)
                {
                    return;
                }
                campFlagGUIAnchor.anchorType = GUIAnchor.AnchorType.LeftTop;
                senderHead.GetComponent<GUIAnchor>().anchorType = GUIAnchor.AnchorType.LeftTop;
                senderHead.GetComponent<GUIAnchor>().Position = new Vector2(15, 0);

                //segment 4:chatbg
                rootAnchorGUIAnchor.anchorType = GUIAnchor.AnchorType.LeftTop;
                rootAnchorGUIAnchor.Position = new Vector2(168, rootAnchorGUIAnchor.Position.y);

                senderName.alignment = NGUIText.Alignment.Left;

                //segment 5:msg
                GUIAnchor msg_chatGUIAnchor = msg_chat.GetComponent<GUIAnchor>();
                msg_chatGUIAnchor.anchorType = GUIAnchor.AnchorType.LeftTop;
                msg_chat.alignment = NGUIText.Alignment.Left;

                //timestamp
                GUIAnchor timestampGUIAnchor = timestamp_chat.GetComponent<GUIAnchor>();
                timestampGUIAnchor.anchorType = GUIAnchor.AnchorType.RightBottom;
                timestampGUIAnchor.Position = new Vector2(5, 30);
                timestamp_chat.pivot = UIWidget.Pivot.TopLeft;

                textBg_chat.anchorType = GUIAnchor.AnchorType.LeftTop;
                textBg_chat.Position = new Vector2(-10, textBg_chat.Position.y);

                //alliance
                GUIAnchor allianceBannerGUIAnchor = allianceBannerAnchor.GetComponent<GUIAnchor>();
                allianceBannerGUIAnchor.anchorType = GUIAnchor.AnchorType.LeftTop;
                allianceBannerGUIAnchor.Position = new Vector2(198, allianceBannerGUIAnchor.position.y);
                msg_chat.color = generalTextColor;
                textBg_chat.GetComponent<UISprite>().color = generalMsgColor;
                textBgArrow_chat_my.SetActive(false);
                textBgArrow_chat_nomy.SetActive(true);
            }
        }


        // Only reached when the row changed side or shows a system notice, because of the early
        // returns above.
        if (isVoice)
        {
            voiceAnchor.UpdateToAnchor();
        }

        rootGUIAnchor.ForceUpdateLayouts(false);
    }

    public void OnPlayerIconClicked(GameObject obj)
    {
        if (mPlayerClickedHandler != null)
        {
            mPlayerClickedHandler(mPlayerId);
        }
    }

    /// <summary>
    /// Called with no arguments, so it is hooked up outside the code shown here.
    /// </summary>
    public void OnMessageClicked()
    {
        bool isVoice = mVO != null && mVO.vo.proto.msgType == proto_structs.ChatMsgType.VOICE;
        // A successfully sent voice row plays its clip, hides the unplayed dot and ignores links.
        // Voice rows that failed to send fall through to the link lookup.
        if (isVoice && mVO.isSuccess)
        {
            //play voice
            voiceDot.SetActive(false);
            App.ProxyMgr.ChatProxy.SinglePlayTalk(voiceId);
            return;
        }
        
        string url = string.Empty;

        // The system check here uses the channel type, whereas SetData uses ChatUtil.IsSystem.
        if (mVO.vo.proto.chatChannelType == ChatChannelType.CH_SYSTEM)
        {
            url = msg_system.GetUrlAtPosition(UICamera.lastWorldPosition);
        }
        else
        {
            url = msg_chat.GetUrlAtPosition(UICamera.lastWorldPosition);
        }

        if (!string.IsNullOrEmpty(url))
        {
            // The link text is an index into this message's shareInfos, for example "0" selects
            // the first share. Convert.ToInt32 throws on text that is not a number.
            int index = Convert.ToInt32(url);
            ShareInfo shareInfo = mVO.vo.shareInfos[index];

            ChatShareUtils.ClickShare(shareInfo);
        }
    }
}

/// <summary>
/// Wraps a message together with the number of lines its text takes after wrapping, so ChatItem can
/// size the bubble without measuring it.
/// </summary>
public class ChatMsgVO
{
    public ChatMessageTrans vo;
    public int lines = 1;
    public bool isSuccess = true;

    public ChatMsgVO(ChatMessageTrans vo, bool isSuccess = true)
    {
        this.vo = vo;

        string wrapText = string.Empty;
        if (ChatUtil.IsSystem(vo.proto))
        {
            // Wraps using the shared label that ChatUtil holds for the matching row type, so the
            // count matches that label's width and font.
            ChatUtil.systemLable.Wrap(vo.Text, out wrapText);
        }
        else
        {
            ChatUtil.chatLable.Wrap(vo.Text, out wrapText);
        }
        // The count is the number of newline-separated pieces. For example, wrapped text "ab\ncd"
        // gives 2, and empty text still gives 1.
        lines = wrapText.Split('\n').Length;
        this.isSuccess = isSuccess;
        
    }
}
