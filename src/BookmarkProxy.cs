/*
 * Keeps the client's cache of map bookmarks in step with the server and answers queries over it.
 * DoInit subscribes to the full-list reply and the single-bookmark reply. The list reply replaces
 * the whole cache and sets mInitData. Each single reply moves that bookmark to the front, or adds
 * it there. The request methods only send create, update or delete messages, so the cache changes
 * only when a reply arrives or when a caller applies a change through the Raw methods, and each
 * change posts an event on App.EventMgr. Static helpers build a label for a map coordinate and a
 * new bookmark for that coordinate.
 */
using System;
using System.Collections.Generic;
using proto_structs;
using common;
using UnityEngine;

public class BookmarkProxy : Proxy
{
	/// <summary>
	/// Set when a full list reply arrives. Until then AllMarks, GetBookMarkData and
	/// RawDeleteBookMark treat the cache as empty.
	/// </summary>
	private bool mInitData;

	/// <summary>
	/// Cached bookmarks, with the most recently added or re-categorised first. The list reply
	/// replaces it wholesale and DoDestroy sets it to null.
	/// </summary>
	private List<Bookmark> _bookmarks = new List<Bookmark>();
	public enum BookMarkEditMode
	{
		Create,
		Edit,
	}
	public BookmarkProxy(){}
	public override void DoInit()
	{
		RegisterNetworkHandlers ();
	}

	public override void DoDestroy()
	{
		// Listeners are removed before the list is dropped, so later replies are no longer routed
		// to this proxy.
		UnRegisterNetworkHandlers ();
		_bookmarks = null;
	}


	public void RegisterNetworkHandlers()
	{
		App.SocketMgr.AddListener(ResponseId.BOOKMARK_LIST, OnRpBookmarkList);
		App.SocketMgr.AddListener (ResponseId.BOOKMARK, OnRpBookmark);
	}
	
	public void UnRegisterNetworkHandlers()
	{
		App.SocketMgr.RmListener (ResponseId.BOOKMARK_LIST, OnRpBookmarkList);
		App.SocketMgr.RmListener (ResponseId.BOOKMARK, OnRpBookmark);
	}

	#region API
	/// <summary>
	/// Returns a new list of matches in cache order. It does not check mInitData, so before the
	/// first list reply it searches the initial empty list, or whatever single replies have put
	/// there.
	/// </summary>
	public List<Bookmark> FindAll(Predicate<Bookmark> predicate) {
		return _bookmarks.FindAll (predicate);
	}

	public List<Bookmark> Favorites() {
		return FindAll (obj => obj.category == proto_structs.BookmarkCategory.FAVOR);
	}

	public List<Bookmark> Friends() {
		return FindAll (obj => obj.category == proto_structs.BookmarkCategory.FRIEND);
	}

	public List<Bookmark> Enemies() {
		return FindAll (obj => obj.category == proto_structs.BookmarkCategory.ENEMY);
	}

	/// <summary>
	/// Returns a copy, so callers can add to or remove from the result without touching the cache.
	/// </summary>
	public List<Bookmark> AllMarks() {
		if (!mInitData) {
			return new List<Bookmark>();
		}
		List<Bookmark> ret = new List<Bookmark>();
		ret.AddRange (_bookmarks);
		return ret;
	}

	/// <summary>
	/// Rebuilt on every read, with one entry for every enum value, including categories that have
	/// no bookmarks (an empty list). Each lambda captures that iteration's cat and runs at once
	/// inside FindAll, so each entry holds only its own category.
	/// </summary>
	public Dictionary<proto_structs.BookmarkCategory, List<Bookmark>> Categories {
		get {
            Dictionary<proto_structs.BookmarkCategory, List<Bookmark>> dict = new Dictionary<proto_structs.BookmarkCategory, List<Bookmark>>();
			foreach(proto_structs.BookmarkCategory cat in Enum.GetValues(typeof(proto_structs.BookmarkCategory))) {
				dict.Add (cat, FindAll(obj => obj.category == cat));
			}

			return dict;
		}
	}

