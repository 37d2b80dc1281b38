/*
 * A gorse hazard that harms only while its live model is shown. Touching it with the needed item
 * uses one item, reports the fix, plays its sound and swaps to the dead model. Touching it without
 * one shows the gorse message and costs a life, and a one-second cooldown in Update then blocks
 * further harm.
 */
using UnityEngine;

public class _gorseHazard : _hazard {

	public GameObject liveGorse;
	public GameObject deadGorse;
	
	bool cooldown;
	float cooldownTimer;
	float maxCooldown;
	
	/// <summary>
	/// Must run before any trigger: maxCooldown is only set here, and at its default of zero the
	/// cooldown would clear on the next Update.
	/// </summary>
	override public void Initialise ()
	{
		cooldown = false;
		cooldownTimer = 0f;
		maxCooldown = 1f;
		
		liveGorse.SetActive(true);
		deadGorse.SetActive(false);
	}
	
	public void  Update ()
	{
		if(cooldown){
			cooldownTimer += Time.deltaTime;
			if(cooldownTimer >= maxCooldown){
				cooldown = false;
				cooldownTimer = 0f;
			}
		}
	}
	
	override public void OwnTriggerEnter ( Collider other)
	{
		// Once KillGorse has hidden the live model, later contacts do nothing.
		if(liveGorse.activeSelf){
			GameObject go = GameObject.FindGameObjectWithTag("gameLogic");
			_inventory inv = go.GetComponent<_inventory>();
			
			if(other.CompareTag("mainPlayer") || other.CompareTag("quad")){
				if(inv.currentItem == itemNeeded){
					if(inv.FiniteAmount == false || inv.numItem > 0){
						inv.numItem--;
						if(destroyAfter){
							gameObject.SetActive(false);
						}
						_game gameMaster = go.GetComponent<_game>();
						gameMaster.HazardFixed(this);
						GameObject audioController = GameObject.FindGameObjectWithTag("audio");	
						audioController.GetComponent<_soundfx>().PlaySoundEffect(soundEffect);
						KillGorse ();	
					}
					else{
						if(cooldown == false){
							GameObject hmSys = GameObject.FindGameObjectWithTag("gameLogic");
							hmSys.GetComponent<_hazardMessageSystem>().DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.gorse);
							LoseLife(other);
							cooldown = true;
						}
					}
				}
				else{
					if(cooldown == false){
						GameObject hmSys = GameObject.FindGameObjectWithTag("gameLogic");
						hmSys.GetComponent<_hazardMessageSystem>().DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.gorse);
						LoseLife(other);
						cooldown = true;
					}
				}
			}
		}
	}
	
	public void KillGorse ()
	{
		liveGorse.SetActive(false);
		deadGorse.SetActive(true);	
	}
}
