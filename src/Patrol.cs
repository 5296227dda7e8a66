/*
 * Sends a NavMeshAgent through the points in order, wrapping back to the first. It moves on once
 * within 0.5 units of the current target and stays idle if there are no points.
 */
using UnityEngine;
using UnityEngine.AI;

public class Patrol : MonoBehaviour
{
	public Transform[] points;
	private int destPoint = 0;
	private NavMeshAgent agent;

	void Start ()
	{
		agent = GetComponent<NavMeshAgent> ();
		agent.autoBraking = false;
		GotoNextPoint ();
	}

	void GotoNextPoint()
	{
		if (points.Length == 0)
			return;

		agent.destination = points[destPoint].position;
		destPoint = (destPoint + 1) % points.Length;
	}

	void Update ()
	{
		if (!agent.pathPending && agent.remainingDistance < 0.5f)
			GotoNextPoint();
	}
}
