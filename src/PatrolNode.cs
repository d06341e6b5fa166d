using UnityEngine;

/// <summary>
/// A waypoint; nextNodes are the nodes an actor may walk to from here.
/// </summary>
public class PatrolNode : MonoBehaviour 
{

    /// <summary>
    /// next nodes.
    /// </summary>
    public PatrolNode[] nextNodes;
    
    // Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}
}
