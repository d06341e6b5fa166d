/*
 * Places edge blocks on a one-cell ring just outside a block grid, and only where the camera can
 * see them. Start sizes the grid from the map's hex tile size. Each frame RefreshBlocks checks the
 * padded visible area. When that area changes, it returns blocks outside it to the pool. It then
 * spawns pooled copies of edgeBlock for ring cells that have no block yet.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapEdge : MonoBehaviour {
	public GameObject invisRoot;
	public MapView mapView;
	public GameObject edgeBlock;
	public int blockSize = 1;

	/// <summary>
	/// World coordinates used in place of index times blockSize for blocks in the max column and
	/// max row.
	/// </summary>
	public float xMax = 886.784f;
	public float yMax = 768f;

	public Vector3 offset;

	private int blockGridWidth;
	private int blockGridHeight;

	/// <summary>
	/// Ring indices, one step outside the grid's 0 to width-1 and 0 to height-1 cells; Start sets
	/// them to -1 and to the grid width and height.
	/// </summary>
	private int xMinIdx;
	private int xMaxIdx;
	private int yMinIdx;
	private int yMaxIdx;

	public float xMin = 0f;
	public float yMin = 0f;

	private Dictionary<IntVector2, GameObject> blocks =
		new Dictionary<IntVector2, GameObject>();
	private IntRect curVisArea = new IntRect();

	private GameObjectPool pool;

	void Start () {
		pool = new GameObjectPool(invisRoot);

		// For example, a HexTileWidth of 1.5 with blockSize 1 gives 768 columns, so xMaxIdx is
		// 768.
		blockGridWidth = Mathf.FloorToInt(
			512 * mapView.Layout.HexTileWidth / blockSize);
		blockGridHeight = Mathf.FloorToInt(
			512 * mapView.Layout.HexTileHeight / blockSize);

		xMinIdx = -1;
		xMaxIdx = blockGridWidth;
		yMinIdx = -1;
		yMaxIdx = blockGridHeight;
	}
	
	// Update is called once per frame
	void Update () {
		RefreshBlocks();
	}


	IntRect GetVisibleArea() {
		// Pads the area by 3 blocks on each side so blocks appear before they scroll into view:
		// with visRect x 10.4 and width 20.2 at blockSize 1, the area is x 7, w 27.
		int PREPARE = 3;
		Rect visRect = mapView.Layout.VisibleRect(mapView.MapCamera);
		return new IntRect {
			x = (Mathf.FloorToInt(visRect.x / blockSize) - PREPARE),
			y = (Mathf.FloorToInt(visRect.y / blockSize) - PREPARE),
			w = (Mathf.CeilToInt( visRect.width / blockSize) + 2 * PREPARE),
			h = (Mathf.CeilToInt(visRect.height / blockSize) + 2 * PREPARE)
		};
	}

	List<IntVector2> GetVisibleBlocks(IntRect visibleArea) {
		List<IntVector2> blocksRendered = new List<IntVector2>();
		for (int y = visibleArea.y; y < visibleArea.y + visibleArea.h; ++y) {
			for (int x = visibleArea.x; x < visibleArea.x + visibleArea.w; ++x) {
				// Only ring cells are kept, so the list is empty while the view is away from every
				// edge.
				if (x == xMinIdx || x == xMaxIdx || y == yMinIdx || y == yMaxIdx) {
					IntVector2 crd = new IntVector2();
					crd.x = x;
					crd.y = y;
					blocksRendered.Add(crd);
				}
			}
		}

		return blocksRendered;

	}

	Vector3 GetBlockPosition(IntVector2 coord) {
		float xx = coord.x * blockSize;
		// Ring indices snap to the exact boundary coordinate, and other indices use their grid
		// multiple.
		if (coord.x == xMinIdx) {
			xx = xMin;
		} else if (coord.x == xMaxIdx) {
			xx = xMax;
		}

		float yy = coord.y * blockSize;
		if (coord.y == yMinIdx) {
			yy = yMin;
		} else if (coord.y == yMaxIdx) {
			yy = yMax;
		}

		return new Vector3(xx, 0, yy) + offset;
	}

	void RefreshBlocks() {
		IntRect visibleArea = GetVisibleArea();
		// Unchanged areas skip all pool work.
		if (visibleArea == curVisArea) {
			return;
		}

		curVisArea = visibleArea;

		List<IntVector2> blocksRendered = GetVisibleBlocks(curVisArea);

		if (blocks.Count > 0) {
			// Keys are gathered first and removed afterwards, because removing from a Dictionary
			// while enumerating it throws.
			List<IntVector2> blocksRecyled = new List<IntVector2>();
			foreach (KeyValuePair<IntVector2, GameObject> kvp in blocks) {
				if (!curVisArea.Contains(kvp.Key)) {
					// Unity's bool test is false for destroyed objects, so those are not pooled,
					// but their keys are still dropped.
					if (kvp.Value) {
						pool.RecycleGo(edgeBlock.name, kvp.Value);
					}
					blocksRecyled.Add(kvp.Key);
				}
			}
			foreach (IntVector2 key in blocksRecyled) {
				blocks.Remove(key);
			}
		}

		if (blocksRendered.Count > 0) {
			foreach (IntVector2 key in blocksRendered) {
				if (!blocks.ContainsKey(key)) {
					GameObject block = pool.SpawnGo(edgeBlock);
					blocks.Add(key, block);

					// Parenting comes before localPosition, so the position is relative to this
					// object.
					Utils.AddChildAndReset(gameObject, block, false, true);
					block.transform.localPosition = GetBlockPosition(key);
				}
			}
		}
	}
}
