/*
 * Fills one row of the mail list from a MailVo and switches the row between normal and edit mode.
 * SetData must run before Refresh, which reads the stored MailVo for sender name, subject, age and
 * icon. The edit calls and Reset turn the selection toggle's collider and the time label on or off
 * and move the row.
 */
using UnityEngine;

public class MailItem : MonoBehaviour 
{
	public UILabel 												lblTitle;
	public UILabel												lblSummary;
	public UILabel												lblTime;
	public UISprite												sprType;
	public Transform											movable;
	public UIToggle												tglSelect;
	public Color												SummaryReadColor;
	public Color												SummaryUnReadColor;

	private MailVo												mVO;
	
	public void SetData(MailVo vo)
	{
		mVO = vo;
		Refresh();
	}
	
	public void Refresh()
	{
		lblTitle.text = mVO.senderInfo.playerName;
		lblSummary.text = mVO.subjectTrans.Text;
		lblTime.text = TimeFormatter.FormatForMailDisplay(App.ProxyMgr.ApplicationProxy.SecondsSince(mVO.createdAt));
		sprType.spriteName = mVO.HasAttachment() ? "mail_gift" : "console_mail";
		
		// The summary text color shows whether the mail has been read.
		lblSummary.color = mVO.HasRead() ? SummaryReadColor : SummaryUnReadColor;
		
		// Icon color
		sprType.color = (mVO.HasAttachment() && mVO.HasClaimed() || !mVO.HasAttachment() && mVO.HasRead()) ? SummaryReadColor : Color.white;
	}
	
	public MailVo VO
	{
		get
		{
			return mVO;
		}
	}
	
	public void ChangeToEdit()
	{
		// Both edit calls shift the row 100 units on x; ChangeToEdit passes 0.2f to
		// localPositionTo, while ChangeToEditImmediately sets the position directly.
		movable.localPositionTo(0.2f, new Vector3(100, 0, 0), false);
		tglSelect.GetComponent<BoxCollider>().enabled = true;
		lblTime.gameObject.SetActive(false);
	}

	public void  ChangeToEditImmediately()
	{
		movable.localPosition = new Vector3(100, 0, 0);
		tglSelect.GetComponent<BoxCollider>().enabled = true;
		lblTime.gameObject.SetActive(false);
	}
	
	public void Reset()
	{
		movable.localPosition = Vector3.zero;
		tglSelect.GetComponent<BoxCollider>().enabled = false;
		tglSelect.value = false;
		lblTime.gameObject.SetActive(true);
	}
}
