/*
 * Mediates the mass-march list dialog, which shows either a list of mass marches or the details of
 * one march. OnOpen wires the view callbacks and picks the list or info layout from the parameter.
 * OnOpened selects the matching tab and asks the march proxy for that list. The reply comes back
 * as a MassMarchUpdate event, which refreshes whichever layout is showing. The function and member
 * buttons map the current march's mass status to a dismiss prompt, a camera jump to a march or
 * castle, or a quit prompt.
 */
using System.Collections.Generic;
using UnityEngine;
using EventKit;
using proto_structs;
using GDSKit;

public class MassListMediator : Mediator<MassListDialog>,IEventListener
{
	#region Event
	private MarchProxy marchProxy;
	private MarchTeamProxy marchTeamProxy;
	private JobProxy jobProxy;
	#endregion

	/// <summary>
	/// Set only when the dialog is opened on a single march; OnOpened uses it to work out which
	/// list tab to select.
	/// </summary>
	MarchInfo openMarchInfo;
	MassMarchType openMassType;

	public override void OnRegister ()
	{
		base.OnRegister ();
		marchProxy = App.ProxyMgr.MarchProxy;
		marchTeamProxy = App.ProxyMgr.MarchTeamProxy;
		jobProxy = App.ProxyMgr.JobProxy;

		// The only path by which list data reaches the view. OnSwitchList just sends a request,
		// and the response is handled here.
		AddListener(EventId.MassMarchUpdate, HandleMarchUpdate);
	}

	public override void OnOpen(object param)
	{
		base.OnOpen (param);
		View.CallbackSwitchList = OnSwitchList;
		View.CallbackMassFunction = OnFunction;
		View.CallbackMassInfoCheck = OnInfoCheck;
		View.CallbackMassInfoDetail = OnInfoDetail;
		View.Init ();

		// A MassMarchType parameter opens that list tab, and a MarchInfo opens its detail layout.
		// Anything else, including null, falls back to the attack list with no march kept.
		if (param is MassMarchType)
		{
			openMassType = (MassMarchType)(int)param;
			View.InitList ();
		}
		else if (param is MarchInfo)
		{
			openMarchInfo = param as MarchInfo;
			View.InitInfo ();
		}
		else
		{
			openMarchInfo = null;
			openMassType = MassMarchType.MASS_MARCH_TYPE_ATTACK;
			View.InitList ();
		}
	}

	public override void OnOpened ()
	{
		base.OnOpened ();

		//如果要直接显示info
		if (openMarchInfo != null)
		{
			// Derives the tab from the march itself, so the info layout opens with its own
			// category selected and the list request below fetches data that includes it.
			openMassType = MassUtils.GetMassType (openMarchInfo);
		}
		View.SelectMassType (openMassType);
		OnSwitchList (openMassType); //请求数据
	}

	public override void OnRemove ()
	{
		base.OnRemove ();
		View.CallbackMassFunction = null;
		View.CallbackMassInfoCheck = null;
		View.CallbackMassInfoDetail = null;
		View.Dispose ();
	}

	#region Handle Event
	public void HandleMarchUpdate(object param)
	{
		// Refreshes only the layout currently visible. The info layout is refreshed from
		// openMarchInfo, not from the view's current selection.
		if (View.ShowInfo)
		{
			View.SetInfoData (openMarchInfo);
		}
		else
		{
			View.SetListData ();
		}
	}

	private void OnSwitchList(MassMarchType massType)
	{
		marchProxy.RequestMassMarchList (massType);
	}
		
