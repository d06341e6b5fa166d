/*
 * Moves an actor along a patrol graph. SetParentPath picks a start node, then CalcNewDirection
 * picks a random next node and sets the animation facing and the leg's duration. Update places the
 * actor by the milliseconds elapsed since the leg began. Once that reaches the duration, it makes
 * the end node the new start and starts another leg.
 */
using UnityEngine;

public class PatrolActorAIController : MonoBehaviour 
{

	/// <summary>
	/// Pi/8 (22.5 degrees), half of each 45-degree facing sector.
	/// </summary>
	const float angelOffset = (0.5f / 4.0f) * Mathf.PI;

	private PatrolPath parentPath;

    public PatrolNode currentStartNode;

    public PatrolNode currentEndNode;

    public float moveSpeed = 0.2f;				// m / s

	int nTimeStamp = 0;							// time flag

	int nStartTimeStamp = 0;					// start move time flag

	Vector3 currentDirection;

	int currentMoveTotalTime = 0;				// move total time

	static Vector3 rotateLeft = new Vector3(36, 0, 0);

	static Vector3 rotateRight = new Vector3(-36, 180, 0);

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( null == parentPath ||
			null == currentStartNode || 
			null == currentEndNode )
			return;


		// Speed is in metres per second and the timestamp in milliseconds, hence the 0.001.
		Vector3 nowPosition = currentStartNode.gameObject.transform.position + 
							(currentDirection * moveSpeed * nTimeStamp * 0.001f);

		gameObject.transform.position = nowPosition;

		if(nTimeStamp >= currentMoveTotalTime)
		{
			// move over, jump to next node to move

			currentStartNode = currentEndNode;

			CalcNewDirection();
		}
		else
		{
			// record now time
			nTimeStamp = System.Environment.TickCount - nStartTimeStamp;
		}
	}

	public void SetParentPath(PatrolPath path)
	{
		parentPath = path;

		if( null == currentStartNode )
		{
			currentStartNode = parentPath.GetRandomStartNode();
		}

		CalcNewDirection();
	}

	public void CalcNewDirection()
	{
		// set new end node
		currentEndNode = parentPath.GetRandomNextNode(currentStartNode);

		// reset time flag
		nStartTimeStamp = System.Environment.TickCount;
		nTimeStamp = 0;

		// With no next node, Update stops moving the actor because the end node is null.
		if( null == currentEndNode ||
			null == currentStartNode )
			return;
		
		// calc next directrion
		Vector3 aimDirection = currentEndNode.transform.position - currentStartNode.transform.position;

		// Facing uses only the horizontal angle from world forward.
		aimDirection.y = 0;
		aimDirection.Normalize();

		Vector3 targetDirection = Vector3.forward;

		float cosA = Vector3.Dot(aimDirection, targetDirection);

		float currentA = Mathf.Acos(cosA);

		string direction = "up";

		// The angle is unsigned and x decides the mirroring, so an aim of (1,0,0) at 90 degrees
		// plays "left" with rotateRight.
		Vector3 rotation = aimDirection.x <= 0 ? rotateLeft : rotateRight;


		if( currentA <= angelOffset )
		{
			direction = "up";
		}
		else if( currentA <= 1.5f / 4.0f * Mathf.PI )
		{
			direction = "leftup";
		}
		else if( currentA <= 2.5f / 4.0f * Mathf.PI )
		{
			direction = "left";
		}
		else if( currentA <= 3.5f / 4.0f * Mathf.PI )
		{
			direction = "leftdown";
		}
		else
		{
			direction = "down";
		}

		Animator animator = gameObject.GetComponentInChildren<Animator>();

		animator.gameObject.transform.localEulerAngles = new Vector3(rotation.x, rotation.y, rotation.z);

		animator.Play(direction);

		// calcu new move time
        currentDirection = (currentEndNode.gameObject.transform.position - currentStartNode.gameObject.transform.position).normalized;

		Vector3 tmpDirection = currentEndNode.gameObject.transform.position - currentStartNode.gameObject.transform.position;

		float distance = tmpDirection.magnitude;

		// Duration in milliseconds: 2 m at 0.2 m/s gives 10000.
		currentMoveTotalTime = (int)(distance * 1000 / moveSpeed);
	}
}
