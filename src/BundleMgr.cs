using UnityEngine;

/// <summary>
/// Empty component with no load logic of its own; asset loading goes through ResMgr.
/// </summary>
public class BundleMgr : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
