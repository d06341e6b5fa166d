/*
 * Shows a scrolling list of realms and a player panel for the chosen realm. InitListView gives the
 * ListView callbacks that reuse pooled row objects, track visible RealmItems in _currentItems, and
 * bind each row to its realm. SetData stores the realms, finds the row whose first player logged
 * in most recently, and reloads the list. ChooseRealmItem stores a realm, lets the visible rows
 * react, and refreshes the panel when one accepts. CreateNew and Login forward the stored realm to
 * their handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RealmListDialog : GUIDialog
{
	public ListView lvRealms;
	public GameObject realmItemTemplate;
	public GameObject goCreateNew;
	public GameObject goPlayer;
	public UILabel lblSelectPlayerTitle;
	public UILabel lblCreateNewTitle;
	public UILabel lblPlayerName;
	public UILabel lblTitle;
	public UISprite sprPlayer;
	public UILabel lblPlayerLevel;
	public UISprite sprCamp;
	/// <summary>
	/// Hidden rows handed back by the list. These are reused before new ones are instantiated from
	/// realmItemTemplate.
	/// </summary>
	private Queue<GameObject> _pool = new Queue<GameObject>();
	/// <summary>
	/// RealmItems currently handed out to the list. ChooseRealmItem walks only these.
	/// </summary>
	private List<RealmItem> _currentItems = new List<RealmItem>();
	private List<proto_structs.Realm> _realms;
	/// <summary>
	/// Index of the realm whose first listed player has the latest lastLoginAt. The row at this
	/// index is marked.
	/// </summary>
	private int _lastLoginIndex;
	private proto_structs.Realm _currentChosenRealm;
	public Action<proto_structs.Realm> createNewHandler;
	public Action<proto_structs.Realm> loginHandler;

	private void Start()
	{
		this.InitString();
	}

	private void InitString()
	{
		this.lblTitle.text = DI18n.T("dialog.severselect.title");
		this.lblSelectPlayerTitle.text = DI18n.T("dialog.severselect.oldplayertip");
		this.lblCreateNewTitle.text = DI18n.T("dialog.severselect.newplayertip");
	}

	public void InitListView(Action<proto_structs.Realm> itemClickHandler)
	{
		this.lvRealms.getItemCountHandler = (() => this._realms.Count);
		// Every row has the same fixed height.
		this.lvRealms.getItemHeightHandler = ((int index) => 94f);
		this.lvRealms.getItemHandler = delegate(int index)
		{
			GameObject gameObject = null;
			if (this._pool.Count > 0)
			{
				gameObject = this._pool.Dequeue();
			}
			else
			{
				gameObject = UnityEngine.Object.Instantiate<GameObject>(this.realmItemTemplate);
			}
			RealmItem component = gameObject.GetComponent<RealmItem>();
			this._currentItems.Add(component);
			return gameObject;
		};
		this.lvRealms.updateItemDataHandler = delegate(GameObject item, int index)
		{
			RealmItem component = item.GetComponent<RealmItem>();
			// Set on every update, because pooled rows may still carry the handler and data of an
			// earlier realm.
			component.clickHandler = itemClickHandler;
			component.SetData(this._realms[index], index == this._lastLoginIndex, this._currentChosenRealm);
			item.SetActive(true);
		};
		this.lvRealms.returnItemHandler = delegate(GameObject item, int index)
		{
			item.SetActive(false);
			RealmItem component = item.GetComponent<RealmItem>();
			this._currentItems.Remove(component);
			this._pool.Enqueue(item);
		};
		this.lvRealms.afterAddItemHandler = delegate(GameObject item, int index)
		{
		};
	}

	public void SetData(List<proto_structs.Realm> realms)
	{
		this._currentItems.Clear();
		this._realms = realms;
		proto_structs.PlayerInRealm playerInRealm = null;
		for (int i = 0; i < this._realms.Count; i++)
		{
			proto_structs.Realm realm = this._realms[i];
			if (realm.playerList.Count != 0)
			{
				proto_structs.PlayerInRealm playerInRealm2 = realm.playerList[0];
				// Only each realm's first player is compared. For example, realms at index 0 and 2
				// with lastLoginAt 50 and 80 leave _lastLoginIndex at 2. If no realm has players,
				// the index keeps its previous value.
				if (playerInRealm == null || playerInRealm2.lastLoginAt > playerInRealm.lastLoginAt)
				{
					this._lastLoginIndex = i;
					playerInRealm = playerInRealm2;
				}
			}
		}
		this.lvRealms.ReloadData();
	}

	public void ChooseRealmItem(proto_structs.Realm realm)
	{
		this._currentChosenRealm = realm;
		foreach (RealmItem current in this._currentItems)
		{
			// The panel refreshes only when a visible row's Choose returns true. A realm with no
			// visible row leaves the panel unchanged.
			if (current.Choose(realm))
			{
				this.RefreshPlayerInfo(realm);
			}
		}
	}

	private void RefreshPlayerInfo(proto_structs.Realm realm)
	{
		// Exactly one of the two panels shows, chosen by hasPlayer.
		this.goPlayer.SetActive(realm.hasPlayer);
		this.goCreateNew.SetActive(!realm.hasPlayer);
		if (realm.playerList.Count > 0)
		{
			proto_structs.PlayerInRealm playerInRealm = realm.playerList[0];
			this.lblPlayerName.text = playerInRealm.playerName;
			string text = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, playerInRealm.playerIcon);
			// A sprite name that starts with Defalut gets pla_Icon in its place, and the rest of
			// the name is kept.
			if (text.StartsWith("Defalut"))
			{
				text = text.Replace("Defalut", "pla_Icon");
			}
			this.sprPlayer.spriteName = text;
			this.sprCamp.spriteName = PlayerInfoProxy.GetCampSmallIcon(playerInRealm.camp);
			this.lblPlayerLevel.text = playerInRealm.playerLevel.ToString();
		}
	}

	public void CreateNew()
	{
		if (this._currentChosenRealm != null)
		{
			this.createNewHandler(this._currentChosenRealm);
		}
	}

	public void Login()
	{
		// Login needs a chosen realm that has a player, while CreateNew only needs a chosen realm.
		if (this._currentChosenRealm != null && this._currentChosenRealm.hasPlayer)
		{
			this.loginHandler(this._currentChosenRealm);
		}
	}
}
