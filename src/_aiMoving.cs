/*
 * Drives a NavMeshAgent through the waypoints array in order. Initialise sends the agent to the
 * first entry. Each entered trigger tagged waypoint whose ID equals currentWaypoint advances to
 * the next entry, and after the last one FinalWaypointAction runs, looping back to the start by
 * default. Initialise must run first, through startOnStart or an outside call, because agent is
 * only set there.
 */
using UnityEngine;

using UnityEngine.AI;

public class _aiMoving : MonoBehaviour 
{
	public Transform[] waypoints;
	public int startWaypoint;
	
	NavMeshAgent agent;

	public bool startOnStart;

	/// <summary>
	/// Holds a waypoint's ID, while waypointIndex holds its array position; the two differ unless
	/// IDs match positions.
	/// </summary>
	public int currentWaypoint; // when a waypoint is reached, this is set to the next waypoint
	/// <summary>
	/// Remembers the ID just reached, so re-entering the same trigger does not advance twice.
	/// </summary>
	int currentlyCollidingWith;
	int waypointIndex;

	void Start()
	{
		foreach(Transform waypoint in waypoints)
		{
			waypoint.GetComponent <Renderer>().enabled = false;
		}

		if(startOnStart)
		{
			Initialise ();
		}
	}

    public void Initialise ()
	{
        waypointIndex = 0;
        agent = GetComponent<NavMeshAgent>();
        startWaypoint = waypoints[0].GetComponent<_waypointID>().ID;
        agent.SetDestination(waypoints[0].position);
        currentWaypoint = startWaypoint;
        currentlyCollidingWith = -1;
    }

	void SetNextWaypoint ()
	{
		waypointIndex++;
        if (waypointIndex >= waypoints.Length)
			FinalWaypointAction ();
		else 
		{
			currentWaypoint = waypoints[waypointIndex].GetComponent<_waypointID> ().ID;
			agent.SetDestination(waypoints[waypointIndex].position);
		}
	}

    public void OnTriggerEnter(Collider other) 
    {
		if (other.CompareTag ("waypoint"))
        {
			int newWaypoint = other.GetComponent <_waypointID>().ID;
			if(currentlyCollidingWith != newWaypoint)
			{
				if(newWaypoint == currentWaypoint)
				{
					currentlyCollidingWith = newWaypoint;
					SetNextWaypoint ();
				}
			}
		}
	}

	public virtual void FinalWaypointAction()
	{
		currentWaypoint = startWaypoint;
		waypointIndex = 0;
		agent.SetDestination(waypoints[waypointIndex].position);
	}

	public void Pause()
	{
		agent.Stop();
	}

	public void Reset()
	{
		currentWaypoint = 0;
		
		if(agent != null)
			agent.Stop ();
	}
}
