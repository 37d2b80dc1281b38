/*
 * Base for trigger hazards. Unity's OnTriggerEnter is forwarded to the virtual OwnTriggerEnter, so
 * subclasses can replace the filtering; the default passes only player or quad contacts on to
 * OnTriggerEnterResponse. That response checks the inventory. With the needed item it calls the
 * HazardFix hook, uses one item, reports to _game and plays two sounds; otherwise it calls the
 * HazardEffect hook and LoseLife.
 */
using UnityEngine;

public abstract class _hazard : MonoBehaviour {

	public _game.ItemType itemNeeded;
	public bool destroyAfter;
	public _soundfx.soundFXType soundEffect;

	virtual public void Initialise ()
	{
	}

	void  OnTriggerEnter ( Collider other)
	{
		OwnTriggerEnter(other);
	}
	
	virtual public void OwnTriggerEnter ( Collider other)
	{
		if(other.CompareTag("mainPlayer") || other.CompareTag("quad"))
			OnTriggerEnterResponse(other);	
	}
	
	public void OnTriggerEnterResponse ( Collider _other   )    {
		GameObject go = GameObject.FindGameObjectWithTag("gameLogic");
		_inventory inv = go.GetComponent<_inventory>();
				
		if(inv.currentItem == itemNeeded){
			// An item counts if the inventory is not finite or still holds at least one.
			if(inv.FiniteAmount==false || inv.numItem>0){
				
				HazardFix ();
				inv.numItem--;
				
				if(destroyAfter){
					gameObject.SetActive(false);
				}
				_game gameMaster = go.GetComponent<_game>();
				gameMaster.HazardFixed(this);
				GameObject audioController = GameObject.FindGameObjectWithTag("audio");	
				audioController.GetComponent<_soundfx>().PlaySoundEffect(soundEffect);
				audioController.GetComponent<_soundfx>().PlaySoundEffect(_soundfx.soundFXType.checkpoint);
			}
			else{
				HazardEffect(_other);
				LoseLife(_other);
			}
		}
		else{
			HazardEffect(_other);
			LoseLife(_other);
		}
	}
	
	virtual public void LoseLife ( Collider other   )    {
		GameObject go = GameObject.FindGameObjectWithTag("gameLogic");
		_hud HUDScript = go.GetComponent<_hud>();
		HUDScript.LostALife();
	}
	
	virtual public void HazardEffect ( Collider other   )    {
	}
	
	virtual public void HazardFix ()
	{
	}
}
