/*
 * Turns on each GameObject listed in UnhideTargets once, when this component wakes.
 */
using UnityEngine;


public class AutoUnhide : MonoBehaviour 
{
    public GameObject[] UnhideTargets;

	private void Awake() 
    {
        foreach (GameObject Target in UnhideTargets)
            Target.SetActive(true);
	}
}
