/*
 * A pothole hazard with a two-second cooldown. HazardEffect trips the player into a ragdoll or
 * jolts a moving quad. It starts the cooldown whatever collider triggered it, and further hits are
 * ignored while it runs. When the cooldown ends, Update clears the ignore flag that a quad hit set
 * on the quad.
 */
using UnityEngine;

public class _pothole : _hazard
{
    public bool coolingDown;
    public float cooldownTimer, maxCooldown;

	// Use this for initialization
	void Start ()
    {
        cooldownTimer = 0;
        coolingDown = false;
        maxCooldown = 2.0f;
	}
	
	// Update is called once per frame
	public void Update ()
    {
        if (coolingDown){
            cooldownTimer += Time.deltaTime;
            if (cooldownTimer >= maxCooldown){
                coolingDown = false;
                cooldownTimer = 0;
                
                GameObject quadLink = GameObject.FindGameObjectWithTag("quad");
                _atv quad = quadLink.GetComponent<_atv>();
                quad.ignore = false;
            }
        }
	}

    public override void HazardEffect(Collider other)
    {
        if (!coolingDown){
            GameObject gameLink = GameObject.FindGameObjectWithTag("gameLogic");
            _hazardMessageSystem message = gameLink.GetComponent<_hazardMessageSystem>();
            // This is set before the tag checks, so a collider matching neither tag still blocks
            // the pothole for maxCooldown.
            coolingDown = true;
            if (other.CompareTag("mainPlayer"))
            {
                    _player marshall = other.GetComponent<_player>();
                    marshall.HitPotholeEffect();

                    message.DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.potholeTrip);
            }
            // A quad moving at 0.01 or slower is not jolted.
            if (other.CompareTag("quad") && other.GetComponent<_atv>().speed > 0.01f)
            {
                _atv quad = other.GetComponent<_atv>();
                quad.HitPothole(transform.position);

                quad.ignore = true;
            }
        }
        
    }


}
