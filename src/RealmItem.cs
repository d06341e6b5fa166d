using System;
using UnityEngine;

/// <summary>
/// One row of the realm list: the realm's name, marks for the realm last logged in, for a realm
/// that holds a player and for the chosen realm. A click on the row reports its realm.
/// </summary>
public class RealmItem : MonoBehaviour
{
	public UILabel lblRealmName;
	public GameObject goLastLogin;
	public GameObject goHasPlayer;
	public GameObject goChosen;
	public Action<proto_structs.Realm> clickHandler;
	private proto_structs.Realm _realm;

	public void SetData(proto_structs.Realm realm, bool isLastLogin, proto_structs.Realm chosenRealm)
	{
		this._realm = realm;
		this.lblRealmName.text = realm.name;
		this.goLastLogin.SetActive(isLastLogin);
		this.goHasPlayer.SetActive(realm.hasPlayer);
		this.Choose(chosenRealm);
	}

	/// <summary>
	/// Marks the row chosen when it shows the given realm, unmarks it otherwise; true if chosen.
	/// </summary>
	public bool Choose(proto_structs.Realm realm)
	{
		bool chosen = realm != null && this._realm != null && realm.id == this._realm.id;
		this.goChosen.SetActive(chosen);
		return chosen;
	}

	private void OnClick()
	{
		if (this.clickHandler != null && this._realm != null)
		{
			this.clickHandler(this._realm);
		}
	}
}
