/*
 * Fixing this hazard turns the fixed railings on and the unfixed railings off through their
 * _bridgeRailings components.
 */
using UnityEngine;

public class _RailingsHazard : _hazard 
{
	public GameObject fixedRailings;
	public GameObject unfixedRailings;
	

	void Start () {
	}
	
	public override void HazardFix ()
	{
		_bridgeRailings railings = fixedRailings.GetComponent <_bridgeRailings>();
		railings.TurnOn(true);
		railings = unfixedRailings.GetComponent<_bridgeRailings>();
		railings.TurnOn(false);
	}

}
