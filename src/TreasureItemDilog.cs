/*
 * Shows a treasure's item, the coordinates of the last known treasure and its possible drops, with
 * a button that jumps to it. InitData fills everything: it reads the treasure config by id and the
 * latest TreasureInfo from TreasureProxy. It enables the button only when that info exists and
 * keeps the info in mtreasure for the click handler. Each name in droplist_display becomes a
 * DropItemVO, and SetDrops instantiates one DropItemTemplete copy per drop under dropsRoot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TreasureItemDilog : GUIDialog
{
	public UILabel lbTreasureName;
	public UILabel lbCoord;
	public DropItem DropItemTemplete;
	public UILabel lbGetDrops;
	public UILabel lbBtnGo;
	public UIButton buttonGo;
	public UIGrid dropItemGrid;
	public GameObject dropsRoot;
	public GameObject treasureItemRoot;
	public float dropItemScale = 0.9f;
	
	/// <summary>
	/// Compared against the lower-cased drop name, so any casing of this word selects the glory
	/// drop type.
	/// </summary>
	private const string GloryName = "glory";

	private DropItem treasureItem;
	public Action< Coord > gotoTreasureHandler; 

	/// <summary>
	/// Each call adds new copies under dropsRoot without removing existing children, then asks the
	/// grid to lay them out again.
	/// </summary>
	void SetDrops(List<DropItemVO> drops){
		for (int i = 0; i < drops.Count; i++) {
			DropItem item = GameObject.Instantiate( DropItemTemplete );
			item.gameObject.SetActive( true );
			item.SetData( drops[i] );
			item.gameObject.name = "item" + i;
			Utils.AddChildAndReset( dropsRoot, item.gameObject, false, true );			
			item.transform.localScale = Vector3.one * dropItemScale;
		}
		dropItemGrid.repositionNow = true;
	}
	
	void SetTreasureItem( string itemName ){	
		DropItemVO item = 
			DropItemVO.CreatDropItemVO( 
			    proto_structs.ItemType.ITEM_NORMAL, 
			    itemName, 1, DropItemVO.DropStyle.CountBelowIcon, 
			    false, false );
		
		// The treasure icon is created on the first call and reused afterwards; later calls only
		// replace its data.
		if( treasureItem == null ){
			treasureItem = GameObject.Instantiate( DropItemTemplete );
			treasureItem.gameObject.SetActive( true );
			Utils.AddChildAndReset( treasureItemRoot, treasureItem.gameObject, false, true );	
			treasureItem.transform.localScale = Vector3.one * dropItemScale;
		}
		
		treasureItem.SetData( item );

		lbTreasureName.text = DI18n.T( "item."+itemName+".name" );
	}
	
	public void InitData( int treasureId, string itemName ){
		GDSKit.treasure t = GDSKit.treasure.GetInstance( treasureId );
		proto_structs.TreasureInfo ti = App.ProxyMgr.TreasureProxy.GetLastTreasureInfo();
		
		lbGetDrops.text = DI18n.T( "dialog.treasure.chance_to_get" );
		lbBtnGo.text = DI18n.T( "button.treasure" );
		
		SetTreasureItem( itemName );
		UIEventListener.Get( buttonGo.gameObject ).onClick = OnClickGotoTreasure;
		
		if( ti != null ){
			SetCoord( new Coord( (int)ti.x, (int)ti.y ) );
			buttonGo.isEnabled = true;
			mtreasure = ti;
		}else{
			lbCoord.text = string.Empty;
			buttonGo.isEnabled = false;			
		}
		
		List<DropItemVO> drops = new List<DropItemVO>();
		for (int i = 0; i < t.droplist_display.Count; i++) {
			string dropItemName = t.droplist_display[i];
			proto_structs.Reward reward = new proto_structs.Reward();
			
			DropItemVO drop;
			// The checks run in order: glory first, then any name containing "fragment" becomes a
			// general-fragment reward, and everything else becomes a normal item.
			if( dropItemName.ToLower().Equals( GloryName ) ){
				drop = 
					DropItemVO.CreatDropItemVO( 
					    proto_structs.ItemType.ITEM_GLORY, 
					    string.Empty, 1, DropItemVO.DropStyle.CountBelowIcon, 
					    true, false );
			}else if( dropItemName.Contains( "fragment" ) ){
				reward.type = proto_structs.ItemType.ITEM_GENERAL_FRAGMENTS;
				reward.num = 1;
				reward.name = dropItemName;
				drop = 
					DropItemVO.CreatDropItemVO( 
					    reward, 
					    DropItemVO.DropStyle.CountBelowIcon, 
					    true, false );
			}else{
				reward.type = proto_structs.ItemType.ITEM_NORMAL;
				reward.num = 1;
				reward.name = dropItemName;
				drop = 
					DropItemVO.CreatDropItemVO( 
					    reward, 
					    DropItemVO.DropStyle.CountBelowIcon, 
					    true, false );
			}
			
			// Count and name are hidden on every drop, whatever the factory call set.
			drop.isShowCount = false;
			drop.isShowName = false;
			
			drops.Add( drop );
		}
		SetDrops( drops );
	}
	
	public void SetCoord( Coord c ){
		lbCoord.text = "(" + c.x + "," + c.y + ")";
	}

	/// <summary>
	/// Refreshes only the coordinate label. mtreasure and the button state keep the values InitData
	/// set.
	/// </summary>
	public void UpdateTreasureInfo(){
		proto_structs.TreasureInfo ti = App.ProxyMgr.TreasureProxy.GetLastTreasureInfo();
		if( ti != null ){
			SetCoord( new Coord( (int)ti.x, (int)ti.y ) );
		}else{
			lbCoord.text = string.Empty;
		}
	}
	
	proto_structs.TreasureInfo mtreasure;
	void OnClickGotoTreasure( GameObject go ){
		// Does nothing until InitData has found treasure info and a handler is assigned. The
		// coordinates come from the info stored at that point, not from later updates.
		if( mtreasure != null && gotoTreasureHandler != null ){
			gotoTreasureHandler( new Coord( (int)mtreasure.x, (int)mtreasure.y ) );
		}
	}

}
