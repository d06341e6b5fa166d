/*
 * Realm list view that holds item infos, each a realm plus an optional click handler; SetInfo
 * replaces them and calls RecreateAll.
 */
using System.Collections.Generic;

public class UIRealmView : GUIView
{
    public class RealmItemInfo {
        public proto_structs.Realm metaData;
        public EventDelegate handler;
    }

    private List<RealmItemInfo> infoList = new List<RealmItemInfo>();
	public void SetInfo(List<RealmItemInfo> infoList) {
        this.infoList = infoList;
        RecreateAll();
	}

    private void RecreateAll() {
    }

}
