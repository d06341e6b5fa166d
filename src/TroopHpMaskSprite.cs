/*
 * Builds a mask polygon over a unit square from the fill amount. Up to consistentPercent it is a
 * rectangle from the top edge down by the fill. Beyond that, the bottom tapers to a point at the
 * center.
 */
using System.Collections.Generic;
using UnityEngine;


public class TroopHpMaskSprite : PolygonSprite {
	private float consistentPercent = 0.9f;
	
	private List<Vector2> mEdges = new List<Vector2>();
	
	public float ConsistentPercent {
		get {
			return consistentPercent;
		}
		// MarkAsChanged lets OnUpdate rebuild the polygon with the new percentage.
		set {
			consistentPercent = value;
			MarkAsChanged();
		}
	}

	protected override void OnUpdate(){
		base.OnUpdate();
		if(mChanged)
		{
			ReCalculateEdges();
			ClearAndAddPolygon(mEdges);
		}
	}
	
	protected void ReCalculateEdges(){
		mEdges.Clear();
		if(mFillAmount > consistentPercent)
		{
			float blankPercent = 1.0f - consistentPercent;
			// With consistentPercent 0.9 and fill 0.95, blankPercent is 0.1 and slopePercent 0.5,
			// giving bottom points (0.75,0.05) and (0.25,0.05). At fill 1 both meet at (0.5,0).
			float slopePercent = (mFillAmount - consistentPercent)/blankPercent;
			mEdges.Add(new Vector2(0, 1));
			mEdges.Add(new Vector2(1, 1));
			mEdges.Add(new Vector2(1, blankPercent));
			mEdges.Add(new Vector2(Mathf.Lerp(1, 0.5f, slopePercent), 1 - mFillAmount));
			mEdges.Add(new Vector2(Mathf.Lerp(0, 0.5f, slopePercent), 1 - mFillAmount));
			mEdges.Add(new Vector2(0, blankPercent));
		}
		else
		{
			mEdges.Add(new Vector2(0, 1));
			mEdges.Add(new Vector2(1, 1));
			mEdges.Add(new Vector2(1, 1 - mFillAmount));
			mEdges.Add(new Vector2(0, 1 - mFillAmount));
		}
	}
}
