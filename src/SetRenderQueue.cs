/*
 * At Start, gives this object's renderer its own material copy with renderQueue applied, and
 * destroys that copy when the object is destroyed.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour
{
	public int renderQueue = 3000;

	private Material mMat;
	
	void Start()
	{
		Renderer ren = GetComponent<Renderer> ();
		if (ren != null)
		{
			mMat = new Material(ren.material);
			mMat.renderQueue = renderQueue;
			ren.material = mMat;
		}
	}
	
	void OnDestroy()
	{
		if (mMat != null) 
			UnityEngine.Object.Destroy(mMat);
	}
}
