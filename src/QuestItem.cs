/*
 * Shows one quest row: SetData stores the quest, fills the name and progress labels, picks colors
 * from the done or undone arrays and hides the highlight, which Change2Selected later turns on.
 */
using System;
using Object = UnityEngine.Object;

using UnityEngine;

public class QuestItem : MonoBehaviour 
{
	public UILabel qName;
	public UILabel progress;

	public GameObject completeFlag;
	public SymmetrySprite highlight;

	//动态修改背景色
	public UISprite bg;
	/// <summary>
	/// Index 0 colors the background and 1 the name; doneColor also needs index 2, for progress.
	/// </summary>
	public Color[] doneColor;
	public Color[] undoneColor;

	private Quest mVO = null;
	public Quest vo
	{
		get{ return mVO; }
	}

	public void SetData(Quest vo)
	{
		mVO = vo;

		qName.text = QuestHelper.GetQuestName( vo.questGDS );

		completeFlag.SetActive( mVO.isCompleted );
		highlight.gameObject.SetActive( false );

		bg.color = mVO.isCompleted ? doneColor[0]:undoneColor[0];
		qName.color = mVO.isCompleted ? doneColor[1]:undoneColor[1];

		if( mVO.isCompleted )
		{
			progress.text = mVO.progress;
			progress.color = doneColor[2];
		}
		else
		{
			// For example, "3/10" becomes "3" and "/10" in two colors; any other split leaves the
			// previous text.
			string[] sps = mVO.progress.Split( new char[]{ '/'} );
			if( sps.Length == 2 )
			{
				string left = "[c4b596]" + sps[0] + "[-]";
				string right = "[f0c067]"+ "/" + sps[1] + "[-]";
				progress.text = left + right;
			}
			progress.color = Color.white;
		}
	}

	public void Change2Selected()
	{
		highlight.gameObject.SetActive( true );
	}

}
