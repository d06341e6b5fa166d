/*
 * A chrome panel that slides in from the left to show the current quest. InitMenu builds the slide
 * animations and sets the camp-specific NPC icon and the done colors. It also hides the panel
 * while the player's own city is in battle. SetQuestLookData fills the name, the progress and the
 * claim/guide buttons from a Quest. SetArrow toggles a shaking pointer arrow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QuestMenu : ChromeIconsMenu
{
    public UILabel qName;
	public UILabel progress;
	public UISprite sprNpcIcon;
	public UIButton btnClaim;
	public UIButton btnGuide;
	public int effectOffset = 20;
	
	public GameObject showQuestLookObj;
	public GameObject showQuestInfoBtn;
	public GameObject texArrow;
	public Color doneColor;
	public Vector3 arrowPos;

	public UISprite sprBackGround;
	public UISprite sprClaim;
	public Color sprDoneColor;
	public string strHexColorBg = "#0079297F";
	private Color bgDoneColor;
	private Color bgNormalColor;

	private bool isTexArrowShowing = false;//箭头是否正在显示

	public override void InitMenu(Chrome chrome)
	{
		base.InitMenu(chrome);
		GUIAnchor anchor = GetComponent<GUIAnchor>();
		float m_width=anchor.width;
		float posY=anchor.Position.y;
		// The hidden position is x = -(width + effectOffset). With the default 20, the panel sits
		// 20 units past its own width off the left edge.
		openingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this), new Vector2(-m_width - effectOffset, posY), new Vector2(0, posY), openDuration);
		closingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this), new Vector2(0, posY), new Vector2(-m_width - effectOffset, posY), closeDuration);


		sprNpcIcon.spriteName= "npc_quest_" + (int)App.ProxyMgr.PlayerProxy.player.campType;
		Utils.SetActive(texArrow, false);

		bgNormalColor = sprBackGround.color;
		// If the hex string does not parse, the done background falls back to green.
		bool success= ColorUtility.TryParseHtmlString(strHexColorBg, out bgDoneColor);
		if(!success)
		{
			Debug.LogError (" HexColor 输入格式有误 ！！！颜色修正为绿色 ！！！");
			bgDoneColor = Color.green;
		}
		sprClaim.color = sprDoneColor;

		gameObject.SetActive(!App.ProxyMgr.BattleProxy.IsSelfCityInBattle());

	}

	public override IEnumerator Close()
	{
		// Closing a panel that never opened ends at once instead of running the closing animation.
		if (!_opened) {yield break;}

		yield return base.Close();
	}

	public void SetQuestLookData(Quest q)
	{
		// With no quest, only the labels and buttons are cleared; the background keeps whatever
		// color it had.
		if (q == null)
		{
			qName.text = string.Empty;
			btnClaim.gameObject.SetActive(false);
			btnGuide.gameObject.SetActive(false);
			progress.text = string.Empty;
		}
		else
		{
			qName.text = QuestHelper.GetQuestName(q.questGDS);
			
			btnClaim.gameObject.SetActive(q.isCompleted);
			// The guide button shows only for unfinished quests flagged is_guide == 1.
			btnGuide.gameObject.SetActive(!q.isCompleted && q.questGDS.is_guide == 1);
			
			if(q.isCompleted){ sprBackGround.color = bgDoneColor; }
			else{ sprBackGround.color = bgNormalColor;}
			
			// "3/5" shows a two-tone numerator and denominator. "5/5" or more shows the plain text
			// in doneColor. Text that does not split into two parts leaves the label as it was,
			// and non-numeric parts make Convert.ToInt32 throw.
			string[] s = q.progress.Split('/');
			if (s.Length ==2)
			{
				progress.color = Color.white;
				int progressNum =  System.Convert.ToInt32(s[0]);
				int progressDen =  System.Convert.ToInt32(s[1]);
				
				if(progressNum< progressDen)
				{
					string strNum="[c4b596]" +s[0]+"[-]";
					string strDen=  "[f0c067]"+"/"+s[1]+ "[-]";
					progress.text = strNum + strDen;
				}
				else
				{
					progress.text = q.progress;
					progress.color = doneColor;
				}
				
			}
		}
	}

	public void SetArrow(bool isShow)
	{
		// Repeated calls with the same state return early, so shaking restarts only on a
		// hidden-to-shown change.
		if(isTexArrowShowing == isShow)
			return;

		isTexArrowShowing = isShow;

		if (isShow)
		{
			texArrow.transform.localPosition = arrowPos;
			texArrow.GetComponent<ShakingObj>().StartShaking();
		}

		Utils.SetActive(texArrow, isShow);
	}
}
