/*
 * Shows one chat line and handles taps on it: a tapped link opens its share entry, and any other
 * tap opens the full chat menu.
 */
using System;
using UnityEngine;

public class SimpleMsgItem : MonoBehaviour
{
    public UILabel msg;

	private SimpleMsgVO msgVO;

	public void SetData(SimpleMsgVO _msgVo)
	{
		this.msgVO = _msgVo;
		this.msg.text = this.msgVO.msg;
		GUIAnchor component = base.GetComponent<GUIAnchor>();
		// The height follows the label plus 5 pixels of padding, and the width is kept.
		component.Size = new Vector2(component.Width, this.msg.height + 5f);
	}

	public void OnMsgClicked()
	{
		string url = this.msg.GetUrlAtPosition(UICamera.lastWorldPosition);
		if (!string.IsNullOrEmpty(url))
		{
			// The link text is an index into shareInfos; non-numeric text makes Convert throw.
			int num = Convert.ToInt32(url);
			ShareInfo shareInfo = this.msgVO.shareInfos[num];
			ChatShareUtils.ClickShare(shareInfo);
		}
        else
        {
			if (!App.GUIMgr.MainChrome.eventMenu.Activated)
			{
                App.GUIMgr.OpenDialog(GUIDialogId.newChatFullMenu, null, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
                App.GUIMgr.MainChrome.OpenChatFullMenu();
			}
        }
    }
}
