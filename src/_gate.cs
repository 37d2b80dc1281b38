/*
 * Rotates a gate about the vertical axis between closedAngle and openAngle, either at once or by
 * easing a little each frame. OpenGate and CloseGate only switch which animation flag is on.
 * Update then moves the rotation and, once it is within one degree of the target, clears the flag
 * and sets isOpen. OnOpen fires when an opening starts and OnClose when a closing ends.
 */
using UnityEngine;

public class _gate : MonoBehaviour {

	public float closedAngle;
	public float openAngle;
	public bool isOpen;
	public float speed;
	
	private bool closedAnimPlaying;
	private bool openAnimPlaying;
	
	[System.NonSerialized]
	public bool defaultOpen;

	void  Awake ()
	{
		// Captures the inspector value before any call can change isOpen.
		defaultOpen = isOpen;
	}

	void  Start ()
	{
		closedAnimPlaying = false;
		openAnimPlaying = false;
	}

	void  Update ()
	{
		if(openAnimPlaying)
		{
			float currentAngle = transform.rotation.eulerAngles.y;
			// Each frame covers a fraction deltaTime*speed of the remaining arc, clamped to 1: at
			// speed 5 and 0.02 s frames, a 90 degree gap shrinks to 81 degrees.
			float endAngle = Mathf.LerpAngle(currentAngle, openAngle, Time.deltaTime * speed);
			
			Quaternion newRotation = Quaternion.Euler(0, endAngle, 0);
			transform.rotation = newRotation;
			
			if( Equals(endAngle, openAngle) ){
				openAnimPlaying = false;
				isOpen = true;	
			}
		}
		
		if(closedAnimPlaying)
		{	
			float currentAngle = transform.rotation.eulerAngles.y;
			float endAngle = Mathf.LerpAngle(currentAngle, closedAngle, Time.deltaTime * speed);
			
			Quaternion newRotation = Quaternion.Euler(0, endAngle, 0);
			transform.rotation = newRotation;
			
			if( Equals(endAngle, closedAngle) ){
				OnClose();
				closedAnimPlaying = false;
				isOpen = false;
			}
		}
	}

	public void  OpenGate()
	{
		// isOpen only changes when an animation ends, so this test also lets a gate reverse
		// partway through closing.
		if(!isOpen || closedAnimPlaying)
		{
			OnOpen();
			
			openAnimPlaying = true;
			closedAnimPlaying = false;
		}
	}

	public void  InstantlyOpenGate()
	{
		transform.eulerAngles = new Vector3(0, openAngle, 0);
		isOpen = true;
		
		openAnimPlaying = false;
		closedAnimPlaying = false;
	}

	public void  CloseGate()
	{
		if(isOpen || openAnimPlaying)
		{
			closedAnimPlaying = true;
			openAnimPlaying = false;
		}
	}

	public void  InstantlyCloseGate()
	{
		transform.eulerAngles = new Vector3(0, closedAngle, 0);
		isOpen = false;
		
		openAnimPlaying = false;
		closedAnimPlaying = false;
	}

	bool Equals ( float firstAngle  ,   float secondAngle    )    {
		
		bool returnValue = false;
		
		// DeltaAngle wraps around, so 359.5 and 0 differ by 0.5 and count as equal.
		float tempValue = Mathf.Abs( Mathf.DeltaAngle( firstAngle, secondAngle ) );
		
		if(tempValue < 1.0){
			returnValue = true;	
		}
		
		return returnValue;
	}

	public virtual void OnClose()
	{
	}

	public virtual void OnOpen ()
	{
	}
}
