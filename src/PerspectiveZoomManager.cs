/*
 * Produces a tilt parallax: each frame it averages the last ten accelerometer readings and moves
 * each target's local x and y away from its starting position, in proportion to its depth and
 * offsetRate. Start records positions and depths before any Update, and it skips null targets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 透视缩放管理器。
/// </summary>
public class PerspectiveZoomManager : MonoBehaviour {
	const int AccCacheCount = 10;
	/// <summary>
	/// 作用对象，本身是世界中的前视图左视图右视图普通视图
	/// </summary>
	public Transform[] targets;
	/// <summary>
	/// 偏移系数
	/// </summary>
	public float offsetRate;
	[Range(-1, 1)]
	public float x;
	[Range(-1, 1)]
	public float y;
	
	private List<PerspectiveZoomItem> items;
	private Vector3[] accCache = new Vector3[AccCacheCount];
	private int accIndex = 0;

	class PerspectiveZoomItem {
		public Transform target;
		public Vector3 originLocalPosition;
		public float zDis;
	}

	void Start () {
		items = new List<PerspectiveZoomItem>();
		foreach (var target in targets) {
			if (target != null) {
				PerspectiveZoomItem item = new PerspectiveZoomItem();
				item.target = target;
				item.originLocalPosition = target.localPosition;
				// The depth is the target's z in this object's local space minus this object's own
				// local z.
				item.zDis = transform.worldToLocalMatrix.MultiplyPoint(target.position).z - this.transform.localPosition.z;
				items.Add(item);
			}
		}
	}
	void Update () {
		Vector3 g = Input.acceleration;
		accIndex++;
		if (accIndex >= AccCacheCount) {
			accIndex = 0;
		}
		accCache[accIndex] = g;
		Vector3 gSum = Vector3.zero;
		for (int i = 0; i < AccCacheCount; i++) {
			gSum += accCache[i];
		}
		// Slots start at zero, so the average ramps up over the first ten frames.
		gSum /= AccCacheCount;
		x=gSum.x;
		y=gSum.z;
		foreach (var item in items) {
			Vector3 pos = item.target.localPosition;
			// For example, with zDis 2, offsetRate 0.5 and x 0.4, the target sits 0.4 from its
			// original x.
			pos.x = item.originLocalPosition.x + item.zDis * offsetRate * x;
		    pos.y = item.originLocalPosition.y + item.zDis * offsetRate * y;
			item.target.localPosition = pos;
		}
	}

}
