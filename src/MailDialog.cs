/*
 * Shows one mail in a dialog. SetData stores the MailVo, and Refresh picks a wide text layout for
 * mails without attachments or a narrower layout with an attachment grid, then fills in sender,
 * subject, time and body. Attachment icons use a DropItem prefab loaded asynchronously in Init.
 * Until the prefab arrives UpdateAttachment does nothing, and the load callback then draws
 * whatever SetGift last stored. DropItem instances are cached and reused across mails, and the
 * prefab is unloaded when the dialog is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using proto_structs;
using GDSKit;

public class MailDialog : GUIDialog
{
    #region UIComponents
    public UISprite sprPlayer;
    public UILabel lblPlayerName;
    public UILabel subject;
    public UILabel lblMailContent;
    public UILabel lblTime;

    public UIScrollView scrollAttachment;
    public UIGrid gridAttachment;

    public UIButton btnDelete;
    public UIButton btnReply;
    public UIButton btnCollectAll;
    public UIButton btnLast;
    public UIButton btnNext;

    public GameObject attachmentRegion;

    public GUIAnchor mailContentAnchor;

    public UILabel allianceName;
    public UISprite campFlag;
    public GameObject allianceBannerAnchor;

    public UILabel senderLv;

    #endregion

    #region private members
    private Queue<GameObject> mPool = new Queue<GameObject>();
    private GameObject _attachmentItemTemplate;
    /// <summary>
    /// The current mail's attachments in display order, as sorted by SetGift.
    /// </summary>
    private List<MailAttachment> mMailAttachments = new List<MailAttachment>();
    /// <summary>
    /// Grows to the largest attachment count shown so far and never shrinks; extra entries are only
    /// hidden.
    /// </summary>
    private List<DropItem> dropItemCache = new List<DropItem>();
    private MailVo mVO;
    private int attachmentItemHeight = 175;
    #endregion
    #region UI text

    public UILabel lblTitle;
    public UILabel lblSubject;
    public UILabel lblBody;
    public UILabel lblBtnReply;
    public UILabel lblBtnDelete;
    public UILabel lblBtnCollect;
    public UILabel lblAttachment;

    #endregion

    public GameObject allianceBannerTemplate;

    public UIEventListener.VoidDelegate showGiftInfoHandler;

    public void Start()
    {
        lblTitle.text = DI18n.T("dialog.mail.title");
        lblSubject.text = DI18n.T("dialog.mail.subject");
        lblBody.text = DI18n.T("dialog.mail.content");
        lblBtnReply.text = DI18n.T("button.reply");
        lblBtnDelete.text = DI18n.T("button.delete");
        lblAttachment.text = DI18n.T("dialog.mail.attachment");
    }

    /// <summary>
    /// Starts the prefab load only once. Attachments set before it finishes are drawn by the
    /// callback, and a failed load is only logged.
    /// </summary>
    public void Init()
    {
        if (_attachmentItemTemplate == null)
        {
            App.ResMgr.LoadAsync<GameObject>(this, "DropItem", (GameObject obj) =>
            {
                this._attachmentItemTemplate = obj;
                this.UpdateAttachment();
            }, (string err) =>
            {
                Debug.LogError("###Load DropItem failed: " + err);
            });
        }
    }

    /// <summary>
    /// Hides every cached item, then shows one per attachment, reusing cached items first and
    /// creating new ones under the grid. For example, with 5 cached items and 3 attachments, the
    /// first 3 are refreshed and the last 2 stay hidden.
    /// </summary>
    private void UpdateAttachment()
    {
        if (_attachmentItemTemplate == null)
        {
            return;
        }
        int itemCount = mMailAttachments.Count;

        foreach (DropItem dropItem in dropItemCache)
        {
            dropItem.gameObject.SetActive(false);
        }
        for (int i = 0; i < itemCount; i++)
        {
            DropItem item = null;
            if (i >= dropItemCache.Count)
            {
                GameObject go = Instantiate(_attachmentItemTemplate) as GameObject;
                item = go.GetComponent<DropItem>();
                dropItemCache.Add(item);
                Utils.AddChildAndReset(gridAttachment.gameObject, go, true);
            }
            else 
            {
                item = dropItemCache[i];
            }
            item.gameObject.SetActive(true);
            proto_structs.Reward reward = MailProxy.GetRewardInfoByMailAttachment(mMailAttachments[i]);
            item.SetData(DropItemVO.CreatDropItemVO(reward, DropItemVO.DropStyle.CountBelowIcon));
        }
        //重新定位
        gridAttachment.Reposition();
        scrollAttachment.ResetPosition();
    }

    public string GetSubjectNoSuffix()
    {
        return mVO.subjectTrans.TextNoTransSuffix;
    }

    /// <summary>
    /// Unloads the prefab only if the load succeeded.
    /// </summary>
    void OnDestroy()
    {
        if (_attachmentItemTemplate != null)
        {
            App.ResMgr.Unload("DropItem", typeof(GameObject));
        }
    }

    #region Public Methods
    /// <summary>
    /// Must be called before Refresh or GetSubjectNoSuffix, which both read mVO.
    /// </summary>
    public void SetData(MailVo vo)
    {
        mVO = vo;
        Refresh();
    }

    public void Refresh()
    {
        if (mVO.HasAttachment())
        {
            ShowLargeMail();
        }
        else
        {
            ShowSmallMail();
        }
        ShowMailTxt();

    }

    private void ShowSmallMail()
    {
        attachmentRegion.SetActive(false);
        // The text area takes the full width when no attachment column is shown.
        mailContentAnchor.Size = new Vector2(1650, mailContentAnchor.height);
        lblMailContent.width = 1490;
    }

    private void ShowLargeMail()
    {
        attachmentRegion.SetActive(true);
        mailContentAnchor.Size = new Vector2(1215, mailContentAnchor.height);
        lblMailContent.width = 1055;
        // Once claimed, the collect button is disabled and labelled as claimed.
        btnCollectAll.GetComponent<UIButton>().isEnabled = !mVO.HasClaimed();
        lblBtnCollect.text = mVO.HasClaimed() ? DI18n.T("button.claimed") : DI18n.T("button.claim");
        // Attachment icons render now only if the prefab has already loaded.
        SetGift(mVO.MailContent.attachments);
    }

    private void ShowMailTxt()
    {
        // System mails show fixed sprites, hide the alliance and level, and cannot be replied to.
        if (mVO.IsSystemMessage())
        {
            sprPlayer.spriteName = "npc_fte01";
            allianceName.gameObject.SetActive(false);
            allianceBannerAnchor.SetActive(false);
            campFlag.spriteName = "console_mail";
            senderLv.gameObject.SetActive(false);
            btnReply.isEnabled = false;
        }
        else
        {
            btnReply.isEnabled = true;
            sprPlayer.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head,mVO.senderInfo.playerIcon);
            // The camp value is used directly as an index into CampIcon.
            campFlag.spriteName = RankListProxy.CampIcon[(int)mVO.senderInfo.camp];
            senderLv.gameObject.SetActive(true);
            senderLv.text = mVO.senderInfo.playerLevel.ToString();
            if (!string.IsNullOrEmpty(mVO.senderInfo.allianceId))
            {
                allianceName.gameObject.SetActive(true);
                allianceBannerAnchor.SetActive(true);
                allianceName.text = "[" + mVO.senderInfo.allianceTag + "]" + mVO.senderInfo.allianceName;
                AllianceBanner banner = allianceBannerAnchor.GetComponentInChildren<AllianceBanner>();
                // The banner prefab is added only the first time and reused for later mails.
                if (banner == null)
                {
                    GameObject bannerObj = Utils.AddPrefab(allianceBannerTemplate, allianceBannerAnchor, Vector3.zero);
                    banner = bannerObj.GetComponent<AllianceBanner>();
                }
                banner.SetFlagStr(mVO.senderInfo.allianceFlag);
            }
            else
            {
                allianceName.gameObject.SetActive(false);
                allianceBannerAnchor.SetActive(false);
            }
        }
        lblPlayerName.text = mVO.senderInfo.playerName;
        subject.text = mVO.subjectTrans.Text;
        lblTime.text = TimeFormatter.FormatForMailDisplay(App.ProxyMgr.ApplicationProxy.SecondsSince(mVO.createdAt));
        lblMailContent.text = mVO.contentTrans.Text;
        lblMailContent.GetComponent<GUIAnchor>().SetDirty();
    }

    /// <summary>
    /// Copies the list, so later changes to the caller's list do not affect the dialog. The
    /// comparator puts gold first. Any pair involving food, wood or silver compares equal, two
    /// normal items follow item_order ascending, and a normal item missing from the item table
    /// compares equal.
    /// </summary>
    public void SetGift(List<MailAttachment> list)
    {
        mMailAttachments.Clear();
        mMailAttachments.AddRange(list);
        mMailAttachments.Sort(delegate(MailAttachment x, MailAttachment y)
        {
            //把金币放前面
            if (x.type == ItemType.ITEM_GOLD && y.type == ItemType.ITEM_GOLD)
            {
                return 0;
            }
            if (x.type == ItemType.ITEM_GOLD)
            {
                return -1;
            }
            if (y.type == ItemType.ITEM_GOLD)
            {
                return 1;
            }
            if(
                x.type == ItemType.ITEM_FOOD ||
                x.type == ItemType.ITEM_WOOD ||
                x.type == ItemType.ITEM_SILVER
                ||
                y.type == ItemType.ITEM_FOOD ||
                y.type == ItemType.ITEM_WOOD ||
                y.type == ItemType.ITEM_SILVER
              )
            {
                return 0;
            }
            //普通道具中，根据order排序
            if ((x.type == ItemType.ITEM_NORMAL) && (y.type == ItemType.ITEM_NORMAL))
            {
                item xItem = item.GetInstance(x.name);
                item yItem = item.GetInstance(y.name);
                if (xItem == null || yItem == null)
                {
                    return 0;
                }
                return xItem.item_order.CompareTo(yItem.item_order);
            }
            return 0;
        });
        UpdateAttachment();
    }
    #endregion
}
