/*
 * Shows a slot's troop count as a coloured "current/max" label and a general icon that reports
 * clicks with this slot's teamPos. The icon is created on first use and reused after that.
 */
using UnityEngine;

public class TroopInfo : MonoBehaviour {
	private GeneralItem mGeneralItem;

	public GameObject generalParent;
	public Color insufficientCountCol;
	public Color curCountCol;
	public Color maxCountCol;
	public UILabel label;
	public GameObject generalItemTemplate;
    public System.Action<int> hdlGeneralClicked;

    public int teamPos = -1;
	
	public void setData(string generalName, ulong curTroopCount, ulong maxTroopCount){
		// With a maximum of 0 the label is hidden, though its text is still set.
		Utils.SetActive(label.gameObject, maxTroopCount != 0);
		// Example: 30 of 50 draws 30 in insufficientCountCol; 50 of 50 uses curCountCol.
		Color cc = curTroopCount < maxTroopCount ? insufficientCountCol : curCountCol;
        label.text = Utils.ToHtmlColor(cc) + curTroopCount.ToString() + Utils.ToHtmlColor(maxCountCol) + "/" + maxTroopCount.ToString();

		// A null name leaves any general already shown in place.
		if (null == generalName){
			return;
		}
		if (null == mGeneralItem){
			GameObject go = Instantiate(generalItemTemplate) as GameObject;
			Utils.AddChildAndReset(generalParent, go);
			go.transform.localScale = new Vector3(0.68f, 0.68f, 1f);
			mGeneralItem = go.GetComponent<GeneralItem>();
			UIEventListener.Get(go).onClick = (_go)=>
			{
                if (hdlGeneralClicked != null)
                {
                    hdlGeneralClicked(teamPos);
                }
			};
		}
		proto_structs.General gd = App.ProxyMgr.GeneralProxy.GetGeneralByName(generalName);
		mGeneralItem.SetData(gd, true);
		mGeneralItem.generalStyle = GeneralItem.GeneralStyle.LevelScale;
		mGeneralItem.SetShowStars(false);
	}
}
