/*
 * Shows which generals fill a mass march's squad slots. SetData stores the list and the detail
 * flag, then rebuilds a grid of ten slots in two rows of five under troopAnchor. A slot gets a
 * filled item where a general's teamPosition matches it, an empty placeholder otherwise, and
 * nothing at all for a locked position. Init and Dispose attach and detach the OK handler, which
 * closes the dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MassSquadInfoDialog : GUIDialog {
    [SerializeField]
    public float xInterval = 124f;
    [SerializeField]
    public float yInterval = 250f;

    private const int SquadUnitNum = 10;
    private const int SquadNumPerRow = 5;

    public UILabel labelTitle;
    public UIButton buttonOK;
    public MassSquadInfoItem itemTemplate;
    public GameObject emptySquadTemp;
    public GameObject troopAnchor;
    
    private Queue<MassSquadInfoItem> itemPool = new Queue<MassSquadInfoItem>();
    private List<MassSquadInfoItem> itemList = new List<MassSquadInfoItem>();
    private List<proto_structs.General> general_list;

    private bool showDetail;

    public void Init() {
        labelTitle.text = DI18n.T ("dialog.mass.participant");
        buttonOK.GetComponentInChildren<UILabel>().text = DI18n.T ("button.confirm");

        UIEventListener.Get(buttonOK.gameObject).onClick = OnOKClick;
    }

    public void SetData(List<proto_structs.General> general_list, bool showDetail) {
        this.general_list = general_list;
        this.showDetail = showDetail;
        SetTroop();
    }

    private void SetTroop() {
        // A null list returns before the anchor is cleared, so any slots built earlier stay on
        // screen.
        if (general_list == null) {
            return;
        }
        List<int> lockPosList = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();
        int rowCount = 2;
        // Clearing first lets SetData be called again without stacking duplicate slots.
        Utils.DestroyAllChildren(troopAnchor);
        int currentRow = 0;
        for (int i = 0; i < SquadUnitNum; i++) {
            // Integer ceiling of (i+1)/5, which gives row 1 for i=0..4 and row 2 for i=5..9.
            currentRow = (i + 1) / SquadNumPerRow + ((i + 1) % SquadNumPerRow > 0 ? 1 : 0);
            // The top row holds the higher positions: i=0 maps to (2-1)*5+0 = 5 and i=5 maps to 0,
            // so row 1 shows positions 5-9 and row 2 shows 0-4.
            int position = (rowCount - currentRow) * SquadNumPerRow + i % SquadNumPerRow;
            if (lockPosList.Contains(position)) {
                continue;
            }
            // Row 1 sits at y=0 and row 2 one yInterval lower; for example, i=7 lands in column 2,
            // at x=248 with the default 124.
            float y = -((currentRow - 1) * yInterval);
            float x = (i - (currentRow - 1) * SquadNumPerRow) * xInterval;
            // Find returns the first general whose teamPosition matches, so a slot with duplicates
            // shows only one.
            proto_structs.General general = general_list.Find(g =>
                g.teamPosition == position);
            if (general != null) {
                var squadItem = (MassSquadInfoItem)Instantiate(itemTemplate);
                Utils.AddChildAndReset(troopAnchor, squadItem.gameObject);
                squadItem.gameObject.transform.localPosition = new Vector3(x, y, 0);
                squadItem.gameObject.SetActive(true);
                if (!showDetail) {
                    squadItem.SetData(showDetail, null);
                } else {
                    squadItem.SetData(showDetail, general);
                }
            } else {
                GameObject emptySquad = Instantiate(emptySquadTemp);
                Utils.AddChildAndReset(troopAnchor, emptySquad);
                emptySquad.SetActive(true);
                emptySquad.transform.localPosition = new Vector3(x, y, 0);
            }
        }
    }

    public void Dispose() {
        UIEventListener.Get(buttonOK.gameObject).onClick = null;
    }
    
    private void OnOKClick(GameObject go) {
        CloseSelf();
    }
}
