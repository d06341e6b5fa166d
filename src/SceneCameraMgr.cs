/*
 * Drives the city scene camera from touch input. Drag pans over the ground plane y = 0, a released
 * drag keeps gliding and slows down, and pinch zooms by changing height. Every move goes through
 * MoveCameraTo, which pushes the camera back so the visible ground stays inside the rectangle
 * given by size and offset. The single live instance is exposed through Current from Awake until
 * OnDestroy.
 */
using UnityEngine;
using InputKit;
using System.Collections;

public class SceneCameraMgr : MonoBehaviour
{
	static SceneCameraMgr _current = null;
	public static SceneCameraMgr Current
	{
		get
		{
			return _current;
		}
	}
	
	public Camera camera;
	
	InputWrapper _input;
	DragGesture _dragGesture;
	PinchGesture _pinchGesture;
	
	bool _gestureEnabled = true;
	
	// Size of the scene area where the camera can move within.
	public Vector2 size;
	
	// Camera moving range offset.
	public Vector2 offset;
	
	void Awake()
	{
		_current = this;
		
		// Input and gestures are only created when a camera is assigned, and the starting position
		// is clamped to the bounds first.
		if(null != camera)
		{
			MoveCameraTo(camera.transform.localPosition);

			_input = new InputWrapper();
			
			_dragGesture = new DragGesture(_input);
			_dragGesture.DragBeginHandler = OnDragBegin;
			_dragGesture.DragHandler = OnDrag;
			_dragGesture.DragEndHandler = OnDragEnd;
			// A new touch stops running coroutines, which halts any inertia glide without posting
			// SceneDragEnd.
			_dragGesture.TouchDownHandler = () => { StopAllCoroutines(); };
			
			_pinchGesture = new PinchGesture(_input);
			_pinchGesture.PinchHandler = OnPinch;
		}
	}
	
	void OnDestroy()
	{
		_current = null;
	}
	
	/// <summary>
	/// Height limits used to clamp zoom and ResetCamera.
	/// </summary>
	public float MinCameraY = 10.0f;
	public float MaxCameraY = 22.0f;
	
	
	void LateUpdate()
	{
		if(AppEnv.SceneGestureEnabled && _gestureEnabled)
		{
			// Gestures are processed in LateUpdate between Begin and End, and only while both the
			// global scene flag and _gestureEnabled allow it.
			_input.Begin();
			_dragGesture.Update();
			_pinchGesture.Update();
			_input.End();
		}
	}
	
	public void ResetCamera()
	{
		if(null != camera)
		{
			var p1 = camera.transform.localPosition;
			var p0 = camera.transform.localPosition;
			float result = p1.y;
			result = Mathf.Clamp(result, MinCameraY, MaxCameraY);
			// Moves the camera back along z together with the height change so that it slides
			// along its pitched view. If the height is already within range, diff is 0 and nothing
			// moves.
			float diff = (result - p0.y) / Mathf.Tan(Mathf.Abs(camera.transform.eulerAngles.x * Mathf.Deg2Rad));
			p0.z -= diff;
			p0.y = result;
			p0.x = p1.x;
			p1 = p0;
			camera.transform.localPosition = p1;
		}
	}
	
	void OnDragBegin(Vector2 orgPos)
	{
		App.EventMgr.Post (EventId.SceneDragBegin, null);
	}

	void OnDrag(Vector2 curPos, Vector2 deltaPos)
	{
		// worldOrg is the ground point under the finger now, and worldCur the one under it last
		// frame. Moving by their difference keeps the same ground point under the finger.
		Vector3 worldOrg = ScreenPos2XZPlane(curPos);
		Vector3 worldCur = ScreenPos2XZPlane(curPos - deltaPos);

		// While the city info menu is open, a drag closes it instead of panning.
		if (!App.GUIMgr.MainChrome.cityInfoMenu.Opened) {		
			MoveCameraTo (camera.transform.localPosition + (worldCur - worldOrg));
		}
		else
		{
			App.GUIMgr.MainChrome.CloseCityInfoView();
		}
	}
	
	void OnDragEnd(Vector2 curPos, Vector2 deltaPos)
	{			
		StartCoroutine(Inertia(curPos, deltaPos));
	}
	
	IEnumerator Inertia(Vector2 curPos, Vector2 deltaPos)
	{
		// Repeats the last drag step, scaling delta by 1 - 5·deltaTime per frame. At deltaTime
		// 0.02 the factor is 0.9, so a 20 pixel delta falls to 4 or less after 16 frames, and then
		// SceneDragEnd is posted.
		while(deltaPos.magnitude > 4)
		{
			OnDrag(curPos, deltaPos);
			deltaPos *= 1 - Time.deltaTime * 5; // speed reduce factor
			yield return null;
		}

		App.EventMgr.Post (EventId.SceneDragEnd, null);

		yield break;	
	}

