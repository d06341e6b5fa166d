/*
 * Tints every non-null renderer in an inspector-assigned array with one of five colors chosen by a
 * camp value.
 */
using UnityEngine;

public class MapTileCityFlagEffect : MonoBehaviour
{
    public Renderer[] renders;

    public  Color            northColor;
	public  Color            southColor;
	public  Color            eastColor;
	public  Color            westColor;
    public  Color            neutralColor;
    public void SetEffectColor(proto_structs.CampType camp)
    {
        // Starts as neutral, so a camp value outside the five listed cases falls to default and
        // still gets the neutral color.
        Color color = neutralColor;
        switch (camp)
        {
            case proto_structs.CampType.CAMP_TYPE_E:
                color = eastColor; 
                break;
            case proto_structs.CampType.CAMP_TYPE_N:
                color = northColor; 
                break;
            case proto_structs.CampType.CAMP_TYPE_NEUTRAL:
                color = neutralColor; 
                break;
            case proto_structs.CampType.CAMP_TYPE_S:
                color = southColor; 
                break;
            case proto_structs.CampType.CAMP_TYPE_W:
                color = westColor; 
                break;
            default: break;
        }

        if (renders != null)
        {
            for(int i = 0;i<renders.Length;i++)
            {
                Renderer r = renders[i];
                if (r != null)
                {
                    // Reading .material gives this renderer its own material instance in Unity, so
                    // other objects sharing that material keep their color.
                    r.material.color = color;
                }
            }
        }
    }
            
}
