/*
 * Lets a member pick a new alliance title from a grid of title items and confirm it. SetData
 * builds the item views only on the first call, keyed by title. On every call it refreshes the
 * items, marks the current title as selected and decides which items can be clicked from the
 * viewer's own title and whether each title is full. Item selections come back through
 * onSelectTitleChange, which updates the confirm button. The confirm click passes the selected
 * title to hdlConfirmBtnClicked.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using proto_structs;

public class AlliancechangeTitleDialog : GUIDialog
{
	public UIGrid titleGrid;

	public UIButton btnConfirm;
	public UILabel  lblConfirm;

	public AllianceTitleItem titleTemplate;

	public Action<AllianceTitle> hdlConfirmBtnClicked;

	private AllianceTitle mCurSelectTitle;//当前选中的职位
	private AllianceTitle mCurTitle;//原有职位，为了判断确定按钮要不要显示

	private AllianceTitle mMyTitle;//自己的职位，为了判断各个职位是否可以允许被点击

	private Dictionary<AllianceTitle, AllianceTitleItem> mAlliance = new Dictionary<AllianceTitle, AllianceTitleItem>();

	private void Start()
	{
		// Items cloned from the template after this point carry the same toggle group.
		titleTemplate.togSelect.group = UiToggleGroupDef.getUiToggleGroup(UiToggleGroupType.AllianceChangeTitle);
	}
	public void SetData(List<AllianceTitleItemInfo> titleInfoList, AllianceTitle curTitle, AllianceTitle selfTitle)
	{
		mCurTitle = curTitle;
		mCurSelectTitle = curTitle;

		mMyTitle = selfTitle;

		lblConfirm.text = DI18n.T("button.confirm");
		lblConfirm.GetComponent<GUIAnchor>().SetDirty();

		// Later calls reuse these items, so a title that is not already in mAlliance throws
		// KeyNotFoundException in the refresh loop below.
		if (mAlliance.Count == 0)
		{
			for (int i = 0; i < titleInfoList.Count; i++)
			{
				AllianceTitleItemInfo info = titleInfoList[i];

				AllianceTitleItem itemAlliance = GameObject.Instantiate<GameObject>(titleTemplate.gameObject).GetComponent<AllianceTitleItem>();
				Utils.SetActive(itemAlliance.gameObject, true);
				Utils.AddChildAndReset(titleGrid.gameObject, itemAlliance.gameObject, true, true);

				itemAlliance.hdlOnSelect = onSelectTitleChange;
				itemAlliance.name = info.allianceTitle.ToString();
				mAlliance[info.allianceTitle] = itemAlliance;
			}
			titleGrid.Reposition();
		}

		//装配item的ui表现
		for (int i = 0; i < titleInfoList.Count; i++)
		{
			AllianceTitleItemInfo info = titleInfoList[i];
			AllianceTitleItem item = mAlliance[info.allianceTitle];
			item.SetData(info);

			if(info.allianceTitle == mCurSelectTitle)
				item.SetSelect();
			
			//判断item是否可点击。只有3种情形：
			//自己是盟主，选中职位是盟主。（不管人数够不够）
			if(mMyTitle == AllianceTitle.ALLIANCE_TITLE_LEADER 
				&&
				info.allianceTitle == AllianceTitle.ALLIANCE_TITLE_LEADER)
			{
				item.SetClickAble(true);
			}//自己比被选择的职位高以及人数未满
			else if (AllianceProxy.isTitleHigher(mMyTitle, info.allianceTitle)
				&&
				!item.isFullCount())
			{
				item.SetClickAble(true);
			}
			else
			{
				item.SetClickAble(false);
			}
		}

		updateConfirmBtnState();
	}


	//确定显示与否
	private void updateConfirmBtnState()
	{
		//相等不显示
		if (mCurSelectTitle == mCurTitle)
		{
			Utils.SetActive(btnConfirm.gameObject, false);
		}
		else
		{
			// A leader choosing the leader title can always confirm; any other choice is
			// confirmable only while that title still has room.
			AllianceTitleItem item = mAlliance[mCurSelectTitle];

			//盟主设置盟主职位时不判断人数
			if(mMyTitle == AllianceTitle.ALLIANCE_TITLE_LEADER
				&&
				mCurSelectTitle == AllianceTitle.ALLIANCE_TITLE_LEADER)
			{
				Utils.SetActive(btnConfirm.gameObject, true);
			}
			else
			{
				Utils.SetActive(btnConfirm.gameObject, !item.isFullCount());
			}
		}
	}

	public void onConfirmBtnClicked()
	{
		if (hdlConfirmBtnClicked != null)
		{
			hdlConfirmBtnClicked(mCurSelectTitle);
		}
	}

	private void onSelectTitleChange(AllianceTitle title)
	{
		// Selecting the title that is already selected changes nothing.
		if (mCurSelectTitle == title)
			return;

		mCurSelectTitle = title;
		updateConfirmBtnState();
	}
}
