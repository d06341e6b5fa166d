/*
 * Scene for the main city: on entry it attaches city and battle mediators to the current views and
 * starts city audio, and on exit it removes both mediators and disposes the battle view.
 */
using UnityEngine;

/// <summary>
/// 主城場景
/// </summary>
public class SceneCity : Scene
{
	public SceneCity()
	{
	}

	/// <summary>
	/// 場景編號
	/// </summary>
	/// <value>The identifier.</value>
	public override SceneId Id
	{
		get
		{
			return SceneId.scn_city;
		}
	}

	public override void OnEntered(object param)
	{
		App.Game.AttachMediator<CityMediator>(CityView.Current.gameObject, null);
		
		// City background music plays only when AppEnv.IsFTE is false, while the login track is
		// stopped in either case.
		if (!AppEnv.IsFTE) {
			//play city bgm
			App.SoundMgr.PlayCityBgmAndRandomList();
		}
		
		App.SoundMgr.Stop("bgm_login");

		App.Game.AttachMediator<BattleV3.BattleMediatorNew>(BattleV3.BattleViewNew.Instance.gameObject, null);
		// Sets the battle view to watch the player's own city in realtime, keyed by the player's
		// id.
		BattleV3.BattleViewNew.Instance.Init(BattleV3.WatchType.SELF_CITY, BattleV3.RunType.REALTIME, null, string.Empty, App.ProxyMgr.PlayerProxy.player.id);
		CityView.Current.CheckIfCityInFire();
	}

	public override void OnWillExit()
	{
		App.Game.RemoveMediator(CityView.Current.gameObject);
		App.Game.RemoveMediator(BattleV3.BattleViewNew.Instance.gameObject);
		BattleV3.BattleViewNew.Instance.Dispose();
		CityView.Current.buildingManager.OnDestroy();//提前destroy物件 避免移動動畫時 再次觸發放大動畫效果
	}
}
