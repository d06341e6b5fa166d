/*
 * Each frame, in edit mode too, sets the attached camera to orthographic transparency sorting;
 * objects without a Camera are left alone.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetCameraSortMode : MonoBehaviour 
{
	void Update () {
		if (GetComponent<Camera>()) GetComponent<Camera>().transparencySortMode = TransparencySortMode.Orthographic; //确保使用透明物体渲染都是使用zorder排序
	}
}
