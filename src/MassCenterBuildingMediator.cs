/*
 * Finds the building's "effect_root" child when registered. It routes MassMarchCountUpdate events,
 * plus one call when opened, to OnMassCountUpdate, which reads the march proxy.
 */
using UnityEngine;
using proto_structs;

public class MassCenterBuildingMediator : CityBuildingMediator
{
	GameObject mMassEffectObj;
	
	public MassCenterBuildingMediator()
	{
	}
	
	public override void OnRegister()
	{
		base.OnRegister();

		mMassEffectObj = Utils.FindChild( View.gameObject, "effect_root" );
		
		AddListener( EventId.MassMarchCountUpdate, OnMassCountUpdate );
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);

		OnMassCountUpdate( null );
	}

	private void OnMassCountUpdate( object obj )
	{
		MarchProxy mp = App.ProxyMgr.MarchProxy;
	}

}
