using UnityEngine;

public class MapTileHighlightEffect : MonoBehaviour 
{
	public Color northColor;
	public Color westColor;
	public Color eastColor;
	public Color southColor;
	public Color neutralColor;

	public Renderer effectRender;

	public void SetColorByTile(MapTileVO tileVO)
	{
		// Nothing is tinted when no renderer is assigned.
		if(effectRender)
		{
			// Reading .material gives this renderer its own material instance.
			effectRender.material.color = westColor;
		}
	}

}
