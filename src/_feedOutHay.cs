/*
 * When the checkpoint is completed, activates every hay object and starts each listed cow walking
 * along its path.
 */
using UnityEngine;

public class _feedOutHay : _checkpoint
{

    public GameObject[] hay;
    public _level levelLink;
	public bool destroyHay;

	public GameObject[] cows;

	public _feedOutHay ()
	{
	}
    
	public override void AdditionalActions()
	{
        foreach (GameObject go in hay)
        {
            go.SetActive(true);
        }

		foreach (GameObject go in cows)
		{
			go.GetComponent<_cow>().StartPathfinding();
		}
	}
}
