/*
 * Implements a cowpat hazard with three reactions. A player walking into it slips and gets a
 * particle effect and a hazard message. A quad driving through it sends an analytics event and
 * plays a splat sound, then plays a splat through the splat manager after a 0.2 second delay
 * counted in Update. A particle hitting it fixes it once: the inventory count drops, it may hide
 * itself, the game is told it is fixed and a sound plays.
 */
using UnityEngine;

public class _cowpat : _hazard 
{
    private float cowpatDelayTimer;
    private float maxCowpatDelay;
    private bool playCowpat;
    public bool hasCollided;

	// Use this for initialization
	void Start () 
    {
        cowpatDelayTimer = 0.0f;
        maxCowpatDelay = 0.2f;
        playCowpat = false;
	}
	
	// Update is called once per frame
	public void Update () 
    {
        if (playCowpat)
        {
            cowpatDelayTimer += Time.deltaTime;

            // Example: at 60 frames per second the splat fires about 12 frames after the hit. The
            // timer then resets so the next quad hit waits the full delay again.
            if (cowpatDelayTimer >= maxCowpatDelay)
            {
                cowpatDelayTimer = 0.0f;
                playCowpat = false;

                GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
                _splatManager splatManagerScript = gameLogic.GetComponent<_splatManager>();
                splatManagerScript.PlaySplat();
            }
        }
	}

    public override void HazardEffect(Collider other)
    {

        if (other.CompareTag("mainPlayer")) {
            Debug.Log("player slipped on cowpat");
            _player playerScript = other.GetComponent<_player>();
            playerScript.SlippedOnCowpat();

            // particle FX
            // cowpat slip
            GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
            Vector3 position = playerScript.transform.position;
            gameLogic.GetComponent<_particleEffects>().PlayParticleEffect(_particleEffects.particleType.cowpatSlip, position, transform.rotation);

            _hazardMessageSystem messageSystemScript = gameLogic.GetComponent<_hazardMessageSystem>();
            messageSystemScript.DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.cowpatSlip);
        }

        if (other.CompareTag("quad"))
        {
            Analytics.gua.sendEventHit("Hazard encountered", "quad hit cowpat", null, -1);
            playCowpat = true;

            GameObject audioScript = GameObject.FindGameObjectWithTag("audio");
            audioScript.GetComponent<_soundfx>().PlaySoundEffect(_soundfx.soundFXType.cowpatSplat);
        }

    }

	/// <summary>
	/// Only the player on foot loses a life; a quad hit passes nothing on to the base class.
	/// </summary>
	public override void LoseLife(Collider other) {
		if (other.CompareTag("mainPlayer")) {
			base.LoseLife(other);
		}
	}

    void OnParticleCollision(GameObject other)
    {
        

        if (!hasCollided)
        {
         
            GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
            _inventory inventoryScript = gameLogic.GetComponent<_inventory>();

            HazardFix();
          
            

            // Each fix uses up one unit of the held inventory item.
            inventoryScript.numItem--;
            if (destroyAfter)
            {
                gameObject.SetActive(false);
            }
            _game gameScript = gameLogic.GetComponent<_game>();
            gameScript.HazardFixed(this);

           
            GameObject audioObject = GameObject.FindGameObjectWithTag("audio");
            audioObject.GetComponent<_soundfx>().PlaySoundEffect(_soundfx.soundFXType.checkpoint);



            hasCollided = true;// needed so the particle system doesnt repeat this multiple times from various collision.
        }
        
    }

}
