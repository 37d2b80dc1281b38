/*
 * Fence hazard that swaps between a broken model and a repaired one. Initialise shows the unfixed
 * fence and hides the fixed one, and HazardFix does the reverse.
 */
using UnityEngine;

public class _fenceHazard : _hazard
{
    public GameObject fixedFence;
    public GameObject unfixedFence;

    public _fenceHazard()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    public override void Initialise()
    {
        fixedFence.SetActive(false);
        // The unfixed model is optional; only the fixed one must be assigned.
        if (unfixedFence)
        {
            unfixedFence.SetActive(true);
        }

    }

    public override void HazardFix()
    {
        fixedFence.SetActive(true);
        if (unfixedFence)
        {
            unfixedFence.SetActive(false);
        }
    }
}
