using UnityEngine;

/// <summary>
/// A piece of equipment shared in chat, shown in the equipment detail panel (prefab
/// "EquipmentDetail") under detailParent; a click on the mask closes it.
/// </summary>
public class EquipmentShareShowDialog : GUIDialog
{
    public Transform detailParent;

    public EquipmentDetail detailView;

    public void SetDetail(GameObject detailGo)
    {
        detailView = detailGo.GetComponent<EquipmentDetail>();
        Utils.AddChildAndReset(detailParent.gameObject, detailGo, true, true);
        detailView.Init();
    }
}
