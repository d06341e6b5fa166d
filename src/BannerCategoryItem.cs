/*
 * Sets the text of a banner category label.
 */
using UnityEngine;

public class BannerCategoryItem : MonoBehaviour {

	public UILabel  lblCategory;
	
	public void SetLabel(string str)
	{
		lblCategory.text = str;
	}
}
