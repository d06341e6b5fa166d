/*
 * Shows one tip string on a label and does nothing when no label is assigned.
 */
using UnityEngine;

public class ActivityPaymentTipItem : MonoBehaviour {

	public UILabel tipLb;

	public void SetData(string str){
		if (tipLb != null) {
			tipLb.text = str;		
		}
	}

}