	private void OnFunction()
	{
		// No selected march means the button does nothing. Each status below reads
		// View.CurrentMarchInfo, so this guard covers them all.
		if (View.CurrentMarchInfo == null)
		{
			return;
		}
		MassStatus massStatus = MassUtils.GetMassStatus (View.CurrentMarchInfo);
		switch (massStatus)
		{
			//发起方显示取消
		case MassStatus.Attacker_Wait:
			DoDismiss ();
			break;

			//发起方行军中显示定位
		case MassStatus.Attacker_March:
			DoMoveToMarch ();
			break;

			//发起方会战中显示城市
		case MassStatus.Attacker_Battle:
			DoMoveToDefender ();
			break;

			//集结方显示定位
		case MassStatus.Member_March:
		// A member that is still marching or waiting gets no action from this button; those states
		// are handled per member in OnInfoCheck.
		case MassStatus.Member_Wait:
			break;

		case MassStatus.Member_MassMarch:
			DoMoveToMarch ();
			break;

			//集结方会战中显示城市
		case MassStatus.Member_Battle:
			DoMoveToDefender ();
			break;

			//防守方不与定位
		case MassStatus.Defender_Wait:
		case MassStatus.Defender_March:
		case MassStatus.Defender_Battle:
			break;

		case MassStatus.Helper_Wait:
		case MassStatus.Helper_March:
		case MassStatus.Helper_Battle:
			//援助方显示城市
			DoMoveToDefender();
			break;

			//围观方可加入显示城市
		case MassStatus.Audience_CanJoin:
			DoMoveToAttacker ();
			break;

			//围观方行军中显示定位
		case MassStatus.Audience_March:
			DoMoveToMarch ();
			break;

			//围观方会战中显示城市
		case MassStatus.Audience_Battle:
			DoMoveToDefender ();
			break;

			//撤回中显示定位
		case MassStatus.Recall:
			DoMoveToMarch ();
			break;

		default:
			break;
		}
	}

	private void DoDismiss()
	{
		// The confirm dialog takes a prompt text and the action to run on confirm. Only on confirm
		// is the dismiss request sent and the view reset to its list layout.
		Tupple<string, System.Action> message = new Tupple<string, System.Action> (DI18n.T("popup.mass.dismiss"),
			() =>
			{
				marchProxy.RequestDismissMassMarch (View.CurrentMarchInfo.id, null);
				View.InitList ();
			});
		App.GUIMgr.OpenDialog (GUIDialogId.DoubleConfirm, message);
	}

	private void DoMoveToMarch()
	{
		// All dialogs are closed first, and the camera work runs in the callback once they are
		// gone.
		App.GUIMgr.CloseAllDialogs (() =>
			{
				if (!App.SceneMgr.IsInMapScene)
				{
					// Outside the map scene, a march that is neither the player's own nor one they
					// belong to is looked up in the local march cache first. If it is not there,
					// the scene opens focused on the march's origin tile instead of the march.
					if(!MassUtils.IsMyMarch(View.CurrentMarchInfo) && !MassUtils.IsMarchMember(View.CurrentMarchInfo))
					{
						//获取己方行军。若获取不到，则已回城。用城市坐标打开界面
						MarchVO marchDetail = App.ProxyMgr.MarchProxy.GetMarchByMarchId(View.CurrentMarchInfo.id);
						if(marchDetail == null)
						{
							SceneMap.EnterArg enterArg = new SceneMap.EnterArg();
							enterArg.action = SceneMap.EnterArg.Action.FocusOnTile;
							proto_structs.Coord from = View.CurrentMarchInfo.from;
							enterArg.coord = new Coord((int)from.x, (int)from.y);
							GameUtils.SwitchToMapScene(enterArg);
							return;
						}
					}
	
					GameUtils.SwitchToMapScene (new SceneMap.EnterArg()
						{ action = SceneMap.EnterArg.Action.FocusOnMarch, marchId = View.CurrentMarchInfo.id});
				}
				else
				{
					// Inside the map scene the same fallback applies: if the march is unknown
					// locally, the camera moves to its origin coordinates instead of following it.
					MarchVO marchDetail = App.ProxyMgr.MarchProxy.GetMarchByMarchId(View.CurrentMarchInfo.id);
					if(marchDetail == null)
					{
						proto_structs.Coord from = View.CurrentMarchInfo.from;
						MapView.Current.MoveTo (new Coord((int)from.x, (int)from.y));
						return;
					}

					MapView.Current.SetFocusMarch (View.CurrentMarchInfo.id, true);
				}
			});
	}

	private void DoMoveToAttacker()
	{
		DoMoveToCastle (true);
	}

	private void DoMoveToDefender()
	{
		DoMoveToCastle (false);
	}

