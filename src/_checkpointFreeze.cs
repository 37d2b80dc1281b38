/*
 * When the checkpoint's extra actions run, freezes the tractor on the assigned object.
 */
using UnityEngine;

public class _checkpointFreeze : _checkpoint
{

	public GameObject toFreeze;

	public _checkpointFreeze ()
	{
	}
    
	public override void AdditionalActions()
	{
		toFreeze.GetComponent<_tractor>().Freeze (true);
	}
}
