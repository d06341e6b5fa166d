/*
 * Builds a three-level guide book menu under the table from guide_book records. Each record with
 * hierarchy 1 gets a main item, and each of its child ids gets a second-level item under that
 * item's child anchor. The growth fund entry is skipped while that activity is closed, and the
 * payment entry while payment is closed. A second-level item whose first child id is nonzero gets
 * third-level items in two columns. The click handler is handed to second and third items, so set
 * it before Init.
 */
using System;
using UnityEngine;

public class GuideDialog : GUIDialog
{
	public UILabel lblTitle;
	public UITable table;
	public GameObject objMainBtnTemplate;
	public GameObject objSecondBtnTemplate;
	public GameObject objThirdBtnTemplate;
	public Action<string, string> onButtonClickHandler = null;

	public void Init()
	{
		lblTitle.text = DI18n.T("button.guide_book");
		GDSKit.guide_book.Find(delegate(GDSKit.guide_book data)
		{
			if (System.Convert.ToInt32(data.guide_book_hierarchy).Equals(1))
			{
				GameObject gameObject = Utils.AddPrefab(this.objMainBtnTemplate, this.table.gameObject, Vector3.zero);
				Utils.SetActive(gameObject, true);
				MainGuideItem component = gameObject.GetComponent<MainGuideItem>();
				component.SetData(data);
				// Counts skipped children so later ones move up: if child 1 is skipped, child 2
				// gets y = -115 - (2-1)*114 = -229, the slot of index 1.
				int num = 0;
				for (int i = 0; i < data.guide_book_low_hierarchy_id.Count; i++)
				{
					if (GDSKit.guide_book.GetInstance(data.guide_book_low_hierarchy_id[i]).guide_book_name.Equals("special_growth_fund"))
					{
						if (!App.ProxyMgr.ActivityGrowthFundProxy.IsOpen())
						{
							num++;
							continue;
						}
					}
					else if (GDSKit.guide_book.GetInstance(data.guide_book_low_hierarchy_id[i]).guide_book_name.Equals("special_payment") && AppEnv.ClosePayment)
					{
						num++;
						continue;
					}
					Vector3 vector = new Vector3(0f, (float)(-115 - (i - num) * 114), 0f);
					GameObject gameObject2 = Utils.AddPrefab(this.objSecondBtnTemplate, gameObject.GetComponent<MainGuideItem>().childAnchor, vector);
					Utils.SetActive(gameObject2, true);
					GDSKit.guide_book instance = GDSKit.guide_book.GetInstance(data.guide_book_low_hierarchy_id[i]);
					SecondGuideItem component2 = gameObject2.GetComponent<SecondGuideItem>();
					component2.SetData(instance, this.onButtonClickHandler, component);
					if (!System.Convert.ToInt32(instance.guide_book_low_hierarchy_id[0]).Equals(0))
					{
						int count = instance.guide_book_low_hierarchy_id.Count;
						for (int j = 0; j < count; j++)
						{
							// x alternates -280 then 280 for even and odd j, and each pair shares
							// a row, with rows 135 apart: j = 3 sits at (280, -265).
							Vector3 vector2 = new Vector3(280f * -Mathf.Pow(-1f, (float)j), (float)(-130 - (j / 2) * 135), 0f);
							GameObject gameObject3 = Utils.AddPrefab(this.objThirdBtnTemplate, gameObject2.GetComponent<SecondGuideItem>().childAnchor, vector2);
							Utils.SetActive(gameObject3, true);
							GDSKit.guide_book instance2 = GDSKit.guide_book.GetInstance(instance.guide_book_low_hierarchy_id[j]);
							ThirdGuideItem component3 = gameObject3.GetComponent<ThirdGuideItem>();
							component3.SetData(instance2, this.onButtonClickHandler);
						}
					}
				}
			}
			return false;
		});
		this.table.repositionNow = true;
	}
}
