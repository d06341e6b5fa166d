/*
 * Sets the sortingOrder of every Renderer under this object to Offset at Start; the static
 * overload does the same for any GameObject and value.
 */
using UnityEngine;

public class SortingOrderOffset : MonoBehaviour
{
	public int Offset;

	void Start()
	{
		SyncOffset();
	}

	public void SyncOffset()
	{
		// Passing true includes renderers on inactive children.
		Renderer[] rends = GetComponentsInChildren<Renderer>(true);
		if (rends != null && rends.Length > 0)
		{
			foreach (Renderer r in rends)
			{
				r.sortingOrder = Offset;
			}
		}
	}

	public static void SyncOffset(GameObject go, int sortingOrder)
	{
		Renderer[] rends = go.GetComponentsInChildren<Renderer>(true);
		if (rends != null && rends.Length > 0)
		{
			foreach (Renderer r in rends)
			{
				r.sortingOrder = sortingOrder;
			}
		}
	}
}
