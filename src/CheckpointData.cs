using UnityEngine;


/// <summary>
/// Serializable inspector entry pairing a _checkpoint with a flag for activating it on startup.
/// </summary>
[System.Serializable]
public class CheckpointData
{
	public _checkpoint Checkpoint;
	public bool		 ActivateOnStartup;
}