	void OnPinch(Vector2 pos0, Vector2 delta0, Vector2 pos1, Vector2 delta1)
	{
		// Pans by the average of the two touches before zooming.
		OnDrag((pos0 + pos1) / 2, (delta0 + delta1) / 2);

		float length0 = (pos0 - pos1).magnitude;
		float length1 = (pos0 - delta0 - (pos1 - delta1)).magnitude;
		
		var p1 = camera.transform.localPosition;
		// length1 is the previous finger distance and length0 the current one. Spreading from 100
		// to 200 pixels halves the height, for example from 20 to 10, before clamping to
		// MinCameraY and MaxCameraY.
		float result = p1.y * (length1 / length0);
		result = Mathf.Clamp(result, MinCameraY, MaxCameraY);
		// Shifts z by the height change divided by the tangent of the pitch. At 45 degrees,
		// dropping from 20 to 10 in height moves z forward by 10.
		float diff = (result - p1.y) / Mathf.Tan(Mathf.Abs(camera.transform.eulerAngles.x * Mathf.Deg2Rad));
		p1.z -= diff;
		p1.y = result;

		MoveCameraTo (p1);
	}
	
	/// <summary>
	/// Transforms point on the screen to the point in XZ plane.
	/// </summary>
	/// <param name="screenPos">Screen position.</param>
	public Vector3 ScreenPos2XZPlane(Vector2 screenPos)
	{
		Plane plane = new Plane(Vector3.up, Vector3.zero);
		float dist = 0;
		Ray ray = camera.ScreenPointToRay(screenPos);
		
		// A ray that never reaches the plane, such as one pointing upward, logs an error and
		// yields Vector3.zero.
		if (plane.Raycast(ray, out dist))
		{
			return ray.GetPoint(dist);
		}
		else
		{
			Debug.LogError("Can't cast ");
		}
		
		return Vector3.zero;
	}
	

	
	// convert move direction to camera direction.
	public Vector3 LookAt(Vector3 position, Vector2 screenPos, float cameraHeight)
	{
		// Moves the camera horizontally by the gap between position and the ground point under
		// screenPos. It then scales the camera's offset from position by cameraHeight over the
		// current camera height to get the result.
		Vector3 desPoi = ScreenPos2XZPlane(screenPos);
		Vector3 moveDir = position - desPoi;
		moveDir.y = 0;
		Vector3 pos = camera.transform.localPosition + moveDir;
		Vector3 howPos = (pos - position) / camera.transform.localPosition.y * cameraHeight + position;
		return howPos;
	}
	
	public Vector3 MoveCameraTo(Vector3 newPos)
	{
		// The new position is applied first so that the corner rays below are cast from it.
		camera.transform.localPosition = newPos;

		float worldHeight = camera.pixelHeight;
		float worldWidth = worldHeight * camera.aspect;

		Vector2 screenRightTop = new Vector2(worldWidth, worldHeight);
		Vector2 screenLeftTop = new Vector2(0, worldHeight);
		Vector2 screenLeftBottom = new Vector2(0, 0);
		Vector2 screenCenter = new Vector2(worldWidth / 2, worldHeight / 2);

		Vector3 worldRightTop = ScreenPos2XZPlane(screenRightTop);
		Vector3 worldLeftTop = ScreenPos2XZPlane(screenLeftTop);
		Vector3 worldLeftBottom = ScreenPos2XZPlane(screenLeftBottom);
		Vector3 worldCenter = ScreenPos2XZPlane(screenCenter);
		
		// offsetX is the visible half-width at the top edge, and offsetZ the distance from the
		// ground centre to the top edge. offsetZ2 is how far the camera sits from the ground point
		// it looks at, so clamped z values keep that gap.
		float offsetX = worldRightTop.x - worldCenter.x;
		float offsetZ = worldRightTop.z - worldCenter.z;
		float offsetX2 = worldCenter.z - worldLeftBottom.z;
		float offsetZ2 = newPos.z - worldCenter.z;

		// Bounds are a rectangle of size centred on offset. A size of (100, 80) with a zero offset
		// allows x from -50 to 50 and z from -40 to 40.
		float left = -size.x / 2 + offset.x;
		float right = size.x / 2 + offset.x;
		float down = -size.y / 2 + offset.y;
		float up = size.y / 2 + offset.y;

		// If the left view edge is past the left bound, the camera is placed so the edge touches
		// it. With left = -50 and offsetX = 15, x becomes -35. The right bound is checked after
		// the left, so it wins when the view is wider than the area.
		if (worldLeftTop.x < left) 
		{
			newPos.x = left + offsetX;
		}

		if (worldRightTop.x > right)
		{
			newPos.x = right - offsetX;
		}

		if (worldRightTop.z > up) 
		{
			newPos.z = up - offsetZ + offsetZ2;
		}

		if (worldLeftBottom.z < down)
		{
			newPos.z = down + offsetX2 + offsetZ2;
		}

		// Applies the clamped position and announces the move.
		camera.transform.localPosition = newPos;

		App.EventMgr.Post (EventId.CameraMgrInteractiveHandled, null);

		return newPos;
	}
}
