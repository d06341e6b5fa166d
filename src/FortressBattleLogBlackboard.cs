/*
 * Builds the spectator battle log list. SetData turns each log entry into colored, localized text
 * through GetLogUIString. It spawns a pooled FortressBattleLogItem for each entry that is not
 * ignored and stacks the items downward inside anchorContentRegion until they fill its height. The
 * id of the first log is kept in savedLogId, so a repeated call with the same newest entry leaves
 * the current items in place. Items from the previous build go back to the pool before a rebuild
 * and again when the component is destroyed. Message choice and name colors depend on the dialog's
 * camps and colors and on the local player's name and camp.
 */
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class FortressBattleLogBlackboard : MonoBehaviour
{
	public FortressBattleDialog viewRef;

	public GUIAnchor anchorContentRegion;

	public FortressBattleLogItem pfbLogItem;

	/// <summary>
	/// Margins per message kind. Each item uses its margin as the label offset and adds it above
	/// and below the text; GetLogUIString picks one margin per log.
	/// </summary>
	public int marginSideChange = 5;

	public int marginMyBattle = 5;

	public int marginStreak = 5;

	public int marginBreakStreak = 5;

	public int marginNotMyBattle = 5;

	/// <summary>
	/// Id of the first log of the last build, compared at the top of SetData.
	/// </summary>
	private string savedLogId = string.Empty;

	/// <summary>
	/// Items currently shown, in top-to-bottom order; they are recycled on the next rebuild.
	/// </summary>
	private List<FortressBattleLogItem> visibleItems = new List<FortressBattleLogItem> ();

	public void SetData (List<FFortressLog> logs)
	{
		// A list whose first entry has the same id as the first entry of the last build is treated
		// as unchanged, and the items already shown are kept. A null or empty list always falls
		// through and clears the display.
		if (logs != null && logs.Count > 0 && logs[0].id == savedLogId) {
			return;
		}

		// The old items go back to the pool before the list is cleared; after the clear there
		// would be no reference left to recycle them.
		RecycleItems ();
		visibleItems.Clear ();

		if (logs != null) {
			// Running height of the stacked items. It is both the next item's downward offset and
			// the fill check.
			var totalHeight = 0;
			foreach (var log in logs) {
				bool ignore = true;
				var margin = 0;
				var content = GetLogUIString (log, out margin, out ignore);
				if (ignore) {
					continue;
				}

				var item = App.GameObjectPool.SpawnGo (pfbLogItem.gameObject, null).GetComponent<FortressBattleLogItem> ();
				Utils.SetActive (item.gameObject, true);
				// The item is given the region width rounded down, so its Height is measured at
				// that width.
				item.SetData (content, margin, Mathf.FloorToInt(anchorContentRegion.width));
				Utils.AddChildAndReset (anchorContentRegion.gameObject, item.gameObject, true, true);
				// Each item sits directly below the previous one: with heights 40 and 30, the
				// items go to y 0 and -40, and the next one would go to -70.
				item.transform.SetLocalY (-totalHeight);

				totalHeight += item.Height;
				visibleItems.Add (item);

				// The loop stops after the first item that reaches or passes the region height,
				// and that item is still kept. With region height 100 and items of 40, the third
				// item (total 120) is the last one shown, and later logs are not built.
				if (totalHeight >= anchorContentRegion.Height) {
					break;
				}
			}
		}

		// A null or empty list clears the id from the last build.
		if (logs != null && logs.Count > 0) {
			savedLogId = logs[0].id;
		} else {
			savedLogId = string.Empty;
		}
	}

	void RecycleItems ()
	{
		foreach (var item in visibleItems) {
			Utils.SetActive (pfbLogItem.gameObject, false);
			App.GameObjectPool.RecycleGo (pfbLogItem.gameObject.name, item.gameObject);
		}
	}

	string GetLogNGUIText_CHANGE_SIDE (FFortressLog log)
	{
		return Utils.DI18N_NGUIStringWithColors ("border_fortress.spectator.log.change_side",
			viewRef.colorLogTextBase);
	}

	/// <summary>
	/// Picks one message per log by the first matching case: side change, a win that ends the
	/// opponent's streak of at least StreakEliminateCount, a win that brings the winner's streak to
	/// StreakCount, a battle of the local player, then any other battle. It sets margin to the
	/// case's margin. Ignore is set only in the final else branch, and SetData skips the empty
	/// string returned there.
	/// </summary>
	string GetLogUIString (FFortressLog log, out int margin, out bool ignore)
	{
		margin = 0;
		ignore = false;
		if (log.type == FFortressLogType.CHANGE_SIDE) {
			margin = marginSideChange;
			// The camp name is colored by whether the defending camp is the dialog's left camp.
			var color = log.defenderCamp == viewRef.LeftCamp ? viewRef.colorLeft : viewRef.colorRight;
			var campName = DI18n.T ("common.camp" + ((int)log.defenderCamp).ToString ());
			return Utils.DI18N_NGUIStringWithColors ("border_fortress.spectator.log.change_side",
				viewRef.colorCommonText,
				new Tupple <string, string, Color > ("win_camp", campName, color));
		}

		var myName = App.ProxyMgr.PlayerProxy.player.name;
		var myCamp = App.ProxyMgr.PlayerProxy.player.campType;
		var bfProxy = App.ProxyMgr.BorderFortressProxy;
		// A winner of 0 means the attacker won; any other value counts as a defender win.
		var attackerWin = log.winner == 0;
		// With StreakEliminateCount 5 and defenderWinTimes 5, an attacker win is shown as breaking
		// a streak of 5. This is checked before the streak cases, so a win that both breaks a
		// streak and extends the winner's own streak gets only this message.
		if (attackerWin && log.defenderWinTimes >= bfProxy.StreakEliminateCount) {
			margin = marginBreakStreak;
			var colorAttacker = log.attackerCamp == viewRef.LeftCamp ? viewRef.colorLeft : viewRef.colorRight;
			var colorDefender = log.attackerCamp == viewRef.LeftCamp ? viewRef.colorRight : viewRef.colorLeft;
			return Utils.DI18N_NGUIStringWithColors (
				"border_fortress.spectator.log.player_break_streak",
				viewRef.colorCommonText,
				new Tupple <string, string, Color > ("player_name", log.attacker, colorAttacker),
				new Tupple <string, string, Color > ("opponent_name", log.defender, colorDefender),
				new Tupple <string, string, Color > ("count", log.defenderWinTimes.ToString (), viewRef.colorGolden));
		}

		if (!attackerWin && log.attackerWinTimes >= bfProxy.StreakEliminateCount) {
			margin = marginBreakStreak;
			var colorDefender = log.defenderCamp == viewRef.LeftCamp ? viewRef.colorLeft : viewRef.colorRight;
			var colorAttacker = log.defenderCamp == viewRef.LeftCamp ? viewRef.colorRight : viewRef.colorLeft;
			return Utils.DI18N_NGUIStringWithColors (
				"border_fortress.spectator.log.player_break_streak",
				viewRef.colorCommonText,
				new Tupple <string, string, Color > ("player_name", log.defender, colorDefender),
				new Tupple <string, string, Color > ("opponent_name", log.attacker, colorAttacker),
				new Tupple <string, string, Color > ("count", log.attackerWinTimes.ToString (), viewRef.colorGolden));
		}

		// Win counts are taken before this battle, hence the +1. With StreakCount 3 and
		// attackerWinTimes 2, an attacker win shows a streak of 3.
		if (attackerWin && log.attackerWinTimes + 1 >= bfProxy.StreakCount) {
			margin = marginStreak;
			var colorAttacker = log.attackerCamp == viewRef.LeftCamp ? viewRef.colorLeft : viewRef.colorRight;
			return Utils.DI18N_NGUIStringWithColors ("border_fortress.spectator.log.player_win_streak",
				viewRef.colorCommonText,
				new Tupple <string, string, Color > ("player_name", log.attacker, colorAttacker),
				new Tupple <string, string, Color > ("count", (log.attackerWinTimes + 1).ToString (), viewRef.colorGolden));
		}

		if (!attackerWin && log.defenderWinTimes + 1 >= bfProxy.StreakCount) {
			margin = marginStreak;
			var colorDefender = log.defenderCamp == viewRef.LeftCamp ? viewRef.colorLeft : viewRef.colorRight;
			return Utils.DI18N_NGUIStringWithColors ("border_fortress.spectator.log.player_win_streak",
				viewRef.colorCommonText,
				new Tupple <string, string, Color > ("player_name", log.defender, colorDefender),
				new Tupple <string, string, Color > ("count", (log.defenderWinTimes + 1).ToString (), viewRef.colorGolden));
		}

		// Battles of the local player are matched by name, and the opponent's name always takes
		// colorRight.
		if (myName == log.attacker) {
			margin = marginMyBattle;
			return attackerWin ?
				Utils.DI18N_NGUIStringWithColors ("border_fortress.spectator.log.my_player_win",
					viewRef.colorCommonText,
					new Tupple <string, string, Color > ("opponent_name", log.defender, viewRef.colorRight)) :
				Utils.DI18N_NGUIStringWithColors ("border_fortress.spectator.log.my_player_lose",
					viewRef.colorCommonText,
					new Tupple <string, string, Color > ("opponent_name", log.defender, viewRef.colorRight));
		} else if (myName == log.defender) {
			margin = marginMyBattle;
			return attackerWin ?
				Utils.DI18N_NGUIStringWithColors ("border_fortress.spectator.log.my_player_lose",
					viewRef.colorCommonText,
					new Tupple <string, string, Color > ("opponent_name", log.attacker, viewRef.colorRight)) :
				Utils.DI18N_NGUIStringWithColors ("border_fortress.spectator.log.my_player_win",
					viewRef.colorCommonText,
					new Tupple <string, string, Color > ("opponent_name", log.attacker, viewRef.colorRight));
		}

		if (IsImportantLog (log)) {
			margin = marginNotMyBattle;
			// When the loser is in the local player's camp, the battle is told as that player's
			// loss, with the loser in colorLeft.
			if (attackerWin && log.defenderCamp == myCamp) {
				return Utils.DI18N_NGUIStringWithColors ("border_fortress.spectator.log.player_lose",
					viewRef.colorCommonText,
					new Tupple <string, string, Color > ("player_name", log.defender, viewRef.colorLeft),
					new Tupple <string, string, Color > ("opponent_name", log.attacker, viewRef.colorRight));
			}

			if (!attackerWin && log.attackerCamp == myCamp) {
				return Utils.DI18N_NGUIStringWithColors ("border_fortress.spectator.log.player_lose",
					viewRef.colorCommonText,
					new Tupple <string, string, Color > ("player_name", log.attacker, viewRef.colorLeft),
					new Tupple <string, string, Color > ("opponent_name", log.defender, viewRef.colorRight));
			}

			Color playerNameColor = Color.white;
			Color opponentNameColor = Color.white;
			// Otherwise the winner's name gets the color of the side its camp is on in the dialog,
			// and the loser gets the other side's color.
			if ((attackerWin && log.attackerCamp == viewRef.LeftCamp) ||
				(!attackerWin && log.defenderCamp == viewRef.LeftCamp)) {
				playerNameColor = viewRef.colorLeft;
				opponentNameColor = viewRef.colorRight;
			} else {
				playerNameColor = viewRef.colorRight;
				opponentNameColor = viewRef.colorLeft;
			}

			return Utils.DI18N_NGUIStringWithColors ("border_fortress.spectator.log.player_win",
				viewRef.colorCommonText,
				new Tupple <string, string, Color > ("player_name", attackerWin ? log.attacker : log.defender, playerNameColor),
				new Tupple <string, string, Color > ("opponent_name", attackerWin ? log.defender : log.attacker, opponentNameColor));
		} else {
			ignore = true;
		}
		return string.Empty;
	}

	bool IsImportantLog (FFortressLog log)
	{
		return true;
	}

	void OnDestroy ()
	{
		// Returns the shown items to the pool when the board is destroyed.
		RecycleItems ();
	}
}
