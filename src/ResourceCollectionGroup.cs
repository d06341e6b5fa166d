/*
 * Plays resource-collection animations. SetTargetScreenPos projects three screen points through
 * the camera onto the world z=0 plane to place each template's target. Play turns a viewport
 * position into an orthographic offset, then spawns a copy of the matching template under this
 * object and starts it.
 */
using UnityEngine;
using System;

public class ResourceCollectionGroup : MonoBehaviour
{
	public ResourceCollectionAnim food;
	public ResourceCollectionAnim silver;
	public ResourceCollectionAnim wood;
	public Camera camera;

	public void SetTargetScreenPos(Vector2 silverPos, Vector2 foodPos, Vector2 woodPos)
	{
		// set the silver position
		var plane = new Plane(Vector3.forward, 0f);
		var silverRay = camera.ScreenPointToRay(silverPos);
		float silverDis;
		plane.Raycast(silverRay, out silverDis);
		var silverTargetPos = silverRay.GetPoint(silverDis);

        // set the food position
        var foodRay = camera.ScreenPointToRay(foodPos);
        float foodDis;
        plane.Raycast(foodRay, out foodDis);
        var foodTargetPos = foodRay.GetPoint(foodDis);

        // set the wood position
        var woodRay = camera.ScreenPointToRay(woodPos);
        float woodDis;
        plane.Raycast(woodRay, out woodDis);
        var woodTargetPos = woodRay.GetPoint(woodDis);
        wood.template.Target.position = woodTargetPos;

        food.template.Target.position = foodTargetPos;
        silver.template.Target.position = silverTargetPos;
    }
	private Vector2 ViewPortPos2Offset(Vector2 vppos)
	{
		// offset in interval[-1, 1]
		var offset = vppos * 2 - Vector2.one;
		return new Vector2(offset.x * camera.orthographicSize * camera.aspect, offset.y * camera.orthographicSize);
	}

	public void Play(CityProxy.ResType res, Vector2 vpPos)
	{
		// The sound name is built from the lowercased resource name.
		App.SoundMgr.Play("se_city_collect" + res.ToString().ToLower(), -1, 0);
		var vertPos = ViewPortPos2Offset(vpPos);
		switch (res) {
			case CityProxy.ResType.SILVER:
			if (silver) {
				// A copy is played, so the template stays intact for later calls; a missing
				// template skips the animation.
				var node = Instantiate(silver);
				Utils.AddChildAndReset(gameObject, node.gameObject);
				node.Play(vertPos);
			}
			break;
			case CityProxy.ResType.FOOD:
			if (food) {
				var node = Instantiate(food);
				Utils.AddChildAndReset(gameObject, node.gameObject);
				node.Play(vertPos);
			}
			break;
			case CityProxy.ResType.WOOD:
			if (wood) {
				var node = Instantiate(wood);
				Utils.AddChildAndReset(gameObject, node.gameObject);
				node.Play(vertPos);
			}
				break;
		}
	}
}
