/*
 * Drives one team slot of the console navigation menu: it shows the slot's lock state, team status
 * icon, HP bar and job progress, and on tap either reports the lock, asks for a new team, or
 * raises or lowers a fan of up to three sub-menu buttons. Raising and lowering are wrapped in
 * UIAnimTask objects handed to App.UIAnimMgr, whose conflict handlers decide how tasks for this
 * slot and other slots interact. The flags _popuped, _popping and _hiding are shared by the show,
 * hide and interrupt coroutines so that they wait for or skip one another. CreateSubMenus must run
 * before the first raise, and SetData must supply the team before any tap. Holding the slot for
 * one second, or a 3D-touch press, opens the squad popup dialog, and releasing closes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using proto_structs;
using UnityEngine;



public class ConsoleNavigationTeamMenuItem : MonoBehaviour
{
	/// <summary>
	/// Each value is a bitwise OR of SubMenuItemType flags, and each set bit becomes one button;
	/// for example SquadSpeedupPosition is 1 | 256 | 16 = 273, which yields Squad, Position and
	/// Speedup.
	/// </summary>
	public enum MenuOption
	{
		Empty = 0, 
		Squad = 1, 
		Speedup = 1 << 8, 
		Position = 1 << 4, 
		SquadSpeedup = 1 | 1 << 8, 
		SquadPosition = 1 | 1 << 4, 
		SpeedupPosition = 1 << 8 | 1 << 4, 
		SquadSpeedupPosition = 1 | 1 << 8 | 1 << 4, 
		SquadPositionRecall = 1 | 1 << 4 | 1 << 12, 
		SquardPosRecallMarch = 1 | 1 << 4 | 1 << 16, 
	}

	/// <summary>
	/// The flags sit four bits apart, and their numeric order is the left-to-right order of the
	/// buttons in the fan.
	/// </summary>
	public enum SubMenuItemType
	{
		Squad = 1, 
		Position = 1 << 4, 
		Speedup = 1 << 8, 
		Recall = 1 << 12, 
		RecallMarch = 1 << 16, 
	}
	public Color lockGreyColor = Color.grey;
	public Color lockHighlightColor = Color.white;
	/// <summary>
	/// Tint of the HP bar while the slot is locked; new Color() is (0, 0, 0, 0) unless set in the
	/// inspector.
	/// </summary>
	public Color kHPBarColor = new Color ();

	public UISprite sprStatus;
	public UILabel lblStatusDesc;
	public UISprite sprGeneral;
	public UISprite sprHpBar;
	public ConsoleNavigationSubMenu subMenuTemplate;
	public GameObject subMenus;
	public GameObject marchteamContent;
	public GameObject lockedDesc;
	public GameObject createNewTeam;
	public GameObject statusGo;
	public UILabel jobTime;
	public UIProgressBar jobProgress;
	public GameObject jobArea;
	public GameObject clickEffect;

	public UISprite spLockICon;
	public GameObject lockEffect;

	/// <summary>
	/// Supplied by the owner; it returns a coroutine that closes the sub-menus of other slots, and
	/// this item passes its own teamPosition as except.
	/// </summary>
	public delegate IEnumerator CloseOtherSubMenusHandler(UIAnimTask animTask, int except);
	/// <summary>
	/// Pool of button instances filled by CreateSubMenus and reused by index on every raise.
	/// </summary>
	private List<ConsoleNavigationSubMenu> _submenuItems = new List<ConsoleNavigationSubMenu> ();
	/// <summary>
	/// Buttons activated by the most recent raise, which PopupSubMenusCo then animates in.
	/// </summary>
	private List<ConsoleNavigationSubMenu> _currentSubMenus = new List<ConsoleNavigationSubMenu> ();

	public ConsoleNavigationTeamMenuItem.CloseOtherSubMenusHandler closeOtherSubMenusHandler;
	public Action<uint> createNewTeamHandler;
	public Action<uint> raiseHandler;
	public Action<uint> lowerHandler;
	public Action<uint> lockedHandler;
	/// <summary>
	/// Called without a null check in OnMenuClick, so it must be assigned before the first tap.
	/// </summary>
	public Func<bool> selectableChecker;
	public Func<bool> isCanCancel;

	/// <summary>
	/// Slot index passed to every handler and to the squad popup dialog, and also used for the
	/// unlock threshold in SetLock.
	/// </summary>
	public uint teamPosition;
	/// <summary>
	/// True while a press is held and the one-second long-press timer is running in LateUpdate.
	/// </summary>
	private bool mPopupBeginCountDown;
	private float mPopupCountDown = 3f;

	public delegate void SubMenuClickHandler (MarchTeam marchTeam, SubMenuItemType itemType);
	public SubMenuClickHandler subMenuClickHandler;
	public Action<uint, bool> selectPositionHandler;

	/// <summary>
	/// Slots start locked until the Locked setter is used.
	/// </summary>
	private bool _locked = true;
	/// <summary>
	/// True only after the raise animation has finished, and cleared as soon as a hide begins.
	/// </summary>
	private bool _popuped;
	private bool _hiding;
	private bool _popping;
	private MarchTeam _currentMarchTeam;

	/// <summary>
	/// Chooses which buttons a team gets from its status, with march type and subtype refining two
	/// cases: a mining team on a TREASURE_MARCH gets Squad and Position while other mining teams
	/// also get Recall, and a waiting mass team gets Recall unless it is the MASTER_MASS_MARCH. Any
	/// status not listed throws.
	/// </summary>
	private MenuOption GetTeamSubMenuOption (MarchTeamStatus status, MarchType marchType, MarchSubType marchSubType, MarchVO vo = null)
	{
		switch (status) {
		case MarchTeamStatus.TEAM_IDLE:
			return MenuOption.Squad;
		case MarchTeamStatus.TEAM_MARCHING:
		case MarchTeamStatus.TEAM_JOIN_MASS:
			return MenuOption.SquadSpeedupPosition;
		case MarchTeamStatus.TEAM_RETREAT:
		case MarchTeamStatus.TEAM_RECALL_MASS:
			return MenuOption.SquadSpeedupPosition;
		case MarchTeamStatus.TEAM_WAITING:
			return MenuOption.SquardPosRecallMarch;
		case MarchTeamStatus.TEAM_BATTLE:
		case MarchTeamStatus.TEAM_DEFENDER_BATTLE:
			return MenuOption.SquadPosition;
		case MarchTeamStatus.TEAM_MINING:
			if (marchType == MarchType.TREASURE_MARCH) {
				return MenuOption.SquadPosition;
			}
			return MenuOption.SquadPositionRecall;
		case MarchTeamStatus.TEAM_WAIT_MASS:
			if (marchSubType == MarchSubType.MASTER_MASS_MARCH) {
				return MenuOption.SquadPosition;
			}
			return MenuOption.SquadPositionRecall;
		case MarchTeamStatus.TEAM_REINFORCE:
			return MenuOption.SquadPositionRecall;
		default:
			throw new NotImplementedException (status.ToString ());
		}
	}

	/// <summary>
	/// Three buttons are enough because no MenuOption sets more than three bits.
	/// </summary>
	public void CreateSubMenus ()
	{
		for (int i = 0; i < 3; i++) {
			ConsoleNavigationSubMenu menu = GameObject.Instantiate (subMenuTemplate);
			Utils.AddChildAndReset (subMenus, menu.gameObject, true, true);

			_submenuItems.Add (menu);
		}
			
	}

	private class SubMenuItemInfo
	{
		public SubMenuItemType itemType;
		public float zRot = 0f;
	}

	/// <summary>
	/// Collects every flag set in opt, sorts the flags ascending, and fans them out by z rotation.
	/// For example, SquadPositionRecall (1 | 16 | 4096) gives Squad at 45, Position at 0 and Recall
	/// at -45 degrees, and a pair gets 30 and -30.
	/// </summary>
	private List<SubMenuItemInfo> GetItemTypesFromOption (MenuOption opt)
	{
		var result = new List<SubMenuItemInfo> ();

		foreach (SubMenuItemType t in Enum.GetValues(typeof(SubMenuItemType))) {
			// All flag values are positive, so a non-zero AND means the bit is present.
			if (((int)opt & (int)t) > 0) {
				SubMenuItemInfo info = new SubMenuItemInfo();
				info.itemType = t;
				result.Add (info);
			}
		}
		result.Sort (delegate(SubMenuItemInfo info1, SubMenuItemInfo info2) {
			return ((int)info1.itemType).CompareTo((int)info2.itemType);
		});
		if (result.Count == 1) {
			result [0].zRot = 0f;
		} else if (result.Count == 2) {
			result [0].zRot = 30f;
			result [1].zRot = -30f;
		} else if (result.Count == 3) {
			result [0].zRot = 45f;
			result [1].zRot = 0f;
			result [2].zRot = -45f;
		}
		return result;
	}

	/// <summary>
	/// Refuses the tap with a toast when the owner's checker says this slot cannot be chosen.
	/// </summary>
	public void OnMenuClick ()
	{
		if (!selectableChecker ()) {
			App.GUIMgr.ShowTextToaster (DI18n.T ("errors.marchteam_can_not_be_choose"));
			return;
		}
		ToggleGeneral ();
	} 

	/// <summary>
	/// A locked slot only notifies lockedHandler. An unlocked slot with no team or no generals asks
	/// for a new team, and otherwise the sub-menus are lowered if raised or raised if not.
	/// </summary>
	private void ToggleGeneral ()
	{
		if (_locked) {
			if (lockedHandler != null) {
				lockedHandler (teamPosition);
			}
		} else {
			if (_currentMarchTeam == null) {
				createNewTeamHandler (teamPosition);
				return;
			}

			if (_currentMarchTeam.generalList.Count == 0) {
				createNewTeamHandler (teamPosition);
			} else {
				if (_popuped) {
					App.UIAnimMgr.StartAnim (GetLowerAnimTask ());
				} else {
					App.UIAnimMgr.StartAnim (GetRaiseUpAnimTask ());
				}
			}
		}
	}


	/// <summary>
	/// With 3D touch enabled the press does nothing here, because OnMenu3DTouchPress opens the
	/// preview instead. Otherwise it starts a one-second hold timer, replacing the field's initial
	/// value of 3.
	/// </summary>
	public void OnMenuPress ()
	{
		bool enable3Dtouch = App.GUIMgr.Is3DTouchEnabled ();
		if (enable3Dtouch) {
			return;
		}
		mPopupCountDown = 1f;
		mPopupBeginCountDown = true;

	}

	/// <summary>
	/// Counts the hold timer down each frame; once it passes zero the timer stops and the preview
	/// opens. Releasing earlier clears the flag, so nothing opens.
	/// </summary>
	void LateUpdate ()
	{
		if (mPopupBeginCountDown) {
			mPopupCountDown -= Time.deltaTime;
			if (mPopupCountDown < 0) {
				mPopupBeginCountDown = false;
				mPopupCountDown = 0f;

				OpenPreview ();
			}
		}
	}

	/// <summary>
	/// Also closes the squad popup, whether or not the hold lasted long enough to open it.
	/// </summary>
	public void OnMenuRelease ()
	{
		mPopupBeginCountDown = false;

		ClosePreview ();
	}

	public void OnMenu3DTouchPress ()
	{
		OpenPreview ();
	}

	/// <summary>
	/// No preview is shown for an empty slot, a team in battle, or during FTE.
	/// </summary>
	void OpenPreview ()
	{
		if (_currentMarchTeam == null) {
			return;
		}
		if (_currentMarchTeam.generalList.Count == 0) {
			return;
		}

		if (MarchTeamProxy.IsTeamInBattle (_currentMarchTeam.status)) {
			return;
		}

		if (AppEnv.IsFTE) {
			return;
		}

		// Opens the dialog only if it is not already open, so repeated presses do not stack
		// dialogs.
		if (App.GUIMgr.GetDialog (GUIDialogId.SquadPopup) == null) {
			App.GUIMgr.OpenDialog (GUIDialogId.SquadPopup, teamPosition);
		}
	}

	void ClosePreview ()
	{
		if (AppEnv.IsFTE) {
			return;
		}

		ProcClosePopupDlg ();
	}

	/// <summary>
	/// The close request waits only for the animation lock before closing the squad popup.
	/// </summary>
	void ProcClosePopupDlg ()
	{
		GUIMgr.GUIDialogCloseRequest req = new GUIMgr.GUIDialogCloseRequest ();
		req.dialogId = GUIDialogId.SquadPopup;
		req.waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly;
		App.GUIMgr.CloseDialog (req);
	}

	public bool Popuped {
		get {
			return _popuped;
		}
	}

	/// <summary>
	/// Interrupt handler for a raise task. If the raise animation is still running, it waits until
	/// _popping clears and then hides at once without showing the map coordinate menu. If the raise
	/// has already finished, it does nothing.
	/// </summary>
	IEnumerator InterruptAnimCo()
	{
		if (!_popuped && _popping) {//open animation is playing, should wait for the open animation to be over
			while (_popping) {
				yield return null;
			}
			HideSubMenusImmediately (false); 
			yield break;
		}


	}

	public void HideSubMenus (UIAnimTask animTask)
	{
		App.TaskMgr.Exec (HideSubMenusCo (animTask));
	}

	/// <summary>
	/// Does nothing unless the sub-menus are fully raised. Otherwise it fades the panel to 0, puts
	/// the slot back at y 0 and deactivates every pooled button.
	/// </summary>
	public void HideSubMenusImmediately (bool ifShowCoord = true)
	{
		if (!_popuped) {
			return;
		}

		UIPanel panel = subMenus.GetComponent<UIPanel> ();
		panel.alpha = 0;

		GUIAnchor layout = GetComponent<GUIAnchor> ();
		layout.Position = new Vector2 (layout.Position.x, 0f);
		foreach (ConsoleNavigationSubMenu submenu in _submenuItems) {
			submenu.gameObject.SetActive (false);
		}
		_popuped = false;

		if (ifShowCoord) {
			App.GUIMgr.MainChrome.ShowMapCoordMenu ();
		}
	}

	/// <summary>
	/// Clears _popuped first, so a second call made during the hide returns at once. It optionally
	/// tells selectPositionHandler the slot is deselected, then fades the panel from 1 to 0 while
	/// sliding the slot back to y 0. The animations are added to animTask so the anim manager can
	/// track them, and the buttons are deactivated only after both animations finish.
	/// </summary>
	public IEnumerator HideSubMenusCo (UIAnimTask animTask, bool needRetSelect = false)
	{
		if (!_popuped) {
			yield break;
		}

		_hiding = true;
		_popuped = false;

		if (selectPositionHandler != null && needRetSelect) {
			selectPositionHandler (teamPosition, false);
		}

		UIPanel submenuPnl = subMenus.GetComponent<UIPanel> ();
		MultiTask popupTask = new MultiTask ();

      
		GUIAnchor ga = GetComponent<GUIAnchor> ();


		UIPanelAlphaAnimation pnlAlphaAnim = new UIPanelAlphaAnimation (submenuPnl, 1f, 0f, subMenuTemplate.hideAnimDuration);
		GUIAnchorSlideAnimation layoutSlideAnim = new GUIAnchorSlideAnimation (ga, ga.Position, new Vector2 (ga.Position.x, 0f), subMenuTemplate.hideAnimDuration);

		// A null animTask, as passed from a button click, still plays the animations; they just
		// are not registered with any task.
		if (animTask != null) {
			animTask.anims.Add (pnlAlphaAnim);
			animTask.anims.Add (layoutSlideAnim);
		}

		popupTask.AddSubTask (pnlAlphaAnim.DoAnimation ());
		popupTask.AddSubTask (layoutSlideAnim.DoAnimation ());

		App.GUIMgr.MainChrome.ShowMapCoordMenu ();

		yield return popupTask.Exec ();

		foreach (ConsoleNavigationSubMenu submenu in _submenuItems) {
			submenu.gameObject.SetActive (false);
		}

		_hiding = false;
	}

	/// <summary>
	/// Raise entry point. It runs the close-others coroutine together with this slot's action: a
	/// team not in battle is selected and its buttons pop up, while a team in battle skips the fan
	/// and fires the Position action directly.
	/// </summary>
	IEnumerator PopupSubMenuAndCloseOthersCo (UIAnimTask animTask)
	{
		if (_popuped || _popping) {
			yield break;
		}

		MultiTask task = new MultiTask ();

		if (closeOtherSubMenusHandler != null) {
			task.AddSubTask (closeOtherSubMenusHandler (animTask, (int)teamPosition));
		}

		if (!MarchTeamProxy.IsTeamInBattle (_currentMarchTeam.status)) {
			if (selectPositionHandler != null) {
				selectPositionHandler (teamPosition, true);
			}
			task.AddSubTask (PopupSubMenusCo (animTask));
		} else {

			task.AddSubTask (ClickDefaultSubMenuCo (SubMenuItemType.Position));
		}

		yield return task.Exec ();
	}

	/// <summary>
	/// Wraps the click handler in a coroutine so it can be added to a MultiTask; the handler must
	/// be assigned.
	/// </summary>
	IEnumerator ClickDefaultSubMenuCo (SubMenuItemType subMenuItemType)
	{
		subMenuClickHandler (_currentMarchTeam, subMenuItemType);
		yield break;
	}

	public bool Popping {
		get {
			return _popping;
		}
	}

	/// <summary>
	/// Sets _popping before waiting for any hide to finish, so InterruptAnimCo can detect an open
	/// still in progress. If no march is found, the defaults MINING_MARCH and MASTER_MASS_MARCH
	/// apply, so a mining team then gets Squad, Position and Recall.
	/// </summary>
	IEnumerator PopupSubMenusCo (UIAnimTask animTask)
	{
		if (_popuped) {
			yield return HideSubMenusCo (animTask);
			yield break;
		}

		_popping = true;
		while (_hiding) {
			yield return null;
		}

		_currentSubMenus.Clear ();

		MarchVO marchInfovo = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId (_currentMarchTeam.marchTeamId);
		MarchType marchtype = marchInfovo != null ? marchInfovo.MarchInfo.marchType : MarchType.MINING_MARCH;
		MarchSubType marchSubType = marchInfovo != null ? marchInfovo.MarchInfo.subMarchType : MarchSubType.MASTER_MASS_MARCH;


		List<SubMenuItemInfo> infos = GetItemTypesFromOption (GetTeamSubMenuOption (_currentMarchTeam.status, marchtype, marchSubType, marchInfovo));
		int usedCount = 0;

		foreach (SubMenuItemInfo itemInfo in infos) {

			// The pool is indexed by the number of buttons used so far, so it must hold at least
			// as many buttons as the option has bits.
			ConsoleNavigationSubMenu subMenuItem = _submenuItems [usedCount];
			subMenuItem.itemType = itemInfo.itemType;
			// Clicking a button hides this fan without registering an anim task, then forwards the
			// button type together with the current team.
			subMenuItem.onClickHandler = subMenuItemType => {
				HideSubMenus (null);
				subMenuClickHandler (_currentMarchTeam, subMenuItemType);
			};

			subMenuItem.gameObject.SetActive (true);
            
            

			string subMenuSpr = GetSubMenuIcon (itemInfo.itemType);
			subMenuItem.sprMenu.spriteName = subMenuSpr;
			// Rotates the button around its pivot to place it in the fan, then resets the icon's
			// world rotation so it stays upright.
			subMenuItem.transform.localEulerAngles = new Vector3 (0f, 0f, itemInfo.zRot);
			subMenuItem.sprMenu.transform.rotation = Quaternion.identity;

			usedCount++;
			_currentSubMenus.Add (subMenuItem);

			//add menu item frame fte mask trigger
			if (AppEnv.IsFTE && subMenuItem.itemType == SubMenuItemType.Squad) {
				// The trigger key joins the team position with "Squad", so each slot's Squad
				// button gets its own FTE target.
				FTEMask.AddTrigger ("ConsoleNavigationMenu" + _currentMarchTeam.position.ToString () + SubMenuItemType.Squad.ToString (), subMenuItem.sprFrame.gameObject, 1);
			}
		}

		MultiTask popupTask = new MultiTask ();

		UIPanel submenuPnl = subMenus.GetComponent<UIPanel> ();

		GUIAnchor ga = GetComponent<GUIAnchor> ();

		UIPanelAlphaAnimation pnlAlphaAnim = new UIPanelAlphaAnimation (submenuPnl, 0f, 1f, subMenuTemplate.showAnimDuration);

		// Lifts the slot to y 30; HideSubMenusCo slides it back to 0.
		GUIAnchorSlideAnimation slideAlphaAnim = new GUIAnchorSlideAnimation(ga, ga.Position, new Vector2(ga.Position.x, 30f), subMenuTemplate.showAnimDuration);

		if (animTask != null) {
			animTask.anims.Add (pnlAlphaAnim);
			animTask.anims.Add (slideAlphaAnim);
		}

		popupTask.AddSubTask (pnlAlphaAnim.DoAnimation ());
		popupTask.AddSubTask (slideAlphaAnim.DoAnimation ());

		foreach (ConsoleNavigationSubMenu submenuItem in _currentSubMenus) {
			popupTask.AddSubTask (submenuItem.Show (animTask));
		}

		App.GUIMgr.MainChrome.HideMapCoordMenu();

		yield return popupTask.Exec ();

		// Set only after every animation, including each button's Show, has completed.
		_popuped = true;
		_popping = false;
	}

	/// <summary>
	/// RecallMarch reuses the Recall icon; other types map directly, for example Speedup gives
	/// "icon_btn_speedup".
	/// </summary>
	string GetSubMenuIcon (SubMenuItemType itemType)
	{
		if (itemType == SubMenuItemType.RecallMarch) {
			return "icon_btn_" + SubMenuItemType.Recall.ToString ().ToLower ();
		}

		return "icon_btn_" + itemType.ToString ().ToLower ();
	}

	/// <summary>
	/// Builds a lower task that hides the fan and deselects the slot. Against another task for the
	/// same slot, a raise is queued and a lower is rejected, while tasks for other slots interrupt
	/// and insert. lowerHandler is called here when the task is built, not when it runs, and it is
	/// not null-checked.
	/// </summary>
	public UIAnimTask GetLowerAnimTask ()
	{
		UIAnimTask task = new UIAnimTask (UIAnimTask.UIAnimType.ConsoleMenuMarchTeamRaiseUp);
		task.animTask = HideSubMenusCo (task, true);
		task.checkConflictHandler = delegate(System.Object otherPara) {
			// The other task's parameter is read as (slot position, true for a raise or false for
			// a lower), the same shape this method builds below.
			Tupple<uint, bool> para = otherPara as Tupple<uint, bool>;
			uint thisPosition = para.Item1;
			bool showOrHide = para.Item2;
			if (thisPosition == teamPosition) {
				if (showOrHide) {
					return UIAnimTask.UIAnimConflictType.Queue;
				} else {
					return UIAnimTask.UIAnimConflictType.Reject;
				}
			} else {
				return UIAnimTask.UIAnimConflictType.InterrputAndInsert;
			}
		};

		lowerHandler (teamPosition);

		Tupple<uint, bool> conflictPara = new Tupple<uint, bool> ();
		conflictPara.Item1 = teamPosition;
		conflictPara.Item2 = false; //hide position 
		task.conflictPara = conflictPara;

		return task;
	}

	/// <summary>
	/// Builds a raise task for this slot; any other task for the same slot is rejected, while tasks
	/// for other slots interrupt and insert. raiseHandler fires when the task is built, and
	/// InterruptAnimCo is attached as the interrupt handler.
	/// </summary>
	public UIAnimTask GetRaiseUpAnimTask ()
	{
		UIAnimTask task = new UIAnimTask (UIAnimTask.UIAnimType.ConsoleMenuMarchTeamRaiseUp);
		task.animTask = PopupSubMenuAndCloseOthersCo (task);
		task.checkConflictHandler = delegate (System.Object otherPara) {
			Tupple<uint, bool> para = otherPara as Tupple<uint, bool>;
			uint thisPosition = para.Item1;
			if (thisPosition == teamPosition) {
				return UIAnimTask.UIAnimConflictType.Reject;
			} else {
				return UIAnimTask.UIAnimConflictType.InterrputAndInsert; 
			}
		};

		raiseHandler (teamPosition);

		Tupple<uint, bool> conflictPara = new Tupple<uint, bool> ();
		conflictPara.Item1 = teamPosition;
		conflictPara.Item2 = true;

		task.conflictPara = conflictPara;
		task.interruptHandler = delegate() {
			return InterruptAnimCo ();
		};
		return task;
	}


	/// <summary>
	/// The setter updates the lock description, HP bar tint and lock icon.
	/// </summary>
	public bool Locked {
		get {
			return _locked;
		}
		set {
			_locked = value;
			lockedDesc.SetActive (value);
			// These can only be switched off here; unlocking leaves them as they were until
			// SetData turns one back on.
			marchteamContent.SetActive (marchteamContent.activeSelf && !value);
			createNewTeam.SetActive (createNewTeam.activeSelf && !value);
            
			if (_locked) {
				sprHpBar.color = kHPBarColor;
			} else {
				sprHpBar.color = Color.white;
			}
			SetLock ();
		}
	}

	/// <summary>
	/// Only matters while locked. The lock icon is highlighted and its effect restarted when the
	/// Fortress level is at least teamPosition * 5; for example slot 2 needs level 10. Slot 0 is
	/// left unchanged.
	/// </summary>
	private void SetLock()
	{
		if (!_locked) {
			return;
		}
			Building building = App.ProxyMgr.CityProxy.GetBuilding (BuildingType.Fortress.ToString ().ToLower ());

			bool enough = false;

			if (building != null && building.level >= teamPosition * 5) {
				enough = true;
			}

			if (enough&& teamPosition>0) {
				lockEffect.SetActive(false);
				spLockICon.color = lockHighlightColor;
				lockEffect.SetActive(true);
			} else if (teamPosition >0 && !enough){
				spLockICon.color = lockGreyColor;
				lockEffect.SetActive(false);
			}

	}

    

	/// <summary>
	/// Marching and battle checks come first, then waiting and mining. Any other status falls back
	/// to its lowercased name without the "team_" prefix, so TEAM_REINFORCE becomes
	/// "console_reinforce".
	/// </summary>
	string GetStatusSpriteName (MarchTeamStatus status)
	{
		if (MarchTeamProxy.IsTeamInMarching (status)) {
			return "console_marching";
		}

		if (MarchTeamProxy.IsTeamInBattle (status)) {
			return "console_battle";
		}

		if (status == MarchTeamStatus.TEAM_WAITING) {
			return "console_waiting";
		}

		if (status == MarchTeamStatus.TEAM_MINING) {
			return "console_collect";
		}
		string statusName = status.ToString ().ToLower ();
		String raw = statusName.Substring ("team_".Length);

		return "console_" + raw;
	}

	/// <summary>
	/// Sets the status icon and label for each status and throws on any status not listed. For
	/// reinforce, the text depends on the march type, and alliance territory marches pick the icon
	/// from the territory status.
	/// </summary>
	void SetStatus (MarchTeam marchTeam)
	{


		switch (marchTeam.status) {
		case MarchTeamStatus.TEAM_IDLE:
			lblStatusDesc.gameObject.SetActive (false);
			// An idle team shows a status icon only when it is the city's defense team.
			if (marchTeam.marchTeamId == App.ProxyMgr.CityProxy.city.defenseTeamId) {
				statusGo.SetActive (true);
				Utils.SetActive (sprStatus.gameObject, true);

				sprStatus.spriteName = "console_defense";
			} else {
				statusGo.SetActive (false);
			}
			break;

		case MarchTeamStatus.TEAM_WAITING:
			statusGo.SetActive (true);
			Utils.SetActive (sprStatus.gameObject, true);
			sprStatus.spriteName = GetStatusSpriteName (marchTeam.status);
			break;
		case MarchTeamStatus.TEAM_BATTLE:
			statusGo.SetActive (true);
			lblStatusDesc.gameObject.SetActive (true);
			Utils.SetActive (sprStatus.gameObject, true);
			sprStatus.spriteName = GetStatusSpriteName (marchTeam.status);
			lblStatusDesc.text = DI18n.T ("dialog.march.battling");
			break;
		case MarchTeamStatus.TEAM_MARCHING:
		case MarchTeamStatus.TEAM_MINING:
		case MarchTeamStatus.TEAM_RETREAT:
		case MarchTeamStatus.TEAM_DEFENDER_BATTLE:
		case MarchTeamStatus.TEAM_JOIN_MASS:
		case MarchTeamStatus.TEAM_RECALL_MASS:
			lblStatusDesc.gameObject.SetActive (false);
			statusGo.SetActive (true);
			Utils.SetActive (sprStatus.gameObject, true);

			MarchVO vo = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId (marchTeam.marchTeamId);

			if (marchTeam.status == MarchTeamStatus.TEAM_MINING) {
				if (vo != null && vo.MarchInfo.marchType == MarchType.TREASURE_MARCH) {
					sprStatus.spriteName = "console_treasure";
				} else {
					sprStatus.spriteName = GetStatusSpriteName (marchTeam.status);
				}
			} else {
				sprStatus.spriteName = GetStatusSpriteName (marchTeam.status);
			}
			break;
		case MarchTeamStatus.TEAM_WAIT_MASS:
			Utils.SetActive (statusGo, true);
			Utils.SetActive (lblStatusDesc.gameObject, false);

			Utils.SetActive (sprStatus.gameObject, true);
			sprStatus.spriteName = "console_mass";
			break;
		case MarchTeamStatus.TEAM_REINFORCE:
			lblStatusDesc.gameObject.SetActive (true);
			statusGo.SetActive (true);
			Utils.SetActive (sprStatus.gameObject, false);

			MarchVO vo1 = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId (marchTeam.marchTeamId);
			if (vo1 != null && vo1.MarchInfo.marchType == MarchType.FRONTIER_FORTRESS_MARCH) {
				lblStatusDesc.text = DI18n.T ("dialog.march.stationing");
			} else if (vo1 != null && vo1.MarchInfo.marchType == MarchType.ALLIANCE_TERRITORY_MARCH) {

				AllianceTerritoryProxy.TeamStatus teamStatus = App.ProxyMgr.AllianceTerritoryProxy.GetMarchTeamTerritoryStatus(marchTeam,vo1);

				sprStatus.gameObject.SetActive(true);
				if (teamStatus == AllianceTerritoryProxy.TeamStatus.Construnction) {
					sprStatus.spriteName = "console_construction";
					lblStatusDesc.text = DI18n.T ("dialog.march.coconing");
				} else if (teamStatus == AllianceTerritoryProxy.TeamStatus.Repair) {
					sprStatus.spriteName = "console_construction";
					lblStatusDesc.text = DI18n.T ("dialog.march.repairing");
				} else if (teamStatus == AllianceTerritoryProxy.TeamStatus.Station) {
					sprStatus.spriteName = "console_waiting";
					lblStatusDesc.text = DI18n.T ("dialog.march.garisson");
				} else if (teamStatus == AllianceTerritoryProxy.TeamStatus.StrongHoldStation) {
					Utils.SetActive (lblStatusDesc.gameObject, false);
					sprStatus.spriteName = "console_alliancestronghold_station";
				}
			} else {
				lblStatusDesc.text = DI18n.T ("dialog.march.reinforcing");
			}
			break;
		default:
			throw new NotImplementedException (marchTeam.status.ToString ());
		}
		// In battle, the HP bar is hidden and the click effect is shown. Otherwise the bar fills
		// to total units over total leadership; for example, 300 + 200 units against 500 + 500
		// leadership gives 0.5, and zero total leadership shows a full bar.
		bool isInBattle = MarchTeamProxy.IsTeamInBattle (marchTeam.status);
		clickEffect.SetActive (isInBattle);
		if (isInBattle) {

			sprGeneral.gameObject.SetActive (true);
			sprHpBar.gameObject.SetActive (false);
		} else {

			sprGeneral.gameObject.SetActive (true);
			int totalLeadership = 0;
			int totalHealth = 0;
			foreach (General gn in marchTeam.generalList) {
				totalHealth += Convert.ToInt32 (gn.unitQty);
				totalLeadership += (int)gn.finalLeaderShip;
			}

			float rate = totalLeadership == 0 ? 1 : (float)totalHealth / (float)totalLeadership; 

			sprHpBar.gameObject.SetActive (true);
			sprHpBar.fillAmount = rate;
		}
	}

	/// <summary>
	/// Stores the team for later taps. A null team or one without generals shows the create-new
	/// view and hides the HP bar and job progress; an unlocked slot then restarts its lock effect.
	/// </summary>
	public void SetData (MarchTeam marchTeam, String generalHead)
	{
		this._currentMarchTeam = marchTeam;
		subMenus.SetActive (true);
		if (this._currentMarchTeam == null || this._currentMarchTeam.generalList.Count == 0) {
			marchteamContent.SetActive (false);
			createNewTeam.SetActive (true);
			sprHpBar.gameObject.SetActive (false);
			jobProgress.transform.parent.gameObject.SetActive (false);
			if (!Locked) {
				lockEffect.SetActive(false);
				lockEffect.SetActive(true);
			}
			return;
		}
		lockEffect.SetActive(false);
		marchteamContent.SetActive (true);
		createNewTeam.SetActive (false);

		sprGeneral.spriteName = generalHead;
		
		SetStatus (marchTeam);
	}

	/// <summary>
	/// A negative leftTime shows a full bar and "--". Otherwise the bar shows the elapsed share;
	/// for example, a whole of 600 with 150 left gives 450 / 600 = 0.75.
	/// </summary>
	public void UpdateJobProgress (long leftTime, ulong jobWholeTime)
	{
		if (leftTime < 0) {

			jobProgress.value = 1f;
			jobTime.text = "--";
		} else {
			jobProgress.value = ((long)jobWholeTime - leftTime) / (float)jobWholeTime;
			jobTime.text = TimeFormatter.FormatH2M2S2Trim ((int)leftTime);
		}
	}

	public void StartJobAreaDisplay ()
	{
		jobArea.SetActive (true);
	}

	/// <summary>
	/// Clears the time text and progress so the next StartJobAreaDisplay does not show stale
	/// values.
	/// </summary>
	public void CloseJobAreaDisplay ()
	{
		jobArea.SetActive (false);
		jobTime.text = " ";
		jobProgress.value = 0f;
	}

	/// <summary>
	/// Appends the queue order in parentheses, for example "(2)".
	/// </summary>
	public void UpdateWaitingDesc (uint order)
	{		
		lblStatusDesc.gameObject.SetActive (true);
		lblStatusDesc.text = DI18n.T ("dialog.march.waiting") + "(" + order + ")";
	}
}
