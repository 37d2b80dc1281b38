/*
 * Sits on a fence wire or handle. A collision with the player goes to the parent _electricFence as
 * a wire hit or a handle hit, depending on isWire, and quad collisions do nothing.
 */
using UnityEngine;

public class _electricFencePart : MonoBehaviour
{
    public bool isWire;
    
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnCollisionEnter(Collision other)
	{
		Collider obj = other.collider;

		if (obj.CompareTag("mainPlayer"))
		{
            _electricFence fenceScript = GetComponentInParent<_electricFence>();
		    if (isWire)
		    {
		        fenceScript.PlayerHitWire();
		    }
		    else
		    {
		        fenceScript.PlayerHitHandle();
		    }
		    
		}
        else if (obj.CompareTag("quad"))
        {
        }
	}
}
