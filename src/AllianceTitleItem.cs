using System;
using UnityEngine;
using proto_structs;

/// <summary>
/// One title of AlliancechangeTitleDialog: icon, name and holders against the title's limit, with
/// a toggle that reports the title when it is ticked.
/// </summary>
public class AllianceTitleItem : MonoBehaviour
{
	public UIToggle togSelect;
	public UISprite sprIcon;
	public UILabel lblTitle;
	public UILabel lblCount;

	public Action<AllianceTitle> hdlOnSelect;

	private AllianceTitleItemInfo mInfo;

	private void Start()
	{
		EventDelegate.Add(togSelect.onChange, onValueChange);
	}

	public void SetData(AllianceTitleItemInfo info)
	{
		mInfo = info;
		sprIcon.spriteName = AllianceProxy.getTitleIcon(info.allianceTitle);
		lblTitle.text = AllianceProxy.getTitle(info.allianceTitle);
		lblCount.text = info.count.ToString() + "/" + App.ProxyMgr.AllianceProxy.getTitleLimitCount(info.allianceTitle).ToString();
	}

	public void SetSelect()
	{
		togSelect.value = true;
	}

	public void SetClickAble(bool clickAble)
	{
		togSelect.enabled = clickAble;
	}

	/// <summary>
	/// True when the title already has as many holders as the alliance level allows.
	/// </summary>
	public bool isFullCount()
	{
		return mInfo.count >= App.ProxyMgr.AllianceProxy.getTitleLimitCount(mInfo.allianceTitle);
	}

	public void onValueChange()
	{
		// Only the tick is reported; the untick of the previous title in the group is not.
		if (togSelect.value && mInfo != null && hdlOnSelect != null)
		{
			hdlOnSelect(mInfo.allianceTitle);
		}
	}
}
