using UnityEngine;
using System.Collections.Generic;

public class PatrolPath : MonoBehaviour 
{

	private List<PatrolNode> patrolNodeList = new List<PatrolNode>();

	private List<PatrolActorAIController> actorControllerList = new List<PatrolActorAIController>();

	// Use this for initialization
	void Start () 
	{
		// Only direct children are scanned, and each child contributes at most one node and one
		// actor.
		int nodeCount = gameObject.transform.childCount;

		for(int i = 0; i < nodeCount; i++) 
		{
			GameObject node = gameObject.transform.GetChild(i).gameObject;

			PatrolNode patrolNode = node.GetComponentInChildren<PatrolNode>();

			if( null != patrolNode )
				patrolNodeList.Add(patrolNode);
		

			PatrolActorAIController mPatrolActorAIController = 
				node.GetComponentInChildren<PatrolActorAIController>();
			
			
			if( null != mPatrolActorAIController )
			{
				actorControllerList.Add(mPatrolActorAIController);
			}
		}

		// Actors are attached once the node list is complete, so every actor picks its start
		// node from all nodes.
		foreach(PatrolActorAIController actorController in actorControllerList)
			actorController.SetParentPath(this);
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public PatrolNode GetRandomStartNode()
	{
		if( 0 == patrolNodeList.Count )
			return null;

		int nIndex = Random.Range(0, patrolNodeList.Count);

		return patrolNodeList[nIndex];
	}

	public PatrolNode GetRandomNextNode(PatrolNode nowNode)
	{
		if( null == nowNode )
			return null;

		int nLength = nowNode.nextNodes.Length;

		// A dead-end node yields null, which stops the actor there.
		if( 0 == nLength )
			return null;

		int nIndex = Random.Range(0, nLength);

		return nowNode.nextNodes[nIndex];
	}
}
