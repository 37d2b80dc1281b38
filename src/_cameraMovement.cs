/*
 * Drives a follow camera that sits at a rotated offset behind one of several target objects and
 * eases its yaw toward the target's heading. Changing the target, or entering or leaving the
 * reversed state, saves the current pose and starts a one-second blend. Update caches the look
 * point, FixedUpdate eases the reversal factor and LateUpdate moves the camera, all skipped while
 * disabled or once hasDied is set.
 */
using UnityEngine;

public class _cameraMovement : MonoBehaviour {

	static private _cameraMovement _instance;
	/// <summary>
	/// Finds the scene's instance on first access and caches it.
	/// </summary>
	static public _cameraMovement Instance{
		get{
			if(_instance == null)
				_instance = FindObjectOfType<_cameraMovement>();
			return _instance;
		}
	}

	public bool disabled;
	
	private float _reversalTween;
	public float reversalTween{
		get{
			return _reversalTween;
		}
		set{
			value = Mathf.Clamp01(value);
			// Restarts the blend only when the value moves onto or off exactly 1, e.g. 0.5 to 1 or
			// 1 to 0; other changes just store it.
			if(value == 1 != (_reversalTween == 1)){
				oldposition = transform.position;
				oldrotation = transform.localRotation;
				TweenTime = 0;
				_reversalTween = value;
				Update();
			}
			_reversalTween = value;
		}
	}
	private float reversalTweenSmoother;
	
	private float TweenTime = 1;
	
	private GameObject _target;
	public GameObject target{
		get{
			return _target;
		}
		set{
			_target = value;
			oldposition = transform.position;
			oldrotation = transform.localRotation;
			TweenTime = 0;
			// If the camera was reversed, this restarts the blend again from the same saved pose.
			reversalTween = 0;
		}
	}
	private Vector3 oldposition;
	private Quaternion oldrotation;
	
	private GameObject rotationPoint;
	
	float damping;
	
	public GameObject gameTarget;
	public GameObject gameCompleteTarget;
	public GameObject playerTarget;
	public GameObject playerRotationPoint;
	public GameObject atvTarget;
	public GameObject tractorTarget;
	void Start () {
		target = gameTarget;
		Initialise( );
		// Initialise already snapped the camera into place, so this cancels the blend started by
		// the target setter.
		TweenTime = 1;
	}
	
	public Vector3 positionOffset;
	public Vector3 lookAtOffset;
	public Vector3 rotationOffset;
	
	private Vector3 lookAt;
	
	private Quaternion currentRotation;
	private Quaternion rotation;

	public void Initialise () {
		disabled = false;
		rotation = Quaternion.Euler(rotationOffset);
		damping = 5.0f;

		// Only the target's yaw is used, so its pitch and roll do not tilt the camera.
		float wantedRotationAngle = target.transform.eulerAngles.y;
		Quaternion currentRotation = Quaternion.Euler (0, wantedRotationAngle, 0);
		currentRotation *= rotation;
		transform.position = targetPosition - (currentRotation * positionOffset);
		lookAt = targetPosition + lookAtOffset;
		transform.LookAt(lookAt);
		
	
	}

	public Vector3 targetTransform;
	void Update () 
	{
		if(!disabled && !_hud.Instance.hasDied){
			targetTransform = targetPosition;
			lookAt = targetPosition + lookAtOffset;
		}
	}

	/// <summary>
	/// Scales the target's local z by 1 - reversalTweenSmoother during a partial reversal, or
	/// negates it at 1; e.g. z 2 with smoother 0.5 gives 1. The target is moved briefly so its
	/// parent converts the point, then restored.
	/// </summary>
	private Vector3 targetPosition{
		get{
			float offsetZ = target.transform.localPosition.z;
			if(reversalTween < 1){
				offsetZ -= Mathf.Lerp(0, target.transform.localPosition.z, reversalTweenSmoother);
			}else{
				offsetZ *= -1;
			}
			Vector3 originalPos = target.transform.localPosition;
			Vector3 offsetPos = target.transform.localPosition;
			offsetPos.z = offsetZ;
			target.transform.localPosition = offsetPos;
			Vector3 returnPos = target.transform.position;
			target.transform.localPosition = originalPos;
			return returnPos;
		}
	}
	
	void FixedUpdate () {
		// Closes 10% of the remaining gap each fixed step.
		reversalTweenSmoother = Mathf.Lerp(reversalTweenSmoother, reversalTween, 0.1f);
	}
	void LateUpdate ()
	{
		if(!disabled && !_hud.Instance.hasDied){
			float wantedRotationAngle = transform.eulerAngles.y;
			float targetAngle = target.transform.eulerAngles.y;
			
			if(_reversalTween == 1){
				targetAngle += 180;
			}
			
			// Calculate the current rotation angles
			float currentRotationAngle = wantedRotationAngle;
			
			float t = Time.deltaTime * damping;
			// During a blend the yaw snaps, leaving the easing to the blend below.
			if(TweenTime < 1){
				t = 1;
			}
			// Damp the rotation around the y-axis
			wantedRotationAngle = Mathf.LerpAngle (currentRotationAngle, targetAngle, t);
			Quaternion currentRotation = Quaternion.Euler (0, wantedRotationAngle, 0);
			currentRotation *= rotation;
			
			
			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			Vector3 wanted_position = targetPosition - (currentRotation * positionOffset);
			
			if(TweenTime < 1)
			{
				// The blend lasts about one second; the rotation uses twice the rate and finishes
				// in half that.
				TweenTime += Time.deltaTime * 1;
				transform.position = Vector3.Lerp(oldposition, wanted_position, TweenTime);
				
				transform.LookAt(targetPosition + lookAtOffset);
				
				transform.localRotation = Quaternion.Slerp(oldrotation, transform.localRotation, TweenTime*2);
				
			}
			else
			{
				TweenTime = 1;
				transform.position = wanted_position;
				transform.LookAt(lookAt);
			}
		}
	}
	
	public void SetPlayerAsTarget()
	{
		target = playerTarget;
	}
	
	public void SetATVAsTarget()
	{
		target = atvTarget;
	}
	
	public void SetTractorAsTarget()
	{
		target = tractorTarget;
	}
	
	public void SetGameAsTarget()
	{
		target = gameTarget;
		// Cancels the setter's blend so the switch is immediate.
		TweenTime = 1;
	}
	
	public void SetGameCompleteAsTarget()
	{
		target = gameCompleteTarget;
		TweenTime = 1;
	}
	
 
}
