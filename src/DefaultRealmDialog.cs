/*
 * Shows one realm's name and a sprite tinted by its status, and forwards its two buttons to
 * showMoreHandler and startGameHandler, which the owner sets.
 */
using System;
using UnityEngine;

public class DefaultRealmDialog : GUIDialog
{
	public Color[] statColors;
	public UISprite sprStat;
	public UILabel lblRealmName;
	public UILabel lblBtnStartGame;
	private proto_structs.Realm _realm;
	public Action showMoreHandler;
	public Action startGameHandler;

	private void Start()
	{
		this.InitStrings();
	}

	private void InitStrings()
	{
		this.lblBtnStartGame.text = DI18n.T("button.startgame");
	}

	public void SetData(proto_structs.Realm realm)
	{
		this._realm = realm;
		this.lblRealmName.text = this._realm.name;
		// statColors is indexed by status minus one, so status 1 takes the first colour.
		this.sprStat.color = this.statColors[(int)this._realm.status - 1];
	}

	public void OnShowMore()
	{
		this.showMoreHandler();
	}

	public void OnStartGame()
	{
		this.startGameHandler();
	}
}
