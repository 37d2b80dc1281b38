/*
 * Subclass of _level whose Start, Update, ExtraInitialise and AdditionalDeactivate bodies run no
 * code.
 */
using UnityEngine;

public class _levelSix : _level
{
	void Start () {
	}
	
	void Update () {
	}

	public override void ExtraInitialise()
	{
	}

	public override void AdditionalDeactivate()
	{
	}
}
