/*
 * Holds the icon, name label and description label of one buff entry.
 */
using UnityEngine;
using proto_structs;

public class FortressBuffItem : MonoBehaviour
{
	public UISprite icon;

	public UILabel lblBuffName;

	public UILabel lblBuffDesc;
}
