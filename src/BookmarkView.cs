/*
 * Holds the bookmark panel's coordinate labels and, when search is clicked, passes the typed
 * coordinate to the hdlGoto callback.
 */
using System;
using System.Collections.Generic;
using common;
using proto_structs;
using UnityEngine;
using Object = UnityEngine.Object;

public class BookmarkView : GUIView {

	public delegate void EvtGoto(Coord dst);
	
	//public
	public UILabel lblCoordX;
	public UILabel lblCoordY;
	public BookmarkCategory bookmarkCategoryTemp;

	public GameObject content;
	public EvtGoto hdlGoto;
	
	public Dictionary<BookmarkCategory, List<Bookmark>> _bookmarkCategorys = new Dictionary<BookmarkCategory, List<Bookmark>>();

	#region button
	/// <summary>
	/// Does nothing when no handler is set or when Utils.GetCoord cannot read a coordinate from the
	/// two labels.
	/// </summary>
	public void OnSearchClick()
	{
		if(hdlGoto != null)
		{
			Coord c;
			
			c = new Coord();
			bool bResult = Utils.GetCoord (lblCoordX.text, lblCoordY.text, out c);

			if (!bResult)
			{
				return;
			}

			hdlGoto (c);
		}
	}
	#endregion
}
