/*
 * Drives a spectator panel for one border fortress contested by two camps. Init fixes which camp
 * is drawn on the left and right, RefreshDetailData stores the server's fortress details and picks
 * a layout from their state, and OnUpdate, called repeatedly, recomputes timers, the occupation
 * bar and the stress pulse from the current server time. The stored details and state are shared
 * by all of these, so Init must run before RefreshDetailData, and OnUpdate only acts once a
 * WAITING or FIGHTING state has been stored. RefreshLogData and OnOpen feed the log board and
 * reset the camp lists and labels independently.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FortressBattleDialog : GUIDialog
{
	public Color colorLeft;
	public Color colorRight;
	public Color colorCommonText;
	public Color colorPlayerPower;
	public Color colorSelf;
	public Color colorGolden;
	public Color colorLogTextBase;


	public FortressBattleInfoList goMyCampList;
	public FortressBattleInfoList goEnemyCampList;
	public FortressBattleLogBlackboard goLogBlackboard;

	public Transform trBattleSummary;
	public Transform trNeutral;

	public UIProgressBar pbOccupy;
	public ScalableSprite sprPbFrame;
	public Transform trStress;
	public Animator animatorStress;
	/// <summary>
	/// Fraction of the bar frame width at which the stress indicator sits on the defender's side;
	/// it is also the attacker progress at which the pulse interval reaches its minimum and the
	/// speed its maximum.
	/// </summary>
	public float stressIndicatorPosFactor = 0.9f;
	public float stressAnimStartPercent = 0.5f;
	public float stressAnimMaxInterval = 2f;
	public float stressAnimMinInterval = 0.1f;
	public float stressAnimAlertPercent = 0.75f;
	public float stressAnimMaxAlertSpeed = 2f;
	public proto_structs.CampType LeftCamp { get { return leftCamp; } }
	public proto_structs.CampType RightCamp { get { return rightCamp; } }

	public UILabel lblTitle;
	public UIButton btnInfo;
	public UISprite sprMyCamp;
	public UISprite sprEnemyCamp;
	public UISprite sprProgressMyCamp;
	public UISprite sprProgressEnemyCamp;
	public UISprite sprVersus;
	public UILabel lblMyCampStatus;
	public UILabel lblEnemyCampStatus;
	public UILabel lblNextMatchTimePrefix;
	public UILabel lblNextMatch;
	public UILabel lblFortressState;
	public UILabel lblMyCaptureTimeLeft;
	public UILabel lblEnemyCaptureTimeLeft;
	public TooltipBtn tooltip;

	private string fortressId;
	private proto_structs.CampType leftCamp;
	private proto_structs.CampType rightCamp;

	private proto_structs.RpFrontierFortressDetails vo;
	private FortressState voState;
	/// <summary>
	/// The viewer's camp goes on the left only when it equals the rule's second camp; otherwise the
	/// rule's first camp is on the left, which includes a viewer belonging to neither camp.
	/// </summary>
	public void Init(string fortressId, proto_structs.CampType myCamp)
	{
		tooltip.msg = DI18n.T("hints.border_fortress.spectator", new Dictionary<string, object> { 
			{"battle_matchup_interval", App.ProxyMgr.BorderFortressProxy.MatchInterval}
		});
		this.fortressId = fortressId;
		goMyCampList.Init(colorLeft);
		goEnemyCampList.Init(colorRight);

		// The rule's belongs_to list must hold at least two camp names.
		GDSKit.border_fortress_rule rule = GDSKit.border_fortress_rule.GetInstance(fortressId);
		proto_structs.CampType camp0 = MapTileVO.String2Camp(rule.belongs_to[0]);
		proto_structs.CampType camp1 = MapTileVO.String2Camp(rule.belongs_to[1]);

		if (myCamp == camp1)
		{
			leftCamp = camp1;
			rightCamp = camp0;
		}
		else
		{
			leftCamp = camp0;
			rightCamp = camp1;
		}

		sprMyCamp.spriteName = CampSpriteName(leftCamp);
		sprEnemyCamp.spriteName = CampSpriteName(rightCamp);

		lblTitle.text = DI18n.T("border_fortress.spectator.title");
		Utils.SetActive(trBattleSummary.gameObject, false);

		// Clip length in seconds, used to work out when a played stress pulse ends.
		stressAnimDuration = Utils.GetAnimationClip(animatorStress, "ani_defence_stress").length;
		// Keeping start < alert < position factor keeps both Lerp denominators in
		// UpdateStressIndicator positive.
		Utils.Assert(stressAnimStartPercent < stressAnimAlertPercent, string.Empty);
		Utils.Assert(stressAnimAlertPercent < stressIndicatorPosFactor, string.Empty);
	}

	private string CampSpriteName(proto_structs.CampType camp)
	{
		// For example, a camp whose integer value is 2 maps to "login_camp2".
		return "login_camp" + ((int)camp).ToString();
	}

	/// <summary>
	/// The new details replace the old ones even when an unexpected state then throws
	/// NotSupportedException.
	/// </summary>
	public void RefreshDetailData(proto_structs.RpFrontierFortressDetails detail)
	{
		vo = detail;
		if (vo == null)
		{
			voState = FortressState.UNKNOWN;
			SetNullData();
		}
		else
		{
			voState = vo.GetFortressState();
			switch (voState)
			{
				case FortressState.CLOSED: SetNullData(); break;
				case FortressState.NEUTRAL: SetNeutralData(); break;
				case FortressState.WAITING: SetWaitingData(); break;
				case FortressState.FIGHTING: SetFightingData(); break;
				default: throw new System.NotSupportedException();
			}
		}
	}

	private void SetNullData()
	{
		Utils.SetActive(goLogBlackboard.gameObject, false);
		Utils.SetActive(trBattleSummary.gameObject, false);
		Utils.SetActive(trNeutral.gameObject, false);
		goMyCampList.SetData(leftCamp, null);
		goEnemyCampList.SetData(rightCamp, null);
	}

	private void SetNeutralData()
	{
		Utils.SetActive(goLogBlackboard.gameObject, false);
		Utils.SetActive(trBattleSummary.gameObject, false);
		Utils.SetActive(trNeutral.gameObject, true);
		goMyCampList.SetData(leftCamp, null);
		goEnemyCampList.SetData(rightCamp, null);
		// Centres the bar because neither camp holds the fortress.
		pbOccupy.value = 0.5f;
		lblMyCampStatus.text = string.Empty;
		lblEnemyCampStatus.text = string.Empty;
		lblMyCaptureTimeLeft.text = string.Empty;
		lblEnemyCaptureTimeLeft.text = string.Empty;
		lblNextMatchTimePrefix.text = string.Empty;
		lblNextMatch.text = string.Empty;
	}

	private void SyncStressIndicator()
	{
		if (vo.defender.campType == leftCamp)
		{
			// With factor 0.9 and a 400-wide frame, a left defender puts the indicator at x = 40
			// and a right defender at x = 360, always near the defender's end.
			trStress.SetLocalX(sprPbFrame.width * (1 - stressIndicatorPosFactor));
		}
		else
		{
			trStress.SetLocalX(sprPbFrame.width * stressIndicatorPosFactor);
		}
	}

	private void SetWaitingData()
	{
		Utils.SetActive(goLogBlackboard.gameObject, true);
		Utils.SetActive(trBattleSummary.gameObject, true);
		Utils.SetActive(trNeutral.gameObject, false);
		if (vo.defender.campType == leftCamp)
		{
			goMyCampList.SetData(leftCamp, vo.defender);
			goEnemyCampList.SetData(rightCamp, null);

			lblMyCampStatus.text = DI18n.T("border_fortress.spectator.defenders");
			lblEnemyCampStatus.text = DI18n.T("border_fortress.spectator.attackers");

			// The bar value is the left camp's share, so it is full when the left camp defends and
			// empty when it attacks.
			pbOccupy.value = 1f;
			lblMyCaptureTimeLeft.text = CaptureLeftTime();
			lblEnemyCaptureTimeLeft.text = string.Empty;
		}
		else
		{
			goMyCampList.SetData(leftCamp, null);
			goEnemyCampList.SetData(rightCamp, vo.defender);

			lblMyCampStatus.text = DI18n.T("border_fortress.spectator.attackers");
			lblEnemyCampStatus.text = DI18n.T("border_fortress.spectator.defenders");

			pbOccupy.value = 0f;
			lblMyCaptureTimeLeft.text = string.Empty;
			lblEnemyCaptureTimeLeft.text = CaptureLeftTime();
		}
		Utils.SetActive(lblFortressState.gameObject, false);
		lblNextMatch.text = string.Empty;
		lblNextMatchTimePrefix.text = string.Empty;
		
		SyncStressIndicator();
	}

	private void SetFightingData()
	{
		Utils.SetActive(goLogBlackboard.gameObject, true);
		Utils.SetActive(trBattleSummary.gameObject, true);
		Utils.SetActive(trNeutral.gameObject, false);
		if (vo.defender.campType == leftCamp)
		{
			goMyCampList.SetData(leftCamp, vo.defender);
			goEnemyCampList.SetData(rightCamp, vo.attacker);

			lblMyCampStatus.text = DI18n.T("border_fortress.spectator.defenders");
			lblEnemyCampStatus.text = DI18n.T("border_fortress.spectator.attackers");

			lblMyCaptureTimeLeft.text = CaptureLeftTime();
			lblEnemyCaptureTimeLeft.text = string.Empty;
		}
		else
		{
			goMyCampList.SetData(leftCamp, vo.attacker);
			goEnemyCampList.SetData(rightCamp, vo.defender);

			lblMyCampStatus.text = DI18n.T("border_fortress.spectator.attackers");
			lblEnemyCampStatus.text = DI18n.T("border_fortress.spectator.defenders");

			lblMyCaptureTimeLeft.text = string.Empty;
			lblEnemyCaptureTimeLeft.text = CaptureLeftTime();
		}
		// Counts defender units not flagged as waiting and shows that number as the count in
		// battle.
		int notWaitCount = 0;
		foreach (var unit in vo.defender.units)
		{
			if (!unit.isWait) notWaitCount++;
		}
		Utils.SetActive(lblFortressState.gameObject, true);
		lblFortressState.text = DI18n.T("border_fortress.spectator.inbattle", new Dictionary<string, object> {
			{"matching_num", notWaitCount.ToString()}
		});
		lblNextMatch.text = string.Empty;
		lblNextMatchTimePrefix.text = string.Empty;

		// Unlike WAITING, the bar follows the simulated battle rather than sitting at 0 or 1.
		pbOccupy.value = (float)BattleProgress();
		lblNextMatchTimePrefix.text = DI18n.T("border_fortress.spectator.nextroundcd");
		lblNextMatch.text = NextMatchLeftTime();
		SyncStressIndicator();
	}

	private string CaptureLeftTime()
	{
		Utils.AssertNotNull(voState == FortressState.WAITING || voState == FortressState.FIGHTING);
		long now = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
		// Time left is takenAt plus the occupy time minus now, clamped at zero; for example
		// takenAt 1000, occupy time 3600 and now 4000 leave 600.
		long left = vo.takenAt + App.ProxyMgr.BorderFortressProxy.OccupyTime - now;
		if (left < 0) left = 0;
		return TimeFormatter.FormatH2M2S2Trim((int)left, 2);
	}

	private string NextMatchLeftTime()
	{
		Utils.AssertNotNull(voState == FortressState.FIGHTING);
		long now = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
		// Same clamped countdown as CaptureLeftTime, measured from the last match instead of the
		// capture.
		long left = vo.lastMatchAt + App.ProxyMgr.BorderFortressProxy.MatchInterval - now;
		if (left < 0) left = 0;
		return TimeFormatter.FormatH2M2S2Trim((int)left, 2);
	}

	/// <summary>
	/// Returns the left camp's share of the simulated progress pair, which is what the bar shows.
	/// </summary>
	private double BattleProgress()
	{
		Utils.AssertNotNull(voState == FortressState.FIGHTING);
		long nowMillisec = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS;
		var res = App.ProxyMgr.BorderFortressProxy.SimulateFortressWarProgress(vo.tileId, nowMillisec);
		// Both values zero would divide by zero, so the bar is centred instead.
		if (res.Item1 == 0 && res.Item2 == 0)
		{
			return 0.5;
		}
		if (vo.attacker.campType == leftCamp)
		{
			// Item1 is the attacker's side; for example 30 and 10 give 0.75 when the attacker is
			// on the left and 0.25 when it is on the right.
			return (double)res.Item1 / (double)(res.Item1 + res.Item2);
		}
		else
		{
			return (double)res.Item2 / (double)(res.Item1 + res.Item2);
		}
	}

	public void OnUpdate()
	{
		if (voState == FortressState.FIGHTING)
		{
			pbOccupy.value = (float)BattleProgress();
			
			lblNextMatch.text = NextMatchLeftTime();
			if (vo.defender.campType == leftCamp)
			{
				lblMyCaptureTimeLeft.text = CaptureLeftTime();
				// The left camp defends here, so the attacker's progress is the rest of the bar.
				UpdateStressIndicator(1 - pbOccupy.value);
			}
			else
			{
				lblEnemyCaptureTimeLeft.text = CaptureLeftTime();
				UpdateStressIndicator(pbOccupy.value);
			}
			// The camp lists are refreshed each tick only while fighting.
			goMyCampList.DoUpdate();
			goEnemyCampList.DoUpdate();
		}
		else if (voState == FortressState.WAITING)
		{
			if (vo.defender.campType == leftCamp)
			{
				lblMyCaptureTimeLeft.text = CaptureLeftTime();
			}
			else
			{
				lblEnemyCaptureTimeLeft.text = CaptureLeftTime();
			}
		}
	}

	float stressAnimDuration;
	ulong lastAnimEndTime;

	/// <summary>
	/// Plays a repeating stress pulse whose gap shrinks and whose speed grows as the attacker's
	/// progress passes configured thresholds; nothing happens at or below the start percent.
	/// </summary>
	void UpdateStressIndicator(float attackerProgress)
	{
		if (attackerProgress > stressAnimStartPercent)
		{
			ulong ms = App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS;
			// A pulse that is still playing is never restarted.
			if (ms < lastAnimEndTime)
			{
				return;
			}

			// Mathf.Lerp clamps its factor to 0..1; with the defaults (start 0.5, factor 0.9)
			// progress 0.7 gives t = 0.5 and an interval of 1.05 seconds.
			float interval = Mathf.Lerp(
				stressAnimMaxInterval,
				stressAnimMinInterval,
				(attackerProgress - stressAnimStartPercent) / (stressIndicatorPosFactor - stressAnimStartPercent));
			float speed = 1f;
			if (attackerProgress > stressAnimAlertPercent)
			{
				// For example, progress 0.825 with alert 0.75 and factor 0.9 gives t = 0.5 and
				// speed 1.5.
				speed = Mathf.Lerp(1, stressAnimMaxAlertSpeed, (attackerProgress - stressAnimAlertPercent) / (stressIndicatorPosFactor - stressAnimAlertPercent));
			}
			// A new pulse starts only once the interval has passed since the previous pulse ended.
			if (ms >= lastAnimEndTime + (ulong)(1000 * interval))
			{
				animatorStress.Play("ani_defence_stress", 0, 0f);
				animatorStress.speed = speed;
				// A faster pulse ends sooner, so a 1-second clip at speed 2 is taken to end 500 ms
				// from now.
				lastAnimEndTime = ms + (ulong)(1000 * stressAnimDuration / speed);
			}
		}
	}

	/// <summary>
	/// Log entries go straight to the blackboard without involving the fortress state.
	/// </summary>
	public void RefreshLogData(List<proto_structs.FFortressLog> logs)
	{
		goLogBlackboard.SetData(logs);
	}

	/// <summary>
	/// Clears the status and capture labels so stale text is not shown before the next details
	/// arrive.
	/// </summary>
	public void OnOpen()
	{
		goMyCampList.OnOpen();
		goEnemyCampList.OnOpen();
		lblMyCampStatus.text = string.Empty;
		lblEnemyCampStatus.text = string.Empty;
		lblMyCaptureTimeLeft.text = string.Empty;
		lblEnemyCaptureTimeLeft.text = string.Empty;
	}
}
