/*
 * Fills one row of an alliance application list from an AllianceApplication. Agree and refuse
 * clicks pass the stored player id to whichever handler is assigned.
 */
using System;
using UnityEngine;
using proto_structs;

public class AllianceApplicationListItem : MonoBehaviour
{
	public UISprite sprPlayerIcon;
	public UILabel lblPlayerLevel;
	public UILabel lblPlayerName;
	public UIButton btnAgree;
	public UIButton btnRefuse;

	public Action<string> hdlBtnAgreeClicked;
	public Action<string> hdlBtnRefuseClicked;

	/// <summary>
	/// Holds the id of the row's current applicant, so a reused row reports the id from its latest
	/// SetData call.
	/// </summary>
	string mPlayerId = string.Empty;

	public void SetData(AllianceApplication data)
	{
		mPlayerId = data.playerId;
		sprPlayerIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, data.playerIcon);
		lblPlayerLevel.text = data.playerLevel.ToString();
		// Each label's GUIAnchor is marked dirty right after its text changes.
		lblPlayerLevel.GetComponent<GUIAnchor>().SetDirty();
		lblPlayerName.text = data.playerName;
		lblPlayerName.GetComponent<GUIAnchor>().SetDirty();
	}

	public void onBtnAgreeClicked()
	{
		// Handlers are optional, and with none assigned the click is ignored.
		if (hdlBtnAgreeClicked != null)
		{
			hdlBtnAgreeClicked(mPlayerId);
		}
	}

	public void onBtnRefuseClicked()
	{
		if (hdlBtnRefuseClicked != null)
		{
			hdlBtnRefuseClicked(mPlayerId);
		}
	}
}
