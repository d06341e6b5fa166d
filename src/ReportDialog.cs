/*
 * Holds the report dialog's navigation and delete controls; Init sets the delete label from
 * localized text.
 */
using UnityEngine;

public class ReportDialog : GUIDialog {
	public UIButton btnLast;
	public UISprite arrowLast;
	public UIButton btnNext;
	public UISprite arrowNext;
	public UIButton btnRemove;
	public UILabel lblRemove;

	public Color btnEnableColor;

	public void Init(){
		lblRemove.text = DI18n.T("button.delete");
	}
}
