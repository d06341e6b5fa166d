/*
 * Sets the sprite of a banner graphic and its tint color.
 */
using UnityEngine;

public class BannerGraphItem : MonoBehaviour
{
	public UISprite  sprGraph;

	public void SetGraph(string spriteName)
	{
		sprGraph.spriteName = spriteName;
	}

	public void SetColor(Color c)
	{
		sprGraph.color = c;
	}
}