	/// <summary>
	/// Copies category, desc, title, type and position onto the cached entry with the same id, in
	/// place. An unknown id changes nothing and posts no event. If the category changed, the entry
	/// moves to the front: for example, an entry at index 3 going from FRIEND to ENEMY ends at
	/// index 0, and BookmarkUpdated carries true.
	/// </summary>
	public void RawUpdateBookMark(Bookmark mark)
	{
		int findidx = -1;
		if (_bookmarks == null) {
			return;
		}
		for(int i = 0; i < _bookmarks.Count; ++i) {
			if(mark.id .Equals(_bookmarks[i].id)) {
				findidx = i;
				break;
			}
		}

		if(findidx >= 0) {
			Bookmark existBm = _bookmarks[findidx];
			bool bChanged = mark.category != existBm.category;
			existBm.category = mark.category;
			existBm.desc = mark.desc;
			existBm.title = mark.title;
			existBm.type = mark.type;
			existBm.x = mark.x;
			existBm.y = mark.y;
			
			if(bChanged) {
				_bookmarks.RemoveAt(findidx);
				_bookmarks.Insert(0, existBm);
			}
			
			App.EventMgr.Post(EventId.BookmarkUpdated, bChanged);
			
		}
	}

	/// <summary>
	/// Removes the first entry with this id and posts BookmarkRemoved. If there is no match, or no
	/// list has arrived yet, no event is posted.
	/// </summary>
	public void RawDeleteBookMark(string id) {
		if(!mInitData) {
			return;
		}

		for(int i = 0; i < _bookmarks.Count; ++i) {
			Bookmark mark = _bookmarks[i];
			if(mark.id.Equals(id)) {
				_bookmarks.RemoveAt(i);
				App.EventMgr.Post(EventId.BookmarkRemoved, null);
				break;
			}
		}
	}



	#endregion


	#region REQUEST
	/// <summary>
	/// The reply is handled by OnRpBookmarkList rather than by callbacks.
	/// </summary>
	public void RequestGetBookmarkList()
	{
		RqData rq = RequestVO.CreateEmpty ();
		App.SocketMgr.SendProto(RequestId.H_GET_BOOKMARK_LIST, rq.seqNum, rq, true, null, null);
	}

	/// <summary>
	/// Sends an empty bookmarkId, and title and type are not sent. The cache is not changed here;
	/// the bookmark enters it when the server's reply reaches OnRpBookmark.
	/// </summary>
	public void CreateBookmark(Bookmark bookmark, SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null) {
		RqBookmark rq = RequestVO.Create<RqBookmark> ();
		rq.category = bookmark.category;
		rq.desc = bookmark.desc;
		rq.x = bookmark.x;
		rq.y = bookmark.y;
		rq.bookmarkId = string.Empty;
		App.SocketMgr.SendProto (RequestId.H_CREATE_BOOKMARK, rq.rqData.seqNum, rq, true, sc, fc);
	}

	/// <summary>
	/// Identifies the bookmark by id and sends desc empty. This method does not change the cache.
	/// </summary>
	public void RmBookmark(Bookmark mark, SocketMgr.SuccessCallback sc= null, SocketMgr.FailCallbak fc = null) {
		RqBookmark rq = RequestVO.Create<RqBookmark> ();
		rq.bookmarkId = mark.id;
		rq.category = mark.category;
		rq.x = mark.x;
		rq.y = mark.y;
		rq.desc = string.Empty;

		App.SocketMgr.SendProto (RequestId.H_DELETE_BOOKMARK, rq.rqData.seqNum, rq, true, sc, fc);
	}

	public void UpdateBookmark(Bookmark bookmark, SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null) {
		RqBookmark rq = RequestVO.Create<RqBookmark> ();
		rq.category = bookmark.category;
		rq.desc = bookmark.desc;
		rq.x = bookmark.x;
		rq.y = bookmark.y;
		rq.bookmarkId = bookmark.id;
		App.SocketMgr.SendProto (RequestId.H_UPDATE_BOOKMARK, rq.rqData.seqNum, rq, true, sc, fc);
	}
	#endregion

