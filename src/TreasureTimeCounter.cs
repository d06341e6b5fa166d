/*
 * A two-label countdown display: Awake sets a localized prefix that SetPrefix can replace, and
 * UpdateTime writes time text that the caller has already formatted.
 */
using UnityEngine;

public class TreasureTimeCounter : MonoBehaviour 
{
	public UILabel lbPrefix;
	public UILabel lbTime;

	// Use this for initialization
	void Awake () {
		lbPrefix.text = DI18n.T( "dialog.treasure.disappear_time" );
	}

	public void SetPrefix( string str ){
		lbPrefix.text = str;
	}

	public void UpdateTime( string timeStr ){
		lbTime.text = timeStr;
	}

}
