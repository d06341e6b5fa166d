/*
 * Shows an item's icon and tints its quality frame with the quality colour. For quality above 2 it
 * also shows an effect object, created once from item_effect and reused on later calls, and paints
 * every vertex of the effect's meshes with that colour. For lower qualities it hides the effect if
 * one exists.
 */
using UnityEngine; using System.Collections;
using System.Collections.Generic;
public class ItemIcon : MonoBehaviour
{
    public LoadTexture texIcon;
    public UISprite sprQuatity;


    public GameObject item_effect;

    private GameObject obj_effect;

    public void SetData ( GDSKit.item item )
    {
        texIcon . spriteName = item . item_icon;

        Color quality_color = Utils.getQualityColor(item.item_quality);

        sprQuatity.color = quality_color;

        if(item.item_quality>2)
        {

            // The effect is created lazily on first need; later calls only reactivate and recolour
            // it.
            if(!obj_effect)
            {
                obj_effect = (GameObject)GameObject.Instantiate(item_effect);

                Utils.AddChild( gameObject,obj_effect, true, true);

                obj_effect .transform.localScale  = Vector3.one;
                // A fixed offset inside the icon, applied only when the effect is created.
                obj_effect . transform . localPosition = new Vector3 ( 70,-70, 0 );
            }

            Utils.SetActive(obj_effect, true);

            MeshFilter[] mesh_filters = obj_effect . GetComponentsInChildren<MeshFilter>();

            if(mesh_filters!=null)
            {

                for(int i=0;i< mesh_filters.Length;++i)
                {
                    // Reading MeshFilter.mesh gives this renderer its own mesh instance, so the
                    // tint does not change the shared asset.
                    Mesh mesh = mesh_filters[i].mesh;

                    // One colour per vertex, because the array assigned to mesh.colors must match
                    // vertexCount.
                    List<Color> colors=new List<Color>();
                    for(int j=0;j<mesh.vertexCount;++j)
                    {
                        colors.Add(quality_color);
                    }
                    mesh.colors = colors.ToArray();
                }
            }

        }
        else if(obj_effect)
        {
            Utils.SetActive(obj_effect, false);
        }
    }
}
