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
	/// Adds to enabled states the real time that the Animation's own advance by game time misses,
	/// so animations keep playing while Time.timeScale is zero.
	/// </summary>
	private void Update() 
	{
		foreach(AnimationState state in Animation)
		{
			if(state.enabled)
				state.time += Time.unscaledDeltaTime - Time.deltaTime;
		}
	}
}
