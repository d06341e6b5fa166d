/*
 * Fills one buff detail row for a city war buff tile. It looks up the tile's buff and writes a
 * localized title and description whose keys are built from the tile id.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityWarBuffDetail : MonoBehaviour 
{
	public UILabel buffNameLb;
	public UILabel buffDescLb;
	public UISprite spBuffIcon;

	public CityWarBuffDetail()
	{

	}

	public void SetData(GDSKit.citywar_buff_tile cityWartile)
	{
		GDSKit.buff_table buffinfo = null;
		// A buff_id of zero or less skips the lookup. That leaves buffinfo null, and the method
		// returns without touching any label.
		if( cityWartile.buff_id > 0)
		{
			buffinfo = GDSKit.buff_table.GetInstance( cityWartile.buff_id );
		}

		if( buffinfo == null )
		{
			return;
		}

		// Keys take the form "citywarbufftile.detail" followed by the tile id and then ".title" or
		// ".desc". Tile id 5 gives "citywarbufftile.detail5.title".
		buffNameLb.text = DI18n.T("citywarbufftile.detail" + cityWartile.buff_tile_id + ".title");
		Dictionary<string,object> replaceDict = new Dictionary<string,object>();
		replaceDict.Add("number", buffinfo.buff_value);
		replaceDict.Add("buff_cd", 1000);
		buffDescLb.text = DI18n.T("citywarbufftile.detail" + cityWartile.buff_tile_id + ".desc", replaceDict );
	}
}