	#region RESPONSE
	/// <summary>
	/// Uses the reply's own list object as the cache, marks the data as loaded and posts
	/// BookmarksReceived. In test mode an empty list triggers one sample create, which starts the
	/// scripted chain in OnRpBookmark.
	/// </summary>
	private void OnRpBookmarkList(object vo)
	{
		RpBookmarkList rp = vo as RpBookmarkList;
		_bookmarks = rp.bookmarkList;
		mInitData = true;
		App.EventMgr.Post (EventId.BookmarksReceived, null);

		if (_testMode)
		{
			PrintBookmarkList ();

			if (_bookmarks.Count == 0)
			{
				Bookmark bm = new Bookmark ();
				bm.category = proto_structs.BookmarkCategory.ENEMY;
				bm.x = 123;
				bm.y = 456;
				bm.desc = "try to create one";
				CreateBookmark (bm);
			}
		}
	}

	/// <summary>
	/// Before the list has arrived, the cache becomes a one-item list holding only this bookmark,
	/// dropping anything earlier replies added, and mInitData stays false. Afterwards the server's
	/// copy replaces any cached entry with the same id at index 0, or is inserted at index 0 if it
	/// is new. BookmarkAdded is posted in both cases.
	/// </summary>
	private void OnRpBookmark(object vo)
	{
		RpBookmark rp = vo as RpBookmark;
		
		if (!mInitData) {
			_bookmarks = new List<Bookmark> ();
			_bookmarks.Add (rp.bookmark);
		} else {
			int findidx = -1;
			for(int i = 0; i < _bookmarks.Count; ++i) {
				Bookmark mark = _bookmarks[i];
				if(mark.id .Equals(rp.bookmark.id)) {
					findidx = i;
					break;
				}
			}

			if(findidx >= 0) {
				Bookmark existBm = _bookmarks[findidx];
				_bookmarks.RemoveAt(findidx);
				_bookmarks.Insert(0, rp.bookmark);
			}
			else {
				_bookmarks.Insert(0, rp.bookmark);
			}
			
		}

		App.EventMgr.Post (EventId.BookmarkAdded, null);

		// Test mode follows a script keyed on _requestState. After a create, it creates a second
		// bookmark or updates the front one. After an update, it removes the front one. After a
		// remove, it fetches the list again.
		if (_testMode)
		{
			if (_requestState == RequestState.Creating)
			{
				if (_bookmarks.Count == 1)
				{
				}
				else if (_bookmarks.Count == 2)
				{
				}
				
				PrintBookmarkList ();
				
				if (_bookmarks.Count == 2)
				{
					Bookmark bm = _bookmarks [0];
					bm.category = proto_structs.BookmarkCategory.FRIEND;
					bm.desc = "i'm updated";
					UpdateBookmark (bm);
				}
				else if (_bookmarks.Count == 1)
				{
					Bookmark bm = new Bookmark ();
					bm.category = proto_structs.BookmarkCategory.ENEMY;
					bm.x = 777;
					bm.y = 888;
					bm.desc = "try to create the second";
					CreateBookmark (bm);
				}
			}
			else if (_requestState == RequestState.Updating)
			{
				//Remove one
				
				PrintBookmarkList ();
				
				if (_bookmarks.Count > 0)
				{
					Bookmark bm = _bookmarks[0];
					RmBookmark(bm);
				}
			}
			else if (_requestState == RequestState.Removing) {
				PrintBookmarkList();
				RequestGetBookmarkList();
			}
		}
		
		if (_responseReceived)
		{
			_requestState = RequestState.None;
		}
		
	}

	#endregion

	#region TEST
	
	private enum RequestState
	{
		None,
		Creating,
		Updating,
		Removing,
	};
	
	private RequestState _requestState = RequestState.None;
	private bool _responseReceived = false;
	
	private bool _testMode = false;
	
	/// <summary>
	/// Starts the scripted sequence with a list fetch. The two reply handlers drive the requests
	/// that follow.
	/// </summary>
	public void Test()
	{
		_testMode = true;
		
		RequestGetBookmarkList();
	}

