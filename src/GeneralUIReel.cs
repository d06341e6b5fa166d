/*
 * Stretches and rotates a sprite so it spans from a head point to a tail point in world space.
 */
using UnityEngine;

public class GeneralUIReel : MonoBehaviour {
	public UISprite sprReel;

	public void SetData (Vector3 headWorldPos, Vector3 tailWorldPos) {
		transform.position = headWorldPos;

		// In local space, a tail at (3,4) gives width 5 and an angle of about 53 degrees.
		Vector2 localPos2 = transform.InverseTransformPoint (tailWorldPos);

		sprReel.width = Mathf.CeilToInt (localPos2.magnitude);

		float angle = Mathf.Atan2 (localPos2.y, localPos2.x) * Mathf.Rad2Deg; // radian => degree
		sprReel.transform.localRotation = Quaternion.Euler (0, 0, angle);
	}
}
