/*
 * Cows end their route by notifying their _cow component instead of looping back.
 */
using UnityEngine;

public class _aiCowMoving : _aiMoving 
{
	public override void FinalWaypointAction ()
	{
		GetComponent <_cow>().ReachedFinalCheckpoint();
	}
}