	private void PrintBookmark(Bookmark bm)
	{
	}
	
	private void PrintBookmarkList()
	{
		foreach (Bookmark bm in _bookmarks)
		{
			PrintBookmark(bm);
		}
	}

	/// <summary>
	/// Copies id, category, desc, title, type, position and tileInfo into a new Bookmark. Assigning
	/// these fields on the copy does not change the cached entry.
	/// </summary>
	public Bookmark CloneMark(Bookmark mark) {
		return new Bookmark () {
			id = mark.id, 
			category = mark.category, 
			desc = mark.desc, 
			title = mark.title, 
			type = mark.type, 
			x = mark.x, 
			y = mark.y, 
			tileInfo = mark.tileInfo
		};
	}

	/// <summary>
	/// Compares only id, category, position and desc; differences in title, type or tileInfo count
	/// as unchanged. Equals is called on mark1's id and desc, so those must not be null.
	/// </summary>
	public static bool IsChanged(Bookmark mark1, Bookmark mark2) {
		return !mark1.id.Equals (mark2.id)
			|| mark1.category != mark2.category
			|| mark1.x != mark2.x
			|| mark1.y != mark2.y
			|| !mark1.desc.Equals (mark2.desc);
	}

	/// <summary>Gets the bookmark data.</summary>
	/// <returns>The bookmark data.</returns>
	/// <param name="id">Identifier.</param>
	public Bookmark GetBookMarkData(string id)
	{
		// Stays null when no id matches or before the list has loaded.
		Bookmark selectBm = null;

		if (mInitData) {
			selectBm = _bookmarks.Find(obj => obj.id.Equals(id));
		}

		return selectBm;
	}


	public bool HasInitData()
	{		
		return mInitData;
	}

