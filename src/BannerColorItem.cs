/*
 * Tints a banner color swatch sprite with the given color.
 */
using UnityEngine;

public class BannerColorItem : MonoBehaviour {

	public UISprite sprColor;

	public void SetColor(Color c)
	{
		sprColor.color = c;
	}
}
