/*
 * A GUI view holding only a public alliance list view reference.
 */
using UnityEngine;
using proto_structs;

public class AllianceBoardView : GUIView
{
	public AllianceListView allianceListView;
}
