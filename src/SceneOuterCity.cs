/*
 * Scene outside the city: entering attaches an OuterCityMediator to the current OuterCityView,
 * passing the scene parameter through, and exiting removes that mediator.
 */
using UnityEngine;

/// <summary>
/// 城外場景
/// </summary>
public class SceneOuterCity : Scene
{
    public SceneOuterCity()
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
			return SceneId.scn_outer_city;
		}
	}

	public override void OnEntered(object param)
	{
		App.Game.AttachMediator<OuterCityMediator>(OuterCityView.Current.gameObject, param);
	}

	public override void OnWillExit()
	{
		App.Game.RemoveMediator(OuterCityView.Current.gameObject);
	}
}
