/*
 * Draws a texture as a 100×100 grid of quads and bends the grid so that one corner curls over like
 * a turned page. OnFill sets the fixed corner and the moving corner from drawingDimensions, then
 * passes each vertex through pagetrans, which wraps the part beyond the fold onto a cylinder by
 * way of arcmove.
 */
using UnityEngine;

public class PageSprite : UITexture {
		private const int col = 100;
		private const int row = 100;
		Vector2 curcorner = Vector2.zero;
		Vector2 oricorner = Vector2.zero;
		Vector2 curcornerPercent = new Vector2(0.5f, 0.9f);

		public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
		{
						Texture tex = mainTexture;
						if (tex == null)
										return;
						// oricorner is the corner built from the z and y components of
						// drawingDimensions; curcorner is where it is pulled to, at 0.5 of the
						// width across and 0.1 of the height up from drawingDimensions.y.
						oricorner = new Vector2 (drawingDimensions.z, drawingDimensions.y);
						curcorner = new Vector2 (drawingDimensions.x + width * curcornerPercent.x, drawingDimensions.y + height * (1 - curcornerPercent.y));
						// This is integer division: with a width of 250 each cell is 2 units wide,
						// so the grid covers 200 units.
						int wid = mWidth / row;
						int hei = mHeight / col;
						float xPos = drawingDimensions.x, yPos = drawingDimensions.y;
						float xtexturePos = 0.0f, ytexturePos = 0.0f;
						for (int i = 0; i<col; i++) {
								for (int j = 0; j<row; j++) {
										verts.Add (pagetrans (new Vector3 (xPos, yPos)));
										uvs.Add (new Vector2 (xtexturePos / mWidth, ytexturePos / mHeight));
										cols.Add (new Color32 (0, 255, 0, 255));

										verts.Add (pagetrans (new Vector3 (xPos + wid, yPos)));
										uvs.Add (new Vector2 ((xtexturePos + wid) / mWidth, ytexturePos / mHeight));
										cols.Add (new Color32 (0, 255, 0, 255));

										verts.Add (pagetrans (new Vector3 (xPos + wid, yPos + hei)));
										uvs.Add (new Vector2 ((xtexturePos + wid) / mWidth, (ytexturePos + hei) / mHeight));
										cols.Add (new Color32 (0, 255, 0, 255));

										verts.Add (pagetrans (new Vector3 (xPos, yPos + hei)));
										uvs.Add (new Vector2 (xtexturePos / mWidth, (ytexturePos + hei) / mHeight));
										cols.Add (new Color32 (0, 255, 0, 255));

										xPos += wid;
										xtexturePos += wid;
								}
								xPos = drawingDimensions.x;
								xtexturePos = 0f;
								yPos +=hei;
								ytexturePos += hei;
						}
		}

		/// <summary>
		/// Maps a distance along the fold direction onto a circle of the given radius, giving the
		/// forward travel and the lift.
		/// </summary>
		Vector2 arcmove(float radius, float dis){
				float arctheta = dis/radius;
				return new Vector2 (radius * Mathf.Sin (arctheta), radius - radius * Mathf.Cos (arctheta));
		}

		Vector3 pagetrans(Vector3 originPos){
				Vector3 resultPos = originPos;
				Vector2 dir1 = oricorner - curcorner;
				Vector2 dir2 = new Vector2 (originPos.x, originPos.y) - curcorner;
				// Points on the curcorner side of the fold line, the line through curcorner
				// perpendicular to dir1, stay flat.
				if (Vector2.Dot(dir1, dir2) <= 0) {
						resultPos = originPos;
				} else {
						// With the radius set to the corner distance divided by π, the original
						// corner (dist = |dir1|) turns through π and lands back on curcorner,
						// lifted 2·radius toward negative z.
						float radius = dir1.magnitude/3.1415925f;
						dir1.Normalize ();
						float dist = Mathf.Abs (Vector2.Dot (dir1, dir2));
						Vector2 tailPos = new Vector2 (originPos.x, originPos.y) - dist * dir1;
						Vector2 arcpos = arcmove(radius, dist);
						Vector2 finalpos = tailPos + arcpos.x * dir1;
						resultPos = new Vector3(finalpos.x, finalpos.y, -arcpos.y);
				}
				return resultPos;
		}
}
