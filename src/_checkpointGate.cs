using UnityEngine;

public class _checkpointGate : _checkpoint
{

	public GameObject gate;
	public GameObject[] extraGates;

	public _checkpointGate ()
	{
	}
    
	public override void AdditionalActions()
	{
		if (requirementsMet) {

			//open or close gate
			_gate gateScript = gate.GetComponent<_gate> ();
			ChangeGate (gateScript);
			foreach (GameObject go in extraGates) {
				gateScript = go.GetComponent<_gate> ();
				ChangeGate (gateScript);
			}

		}
	}

	//function to handle opening or closing the gate
	private void ChangeGate(_gate _gateScript)
	{
		//open or close gate
        if (_gateScript.isOpen)
        {
			_gateScript.CloseGate ();
		}
        else
        {
			_gateScript.OpenGate ();
		}
	}
}
