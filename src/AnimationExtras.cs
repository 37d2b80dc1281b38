using UnityEngine;

[RequireComponent (typeof (Animation))]
public class AnimationExtras : MonoBehaviour 
{
	private Animation Animation;

	private void Awake() 
	{
		Animation = GetComponent <Animation> ();
	}

	/// <summary>
	/// Advances enabled states by real time, so animations keep playing while Time.timeScale is
	/// zero.
	/// </summary>
	private void Update() 
	{
		foreach(AnimationState state in Animation)
		{
			if(state.enabled)
				state.time += Time.unscaledDeltaTime;
		}
	}
}
