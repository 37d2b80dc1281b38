/*
 * Scrolls a ScrollRect steadily from top to bottom, then jumps back to the top.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollingCreditsContent : MonoBehaviour 
{
	ScrollRect scroll;

	void Start () 
	{
		scroll = GetComponent <ScrollRect>();
		scroll.verticalNormalizedPosition = 1;
	}
	
	void Update ()
	{
		// At 0.03 per second, one full pass takes about 33 seconds.
		scroll.verticalNormalizedPosition -= Time.deltaTime * 0.03f;

		if (scroll.verticalNormalizedPosition < 0)
			scroll.verticalNormalizedPosition = 1;
	}
}
