/*
 * Shows the newest chat messages in a compact two-row strip on the main chrome. InitMenu sets up
 * slide open and close animations and instantiates a fixed pool of showCount rows, stacked
 * downward. InitChatMsg rebuilds msgs sorted by send time, AddMsg appends one message, and both
 * call RefreshMsg to repaint the pool. Init registers the template row's label with ChatUtil.
 */
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class ChatMenu : ChromeIconsMenu
{
    public GameObject simpleMsgItemTemplate;
    public GameObject objMsgAnchor;
    

    /// <summary>
    /// Size of the row pool built in InitMenu. RefreshMsg indexes tempList up to this count, so
    /// InitMenu must run first.
    /// </summary>
    private int showCount = 2;
    private int mItemHeight = 40;
    public List<SimpleMsgVO> msgs = new List<SimpleMsgVO>();
    private List<SimpleMsgItem> tempList = new List<SimpleMsgItem>();

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);
        GUIAnchor anchorReference = GetComponent<GUIAnchor>();
        openingAnim = new GUIAnchorSlideAnimation(anchorReference, new Vector2(anchorReference.position.x, anchorReference.height), new Vector2(anchorReference.position.x, -anchorReference.position.y), openDuration);
        closingAnim = new GUIAnchorSlideAnimation(anchorReference, new Vector2(anchorReference.position.x, -anchorReference.position.y), new Vector2(anchorReference.position.x, anchorReference.height), closeDuration);

        GUIAnchor simpleMsgItemAnchor = simpleMsgItemTemplate.GetComponent<GUIAnchor>();
        for (int i=0; i<showCount; ++i)
        {
            GameObject itemObj = GameObject.Instantiate(simpleMsgItemTemplate) as GameObject;
            itemObj.SetActive(true);
            tempList.Add(itemObj.GetComponent<SimpleMsgItem>());
            Utils.AddChild(objMsgAnchor, itemObj);
            // Row i sits 40·i below the template's anchored position. For example, a template at y
            // = 0 puts row 0 at 0 and row 1 at -40.
            itemObj.transform.localPosition = new Vector3(simpleMsgItemAnchor.Position.x, simpleMsgItemAnchor.Position.y) + new Vector3(0, -i * mItemHeight, 0);
            itemObj.transform.localScale = Vector3.one;
        }
    }

    public void Init()
    {
        UILabel lable = simpleMsgItemTemplate.GetComponent<SimpleMsgItem>().msg;
        ChatUtil.simpleMsgLable = lable;
        // Preprocesses the label now that ChatUtil holds it.
        ChatUtil.simpleMsgLable.ProcessText();
    }

    public void InitChatMsg(Dictionary<int, ChatMessageTrans> allMsg)
    {
        msgs.Clear();

        List<KeyValuePair<int, ChatMessageTrans>> orderList = new List<KeyValuePair<int, ChatMessageTrans>>(allMsg);
		// Stable sort by ascending sendAt, so messages with equal timestamps keep the dictionary's
		// enumeration order.
		Utils.StableSort(orderList, (a, b) => (int)(a.Value.proto.sendAt - b.Value.proto.sendAt));

        foreach (var pair in orderList)
        {
            msgs.Add(new SimpleMsgVO(ChatUtil.GetSimpleMsg(pair.Value),pair.Value.shareInfos));
        }
        
        RefreshMsg();
    }

    public void AddMsg(ChatMessageTrans msg)
    {
        msgs.Add(new SimpleMsgVO(ChatUtil.GetSimpleMsg(msg),msg.shareInfos));
        RefreshMsg();
    }

    public void RefreshMsg()
    {
        int cnt = 0;
        // Fills rows newest first: with five messages, row 0 gets msgs[4] and row 1 gets msgs[3].
        for (int i = 0; i < Mathf.Min(tempList.Count, msgs.Count); ++i)
        {
            tempList[i].SetData(msgs[msgs.Count - 1 - i]);
            ++cnt;
        }
        // Rows left over when there are fewer messages than rows get an empty message, so stale
        // text is cleared.
        for (; cnt < showCount; ++cnt)
        {
            SimpleMsgVO vo = new SimpleMsgVO(string.Empty, null);
            tempList[cnt].SetData(vo);
        }
    }

    public void OnStartRecordData()
    {
    }

    System.Collections.IEnumerator ReqMicrophonAuth()
    {

        // Waits for Unity's microphone permission prompt, then shows a localized error if
        // ChatProxy still reports no access.
        yield return Application.RequestUserAuthorization(UserAuthorization.Microphone);

        if (!App.ProxyMgr.ChatProxy.HasMicrophoneAuth)
        {
            App.GUIMgr.OpenConfirmation(DI18n.T("errors.voice.no_access"));
        }
       
    }

    public void OnDialogClosed()
    {
    }

    public void OnDialogOpened()
    {
    }
}