	private void DoMoveToCastle(bool isAttacker)
	{
		proto_structs.Coord from = View.CurrentMarchInfo.from;
		proto_structs.Coord to = View.CurrentMarchInfo.to;
		// For example, the attacker case jumps to from, the sponsor's city, and the defender case
		// jumps to to, the target.
		proto_structs.Coord dist = isAttacker ? from : to;

		// Runs after the camera has reached the tile. It opens the city view when the tile is not
		// loaded or holds a city, and the territory view when it holds alliance territory;
		// otherwise nothing opens. The march id is passed only in the attacker case.
		System.Action moveToCastleComplete = () =>
			{
				Coord coord = new Coord ((int)dist.x, (int)dist.y);
				TileData tile = App.ProxyMgr.MapProxy.GetTileData (coord);
				MapView.Current.SetFocusMarch (null, false);
				if (tile == null || tile.cityData != null)
				{
					App.GUIMgr.MainChrome.OpenCityInfoView (GUIViewId.MapCityInfoView, coord,
						tile == null ? null : tile.cityData, isAttacker ? View.CurrentMarchInfo.id : null);
				}
				else if(tile != null && tile.allianceTerritoryData != null)
				{
					App.GUIMgr.MainChrome.OpenCityInfoView (GUIViewId.MapTerritoryView, coord,
						tile.allianceTerritoryData, isAttacker ? View.CurrentMarchInfo.id : null);
				}
			};

		// Only the mass list is closed here, not every dialog.
		App.GUIMgr.CloseDialog (GUIDialogId.MassList, () =>
			{
				Coord coord = new Coord ((int)dist.x, (int)dist.y);
				// Three routes to the tile. Outside the map scene, the scene is entered and the
				// completion runs as its callback. At another LOD, the view switches to Lod0 and
				// then completes. Already at Lod0, the camera moves and the completion runs at
				// once.
				if (!App.SceneMgr.IsInMapScene)
				{
					GameUtils.SwitchToMapScene (new SceneMap.EnterArg()
						{ action = SceneMap.EnterArg.Action.FocusOnTile, coord = coord}, null, moveToCastleComplete);
				}
				else if (MapView.Current.State != MapView.LodState.Lod0)
				{
					MapView.Current.SwithToLod0ByCoord (coord, moveToCastleComplete);
				}
				else
				{
					MapView.Current.MoveTo (coord);
					moveToCastleComplete ();
				}
			}, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
	}

	private void OnInfoCheck(MassMarchMember memberInfo)
	{
		MassStatus massStatus = MassUtils.GetMassStatus (View.CurrentMarchInfo);
		// A member still marching has its own march focused, using the member's march id instead
		// of the mass march id. A waiting member gets a confirmed quit, which closes this dialog
		// and recalls their team. Other statuses do nothing.
		if(massStatus == MassStatus.Member_March)
		{
			//如果是友方集结，且在行军中，定位行军
			//定位到本方行军
			App.GUIMgr.CloseAllDialogs (() =>
				{
					if (!App.SceneMgr.IsInMapScene)
					{
						GameUtils.SwitchToMapScene (new SceneMap.EnterArg()
							{ action = SceneMap.EnterArg.Action.FocusOnMarch, marchId = memberInfo.marchId });
					}
					else
					{
						MapView.Current.SetFocusMarch (memberInfo.marchId, true);
					}
				});
		}
		else if(massStatus == MassStatus.Member_Wait)
		{
			//确认退出
			Tupple<string, System.Action> message = new Tupple<string, System.Action>();
			message.Item1 = DI18n.T("popup.mass.quit");
			message.Item2 = () => 
			{
				View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
				App.ProxyMgr.MarchTeamProxy.RecallMarchTeam(memberInfo.marchTeam.marchTeamId);
			};
			App.GUIMgr.OpenDialog (GUIDialogId.DoubleConfirm, message);
		}
	}

	private void OnInfoDetail(MassMarchMember memberInfo)
	{
		Tupple<List<General>, bool> t = new Tupple<List<General>, bool>();
		t.Item1 = memberInfo.marchTeam.generalList;

		// Details are shown for any march that is not an opponent's. For an opponent, the city
		// proxy decides from the target's sentry level whether full squad details may be shown.
		t.Item2 = !MassUtils.IsOpponentMarch (View.CurrentMarchInfo) ||
			App.ProxyMgr.CityProxy.CheckMassDisplayLevel (View.CurrentMarchInfo.massMarchInfo.targetSentryLvl, 
				CityProxy.MassDisplayOption.MASS_DETAIL_INFO);
		App.GUIMgr.OpenDialog (GUIDialogId.MassSquadInfo, t);
	}
	#endregion
}
