/*
 * Sets this object in front of the parent camera at the distance where a height of one fills the
 * view, then stretches it to the screen aspect.
 */
using UnityEngine;

public class MapMaskSizeConfig : MonoBehaviour 
{
	// Use this for initialization
    void Start()
    {
        Camera cam = NGUITools.FindInParents<Camera>(gameObject);
        float distance = 0.5f / Mathf.Tan(cam.fieldOfView / 2.0f * Mathf.Deg2Rad);
        this.transform.localPosition = new Vector3(0, 0, distance);
        this.transform.localScale = new Vector3((float)cam.pixelWidth / (float)cam.pixelHeight, 1.0f, 1.0f);
    }

}
