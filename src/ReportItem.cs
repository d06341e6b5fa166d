/*
 * Shows one mail entry as a list row. SetData stores the mail and calls Refresh, which fills in
 * the title, the time since creation, the summary icon and the read or unread colours.
 * ChangeToEdit and ChangeToEditImmediately slide the movable part 100 units right, enable the
 * select toggle's collider and hide the time label. Reset undoes all three and clears the toggle.
 */
using UnityEngine;

public class ReportItem : MonoBehaviour {
	public UILabel lblTitle;
	public UILabel lblTime;
	public UISprite sprWinLose;
	public Transform movable;
	public UIToggle tglSelect;

	public Color TitleReadColor;
	public Color TitleUnReadColor;
	public Color targetColor;
	
	private MailVo mVO;
	
	public void SetData(MailVo vo){
		mVO = vo;
		Refresh();
	}

	/// <summary>
	/// SetData must run first, since every value shown here is read from mVO.
	/// </summary>
	public void Refresh()
	{
		lblTitle.text = mVO.subjectTrans.Text;
		
		lblTime.text = TimeFormatter.FormatForMailDisplay(App.ProxyMgr.ApplicationProxy.SecondsSince(mVO.createdAt));

		// Any summary type not listed below leaves the sprite name empty.
		string spriteString = string.Empty;
		switch (mVO.GetSummaryType())
		{
		case MailVo.SummaryType.Resource:
			spriteString = "mail_collection";
			break;
		case MailVo.SummaryType.Scout:
			spriteString = "com_mail_scout";
			break;
		case MailVo.SummaryType.Transport:
			spriteString = "com_mail_transport";
			break;
		case MailVo.SummaryType.ReinforceWon:
		case MailVo.SummaryType.ReinforceLose:
			spriteString = "com_mail_aid";
			break;
		case MailVo.SummaryType.Battle_Won:
			spriteString = "mail_victory";
			break;
		case MailVo.SummaryType.Battle_Lose:
			spriteString = "mail_defeat";
			break;
		case MailVo.SummaryType.Treasure:
			spriteString = "mail_treasure";
			break;
		case MailVo.SummaryType.Territory_Won:
			spriteString = "mail_victory";
			break;
		case MailVo.SummaryType.Territoty_Lose:
			spriteString = "mail_defeat";
			break;
		case MailVo.SummaryType.Transport_Troop:
			spriteString = "mail_trooptransport";
			break;
		default:
			break;
		}
		sprWinLose.spriteName = spriteString;
		sprWinLose.MakePixelPerfect();

		// Read mail tints both the title and the icon with TitleReadColor, while unread mail keeps
		// the icon white.
		lblTitle.color = mVO.HasRead() ? TitleReadColor : TitleUnReadColor;
		sprWinLose.color = mVO.HasRead() ? TitleReadColor : Color.white;
	}

	public MailVo VO{
		get{ return mVO; }
	}

	public void ChangeToEdit(){
		// Moves there over 0.2 seconds, where ChangeToEditImmediately jumps there at once.
		movable.localPositionTo(0.2f, new Vector3( 100, 0, 0 ), false );
		tglSelect.GetComponent<BoxCollider>().enabled = true;
		lblTime.gameObject.SetActive(false);
	}

	public void ChangeToEditImmediately(){
		movable.localPosition = new Vector3( 100, 0, 0 );
		tglSelect.GetComponent<BoxCollider>().enabled = true;
		lblTime.gameObject.SetActive(false);
	}

	public void Reset(){
		movable.localPosition = Vector3.zero;
		tglSelect.GetComponent<BoxCollider>().enabled = false;
		// Clearing the toggle here means a row leaving edit mode keeps no earlier selection.
		tglSelect.value = false;
		lblTime.gameObject.SetActive(true);
	}
}
