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
			// The colour of the tile's camp, indexed by camp value; a tile off the map (null) or of
			// another camp value is neutral. Reading .material gives this renderer its own material instance.
			Color[] campColors = { northColor, westColor, southColor, eastColor, neutralColor };
			int camp = tileVO != null ? tileVO.camp : (int)proto_structs.CampType.CAMP_TYPE_NEUTRAL;
			effectRender.material.color = camp >= 0 && camp < campColors.Length ? campColors[camp] : neutralColor;
		}
	}

}
