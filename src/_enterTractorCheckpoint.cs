/*
 * Checkpoint for getting into the tractor. Activation copies mustCheck onto the tractor and clears
 * the message flag. While checks are required and the tractor reports both the back and the nests
 * checked, it shows the enter-tractor help message once. Completing the checkpoint turns the
 * tractor on and then runs the ExtraTractorActions hook, which subclasses may override.
 */
using UnityEngine;

public class _enterTractorCheckpoint : _checkpoint
{
	public bool displayedMessage;
	public string enterTractorMessage;
	public _hazardMessageSystem.hintMessageIcon enterTractorIcon;
    public bool mustCheck;


	public _enterTractorCheckpoint()
	{
	}

	// Use this for initialization
	void Start()
	{

	}
    
	public override void AdditionalActivate()
	{
		displayedMessage = false;

		GameObject tractor = GameObject.FindGameObjectWithTag("tractor");
		tractor.GetComponent<_tractor>().mustCheck = mustCheck;
	}

	public override void ChildUpdate()
	{
		if (mustCheck)
		{
			GameObject tractor = GameObject.FindGameObjectWithTag ("tractor");
			_tractor tractorScript = tractor.GetComponent<_tractor> ();
			if (tractorScript.playerCheckedBack && tractorScript.playerCheckedForNests) {
				if (!displayedMessage) {
					GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
					_hazardMessageSystem messageSystem = gameLogic.GetComponent<_hazardMessageSystem> ();
					// While another help message is showing, displayedMessage stays false, so the
					// message is tried again on the next update.
					if (!messageSystem.helpMessageDisplaying) {
						displayedMessage = true;
						gameLogic.GetComponent<_hazardMessageSystem>().DisplayHelpMessage (enterTractorMessage, enterTractorIcon);
					}
				}
			}
		}
	}
    
	public override void AdditionalActions()
	{
		GameObject tractor = GameObject.FindGameObjectWithTag("tractor");
		_tractor tractorScript = tractor.GetComponent<_tractor>();

		tractorScript.TurnOn();

        ExtraTractorActions();
	}

    public virtual void ExtraTractorActions()
    {
    }

    public virtual void ExtraTractorDestroy()
    {
    }
}
