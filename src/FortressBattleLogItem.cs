/*
 * Shows one battle log line: SetData offsets the label by margin and records the height as the
 * label height plus twice the margin.
 */
using UnityEngine;

public class FortressBattleLogItem : MonoBehaviour
{
	public UILabel lblContent;

	private int height;

	// 通过各字段的布局形成高度
	public void SetData (string log, int margin, int width)
	{
		lblContent.transform.SetLocalY (margin);
		lblContent.text = string.Empty;
		lblContent.width = width;
		lblContent.text = log;
		this.height = margin * 2 + lblContent.height;
	}

	public int Height {
		get {
			return height;
		}
	}
}
