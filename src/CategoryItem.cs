/*
 * A selectable category entry. SetData fills its icon, label and payload, Check switches its
 * colours, frame sprite and tick between two looks, and OnCategorySelected passes the stored
 * payload to catSelHandler.
 */
using UnityEngine;
using System;

public class CategoryItem : MonoBehaviour 
{
	public UISprite sprTroop;
	public UISprite sprBg;
	public UISprite sprIconBg;
	public UISprite sprChecked;
	public UILabel lblTroop;
	public Color checkedColor;
	public Color uncheckedColor;
	public Color checkedLblColor;
	public Color uncheckedLblColor;
	public Color colIconCheck;
	public Color colIconUnCheck;
	public UISprite sprTraining;
	
	public object para;
	public Action<object> catSelHandler;
	
	public void SetData(string spriteName, string menuName, object param)
	{
		sprTroop.spriteName = spriteName;
		lblTroop.text = menuName;
		para = param;
	}
	
	public void Check(bool val)
	{
		sprBg.color = val ? checkedColor : uncheckedColor;
		sprChecked.gameObject.SetActive(val);
		sprIconBg.spriteName = val ? "mail_fav" : "mail_frame";
		lblTroop.color = val ? checkedLblColor : uncheckedLblColor;
		sprTroop.color = val ? colIconCheck : colIconUnCheck;
	}
	
	public void OnCategorySelected()
	{
		// catSelHandler must be assigned before this runs, or invoking it throws. It receives the
		// object last given to SetData, or null if SetData was never called.
		catSelHandler(para);
	}
}