	/// <summary>
	/// Builds a display label for a map cell. If MapProxy has TileData for the cell, the first
	/// non-null of boss, territory, city, resource, super resource, treasure or world-boss data
	/// decides the text, with "[tag]" in front where that data has one. Only when there is no
	/// TileData is the MapTileVO checked, for camp, stronghold, super resource, PVE and super PVE
	/// tiles. Any other case gives an empty string.
	/// </summary>
	public static string GetCoordDes(Coord c) {
		string strDesc = string.Empty;
		TileData tdata = App.ProxyMgr.MapProxy.GetTileData (c);
		MapTileVO mdata = App.ProxyMgr.MapProxy.GetTile (c, null);
		
		if (tdata == null) 
		{// maybe are fortress / camp / .
			if (mdata != null)
			{
				if (mdata.type == MapTileType.Camp) 
				{
					// A neutral camp first gets the centre name, but the switch below overwrites
					// it when campType is one of the four directions.
					if(mdata.IsNeutral())
					{
						strDesc = DI18n.T("common.center_tile_name");	
					}	
					switch (mdata.campType) {
					case CampType.CAMP_TYPE_N:
						strDesc = DI18n.T ("common.north_tile_name");
						break;
					case CampType.CAMP_TYPE_W:
						strDesc = DI18n.T ("common.west_tile_name");
						break;
					case CampType.CAMP_TYPE_S:
						strDesc = DI18n.T ("common.south_tile_name");
						break;
					case CampType.CAMP_TYPE_E:
						strDesc = DI18n.T ("common.east_tile_name");
						break;
					}
				}
				else if (mdata.type == MapTileType.Stronghold) 
				{
					var gds = mdata.GetStrongholdGDS();
					if (gds != null)
					{
						string tileId = gds.tile_id;
						strDesc = DI18n.T("border_fortress." + tileId + ".name");
					}
				}
				else if (mdata.type == MapTileType.SuperResource)
				{
					GDSKit.super_resource_tile gds = null;
					if (GDSKit.super_resource_tile.HasInstance(mdata.pveLevel, mdata.camp1)) {
						gds = GDSKit.super_resource_tile.GetInstance(mdata.pveLevel, mdata.camp1);
					}
					if (gds != null)
					{
						strDesc = DI18n.T("super_resource_tile." + gds.super_resource_tile_name + ".name");
						// "Lv." is appended straight after the name with no space, so level 3 ends
						// in "Lv.3".
						strDesc += "Lv." + mdata.pveLevel;
					}
				}
                else if (mdata.type == MapTileType.PVE)
                {
                    string tilename = "pvetile" + mdata.pveLevel;
                    strDesc = DI18n.T("pvetile." + tilename + ".name") + "Lv." + mdata.pveLevel;
                }
                else if (mdata.type == MapTileType.SuperPVE)
                {
                    strDesc = DI18n.T("pvetile.super_pve.name") + "Lv." + mdata.pveLevel;
                }
			}
			
		}
		else 
		{
			if(tdata.allianceBossData != null) 
			{
				string allianceTag = "[" + tdata.allianceBossData.allianceTag + "]";
				string bossUniqueId = tdata.allianceBossData.bossId;
				strDesc = allianceTag + DI18n.T("Boss."+bossUniqueId + ".name");
			}
			else if(tdata.allianceTerritoryData != null) {
				string allianceTag = "[" + tdata.allianceTerritoryData.allianceTag + "]";
				strDesc = allianceTag + AllianceTerritoryProxy.GetAllianceBuildingName(tdata.allianceTerritoryData.terr.type);
			}
			else if(tdata.cityData != null) {
				// The "[tag]" prefix is added only for a non-empty tag: tag ABC, player P and
				// level 12 give "[ABC]PLv.12", while an untagged city gives "PLv.12".
				string allianceTag = string.Empty;
				if (!string.IsNullOrEmpty(tdata.cityData.allianceTag)){
					allianceTag = "[" + tdata.cityData.allianceTag + "]";
				}
				strDesc = allianceTag + tdata.cityData.playerName + "Lv." + tdata.cityData.playerLevel;
			}
			else if(tdata.resourceData != null) {
				strDesc = DI18n.T(MapProxy.GetMapResourceNameKey(tdata.resourceData.resourceType, tdata.resourceData.resourceLevel)) 
					+ "Lv." + tdata.resourceData.resourceLevel;
			}
			else if(tdata.superResourceData != null) {
				string allianceTag = string.Empty;
				if (!string.IsNullOrEmpty(tdata.superResourceData.allianceTag)){
					allianceTag = "[" + tdata.superResourceData.allianceTag + "]";
				}
				GDSKit.super_resource_tile gds = null;
				// Level and type are cast to int to find the config row. If no row exists, the
				// label stays empty.
				var lvl = (int)tdata.superResourceData.resourceLevel;
				var rid = (int)tdata.superResourceData.resourceType;
				if (GDSKit.super_resource_tile.HasInstance(lvl, rid)) {
					gds = GDSKit.super_resource_tile.GetInstance(lvl, rid);
				}
				if (gds != null)
				{
					strDesc = DI18n.T("super_resource_tile." + gds.super_resource_tile_name + ".name");
					strDesc = allianceTag + strDesc + "Lv." + lvl;
				}
			}
			else if(tdata.treasureData != null) {
				strDesc = DI18n.T("treasure." + tdata.treasureData.tid.ToString() + ".name");
			}
			else if (tdata.bossPveData != null)
			{
				var gds = GDSKit.world_boss_configuration.GetInstance(tdata.bossPveData.bossId);
				strDesc = DI18n.T("pvetile."+gds.world_boss_name + ".name");
			}
		}

		return strDesc; 
	}

	/// <summary>
	/// The new bookmark defaults to ENEMY, casts the coordinates to uint and takes its desc from
	/// GetCoordDes. The id is left unset.
	/// </summary>
	public static Bookmark GenerateBookMark(Coord c) {
		return  new Bookmark () {
			category = proto_structs.BookmarkCategory.ENEMY, 
			x = (uint)c.x, 
			y = (uint)c.y, 
			desc = GetCoordDes(c)
		};
	}
	#endregion
}
