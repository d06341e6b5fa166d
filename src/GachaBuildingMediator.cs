/*
 * Toggles a lucky draw effect on the gacha building. On registration it finds the building's mesh
 * child and starts a timer that checks every 2 seconds whether a draw is available. The effect
 * object is loaded and instantiated the first time it is needed and then only shown or hidden.
 * OnRemove destroys the effect, unloads its resource and stops the timer.
 */
using UnityEngine;

public class GachaBuildingMediator : CityBuildingMediator
{
	private GameObject luckydraw_effect_obj_ = null;
	private GameObject root_obj_ = null;
	private static string kLuckyDrawEffectName = "EF_xinhaobo";

	private static string kEffectRootName = "mesh_building_gacha";
	/// <summary>
	/// Starts at -1 and holds the repeating timer's id once OnRegister has created it.
	/// </summary>
	private int timer_id_ = -1;
	
	public GachaBuildingMediator()
	{
	}
	
	public override void OnRegister()
	{
		base.OnRegister();

		this.root_obj_ = Utils.FindChild( this.gameObject, kEffectRootName );
		// The effect is parented under this child, so the building prefab must contain it.
		Utils.Assert( this.root_obj_ != null, string.Empty );
		this.timer_id_ = TimerManager.Instance().RepeatCallFunc( delegate ( float dt ) {
			this.CheckShouldShowEffect();
		}, 2f );
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);
	}

	public override void OnRemove()
	{
		base.OnRemove();
		
		if( this.luckydraw_effect_obj_ != null )
		{
			GameObject.Destroy( this.luckydraw_effect_obj_ );
			App.ResMgr.Unload( kLuckyDrawEffectName, typeof( GameObject ) );
			this.luckydraw_effect_obj_ = null;
		}

		if( this.timer_id_ > 0 )
		{
			TimerManager.Instance().DestroyTimer( this.timer_id_ );
		}
	}

	private void CheckShouldShowEffect()
	{
		// Shows the effect when a free draw is available, or when a draw is allowed and its
		// requirement check passes.
		bool should_show_effect = ( App.ProxyMgr.LuckyDrawProxy.IsCanFreeDraw() || ( App.ProxyMgr.LuckyDrawProxy.CanDraw() && App.ProxyMgr.LuckyDrawProxy.CheckDrawNeed() ) );

		// Loads and creates the effect only once; later checks reuse it.
		if( should_show_effect && this.luckydraw_effect_obj_ == null )
		{
			App.ResMgr.Load<GameObject>( kLuckyDrawEffectName,
			                           delegate( GameObject obj ) {
				this.luckydraw_effect_obj_ = GameObject.Instantiate( obj ) as GameObject;
			} );
			// Parents the instance under the gacha mesh root and names it after the resource.
			Utils.AddChildAndKeepLocal( this.root_obj_, this.luckydraw_effect_obj_ );
			this.luckydraw_effect_obj_.name = kLuckyDrawEffectName;
		}

		if( this.luckydraw_effect_obj_ != null )
		{
			this.luckydraw_effect_obj_.SetActive( should_show_effect );
		}

	}
}
