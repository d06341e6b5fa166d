using UnityEngine;

/// <summary>
/// Start and Update have empty bodies, so this component adds no behavior.
/// </summary>
public class ConsoleMenuContent : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
