/*
 * Clustered building-name label: SetData sets the text, and visibility follows the building's drag
 * state.
 */
using UnityEngine;

public class BuildingNameClusterHUD : BuildingClusterHUD {

    public UILabel lblBldName;
    public UISprite sprBg;
    public override void SetData(object data) {
        lblBldName.text = data as string;
        lblBldName.gameObject.GetComponent<GUIAnchor>().SetDirty();
    }
    /// <summary>
    /// 真正隐藏,由Building调用
    /// </summary>
    public override void SetDragging(bool isDragging) {
        // Visible mirrors the drag flag: shown while dragging, hidden when not.
        this.Visible = isDragging;
    }
}
