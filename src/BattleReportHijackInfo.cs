/*
 * Holds a resource sprite and a count label, set in the inspector.
 */
using UnityEngine;

public class BattleReportHijackInfo : MonoBehaviour {

	public UISprite sprResource;
	public UILabel lblCount;
}
