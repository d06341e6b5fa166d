/*
 * A MonoBehaviour with an icon, frame, effect template and info flag, fed by alliance_gift rows.
 */
using UnityEngine;

using JsonFx.Json;
using Logic;

using Module.Log;
using Module.ValueAnim;
using GDSKit;

public partial class AllianceGift : MonoBehaviour
{
	public LoadTexture texIcon;
	public UISprite frame;
	public GameObject effect_template;
	public bool ShowItemInfo = true;

	/// <summary>
	/// Returns true without reading data, even when it is null.
	/// </summary>
	public bool SetData(alliance_gift data)
	{
		return true;
	}
}
