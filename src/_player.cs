/*
 * Runs the on-foot player's hazard reactions as a small timed state machine. Initialise wires this
 * object into the camera, tractor, game logic, quad, hose and shared movement objects, then
 * deactivates it. Update counts down each non-Active state and hands control back when it expires.
 * Pothole and cow-kick hits go through Ragdoll, which gives the body to physics and freezes input
 * and camera. A cowpat slip switches state directly, and an electric fence only teleports the
 * player and plays an effect. Input is frozen and restored through the _playerMovement on the
 * object tagged sharedPlayer.
 */
using UnityEngine;

public class _player : MonoBehaviour
{
    #region New Player Implementation

    /// <summary>
    /// Update only acts on the non-Active states. Kicked leads to OnGround and then to Active,
    /// Slipped returns straight to Active, and Ragdolled returns through Unragdoll.
    /// </summary>
    public enum PlayerState{
        Active = 0,
        Ragdolled = 1,
        Kicked = 2,
        OnGround = 3,
        Slipped = 4,
    }
    public PlayerState currentState;

    /// <summary>
    /// Each timer counts up in Update while its state is current. It is zeroed when it reaches the
    /// matching duration that Initialise sets.
    /// </summary>
    private float ragdollTimer;
    private float ragdollDuration;
    private float kickedTimer;
    private float kickedDuration;
    private float onGroundTimer;
    private float onGroundDuration;

    private float slippedTimer;
    private float slippedDuration;

    #endregion New Player Implementation

    //public flags
    public bool CanGetOnQuad;

    //public links
    public GameObject cameraTarget;

    //private flags
    private bool canPlayPlayerCollisionSound;

    /// <summary>
    /// Found in Start, which Unity runs on the first frame the component is enabled. Ragdoll,
    /// Unragdoll and the slip and kick handlers use it to switch input on and off.
    /// </summary>
    GameObject sharedPlayer;

    /// <summary>
    /// Where Unragdoll teleports the player once the ragdoll ends. Vector3.zero means no position
    /// is pending.
    /// </summary>
    Vector3 safePosition;

    // Use this for initialization
    void Start()
    {
        sharedPlayer = GameObject.FindGameObjectWithTag("sharedPlayer");
    }

    /// <summary>
    /// Resets state and durations, then registers this player with each scene system it finds by
    /// tag; every lookup expects the tagged object and its component to exist. The object is
    /// deactivated at the end, so Update and collisions do nothing until something enables it
    /// again.
    /// </summary>
    public void Initialise(){
        currentState = PlayerState.Active;
        ragdollTimer = 0.0f;
        ragdollDuration = 3.0f;
        kickedTimer = 0.0f;
        kickedDuration = 1.5f; // time to kick away as well as getting up
        onGroundTimer = 0.0f;
        onGroundDuration = 2.0f;
        slippedTimer = 0.0f;
        slippedDuration = 2.0f;

        GameObject cameraLink = GameObject.FindGameObjectWithTag("MainCamera");
        cameraLink.GetComponent<_cameraMovement>().playerTarget = cameraTarget;
        cameraLink.GetComponent<_cameraMovement>().Initialise();

        // Build links to components
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;


        //this is lazy, and probably can have a better link built
        GameObject tractorLink = GameObject.FindGameObjectWithTag("tractor");
        tractorLink.GetComponent<_tractor>().Initialise(gameObject);

        GameObject gameLink = GameObject.FindGameObjectWithTag("gameLogic");
        gameLink.GetComponent<_game>().SetPlayerForLevels(this);

        GameObject quadLink = GameObject.FindGameObjectWithTag("quad");
        quadLink.GetComponent<_atv>().mainPlayer = gameObject;

        _hoseTest.Instance.player = gameObject;

        GameObject sharedPlayerLink = GameObject.FindGameObjectWithTag("sharedPlayer");
        _playerMovement sharedPM = sharedPlayerLink.GetComponent<_playerMovement>();
        sharedPM.playerRigidbody = GetComponent<Rigidbody>();
        sharedPM.playerAnimator = GetComponent<Animator>();
        sharedPM.player = gameObject;

        gameObject.SetActive(false);
    }

    void Update()
    {
        if (currentState == PlayerState.Ragdolled)
        {
            ragdollTimer += Time.deltaTime;

            // The timer is cleared before Unragdoll runs. If the player has died, Unragdoll
            // returns early and the state stays Ragdolled, so this branch fires again after
            // another ragdollDuration.
            if (ragdollTimer >= ragdollDuration)
            {
                ragdollTimer = 0.0f;
                Unragdoll();
            }
        }
        else if (currentState == PlayerState.Kicked)
        {
            kickedTimer += Time.deltaTime;

            // After 1.5 s a stars effect plays and the player moves to OnGround. Control comes
            // back only after a further 2 s there.
            if (kickedTimer >= kickedDuration)
            {
                kickedTimer = 0.0f;
                GameObject gameLink = GameObject.FindGameObjectWithTag("gameLogic");
                gameLink.GetComponent<_particleEffects>().PlayParticleEffect(_particleEffects.particleType.stars, transform.position, transform.rotation);
                currentState = PlayerState.OnGround;
                
            }
        }
        else if (currentState == PlayerState.OnGround){
            onGroundTimer += Time.deltaTime;

            if (onGroundTimer >= onGroundDuration)
            {
                onGroundTimer = 0.0f;
                TurnOffKickedByCowEffect();
                currentState = PlayerState.Active;
            }
        }
        else if (currentState == PlayerState.Slipped){
            slippedTimer += Time.deltaTime;
            if (slippedTimer >= slippedDuration)
            {
                slippedTimer = 0.0f;
                TurnOffSlippedOnCowpat();
                currentState = PlayerState.Active;
            }
        }
    }

    private void OnTriggerEnter(Collider _other)
    {

        // Every trigger entered is passed to the game logic along with the current position.
        // _game.IsDrowned decides whether it counts.
        _game.Instance.IsDrowned(transform.position, _other);
    }

    //if i wanted to get really particular with the player state, could be built into the ragdoll state
    void OnCollisionEnter(Collision _other)
    {
        // Ragdoll sets this flag, so only the first collision after each ragdoll plays the thud,
        // however many contacts follow.
        if (canPlayPlayerCollisionSound){
            canPlayPlayerCollisionSound = false;
            GameObject audioLink = GameObject.FindGameObjectWithTag("audio");
            audioLink.GetComponent<_soundfx>().PlaySoundEffect(_soundfx.soundFXType.bodyThud);
        }
    }

    public void HitPotholeEffect()
    {
        //set ragdoll force
        Vector3 _direction = gameObject.transform.forward;
        // The force is 5000 along the player's facing direction, and Ragdoll applies it with
        // AddForce's default force mode.
        float _force = 5000f;
        Vector3 _Force = _direction * _force;
        Ragdoll(_Force);
    }

    public void HitElectricFenceEffect(){
        // Example: a player facing +Z at (0,0,0) ends at (0,1,-2), two metres back along its
        // facing and one metre up. This is a teleport of the transform, not a force.
        Vector3 pushBack = gameObject.transform.forward * -1.0f; //back in the direction thats driven
        pushBack *= 2f; //metres
        Vector3 knockBack = gameObject.transform.position + pushBack;
        knockBack.y += 1f; //metres up to avoid going through terrain
        gameObject.transform.position = knockBack;

        GameObject gameLink = GameObject.FindGameObjectWithTag("gameLogic");
        _particleEffects particle = gameLink.GetComponent<_particleEffects>();
        particle.PlayParticleEffect(_particleEffects.particleType.shocked, transform.position, transform.rotation);
        //play effect to show his sorry ass
    }

    /// <summary>
    /// Disables input and camera movement before pushing the rigidbody and starting _ragdoll, and
    /// Unragdoll undoes each of these steps. The state is set last, which starts the
    /// ragdollDuration countdown in Update.
    /// </summary>
    public void Ragdoll(Vector3 _force){

        // freeze the player movement and reset the hands
        canPlayPlayerCollisionSound = true;
        sharedPlayer.GetComponent<_playerMovement>().DisableInput(true);

        GameObject cameraLink = GameObject.FindGameObjectWithTag("MainCamera");
        _cameraMovement _cam = cameraLink.GetComponent<_cameraMovement>();
        _cam.disabled = true;

        //add force in and start ragdoll
        GetComponent<Rigidbody>().AddForce(_force);
        _ragdoll ragdoll = GetComponent<_ragdoll>();
        ragdoll.StartRagdoll();
        

        currentState = PlayerState.Ragdolled;
    }

    public void Unragdoll(){

        // if the player died, he shouldn't be moving back to a safe position after the 
        // ragdoll finishes, the level does not end until this has finished
        if (_hud.Instance.hasDied){
            safePosition = Vector3.zero;
            return;
        }

        //hacky, should be done in a better place
        GameObject gameLink = GameObject.FindGameObjectWithTag("gameLogic");
        // Input is re-enabled only while the HUD screen is current, so a ragdoll that ends behind
        // a menu leaves input disabled.
        if (gameLink.GetComponent<_menuSystem>().current == _menuSystem.menuScreen.HUD){
            sharedPlayer.GetComponent<_playerMovement>().DisableInput(false);
        }

        GameObject cameraLink = GameObject.FindGameObjectWithTag("MainCamera");
        _cameraMovement _cam = cameraLink.GetComponent<_cameraMovement>();
        _cam.disabled = false;
        
        _ragdoll ragdoll = GetComponent<_ragdoll>();
        // Passing false leaves the root rigidbody non-kinematic, so the player keeps moving under
        // physics once the limbs are locked.
        ragdoll.StopRagdoll(false);

        currentState = PlayerState.Active;
        ragdollTimer = 0.0f;

        // Only KickedByCow sets a safe position. A pothole ragdoll leaves the player wherever the
        // body landed.
        if (safePosition != Vector3.zero)
        {
            transform.position = safePosition;
            safePosition = Vector3.zero;
        }
    }

    /// <summary>
    /// The Active guard stops repeated kicks from stacking while the player is already down.
    /// Example: a cow facing +Z gives the direction (0,1,-1), which is scaled to (0,1000,-1000),
    /// throwing the player up and back along the cow's rear.
    /// </summary>
    public void KickedByCow(Transform _transform)
    {

        if (currentState != PlayerState.Active){
            return; // busy, dont want to this on a loop
        }

        Vector3 _direction = -_transform.forward; // this is backwards from the cows forward direction
        _direction.y = 1f; // a lot of upwards force
        float _force = 1000f;
        _direction *= _force;
        Ragdoll(_direction);

        GameObject gameLink = GameObject.FindGameObjectWithTag("gameLogic");
        _particleEffects particle = gameLink.GetComponent<_particleEffects>();
        particle.PlayParticleEffect(_particleEffects.particleType.stars, transform.position, transform.rotation);

        _hud hud = gameLink.GetComponent<_hud>();
        // Each kick that passes the guard costs one life.
        hud.LostALife();

        _hazardMessageSystem messenger = gameLink.GetComponent<_hazardMessageSystem>();
        messenger.DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.cowKickPlayer);

        
        // Example: with the cow at (3,0,0) and the player at (0,0,0), the flat direction to the
        // cow normalises to (1,0,0). safePosition becomes (-1,0,0), one metre further from the cow
        // than where the player stood when kicked.
        Vector3 _pos = _transform.position - transform.position;
        _pos.y = 0;
        _pos.Normalize();

        safePosition = transform.position - _pos;
    }

    /// <summary>
    /// Called when OnGround expires. It restores input and fires the animator's recovery trigger.
    /// </summary>
    public void TurnOffKickedByCowEffect()
    {
        sharedPlayer.GetComponent<_playerMovement>().DisableInput(false);
        //set animation back to running
        GetComponent<Animator>().SetTrigger("finishedDeath");

    }
    
    /// <summary>
    /// A slip is accepted only while Active, so it cannot interrupt a ragdoll or another slip.
    /// Update restores control after slippedDuration.
    /// </summary>
    public void SlippedOnCowpat()
    {
        // can't be bothered putting this hazard into the system at the moment, but should do in the future
        if (currentState == PlayerState.Active){
            currentState = PlayerState.Slipped;

            GetComponent<Animator>().SetTrigger("slipped");
            GetComponent<Rigidbody>().AddForce(transform.forward * 1000f);

            sharedPlayer.GetComponent<_playerMovement>().DisableInput(true);
        }
    }

    void TurnOffSlippedOnCowpat()
    {
        GetComponent<Animator>().SetTrigger("getUp");
        // Clearing isWalking stops the walk animation until a movement key sets it again.
        GetComponent<Animator>().SetBool("isWalking", false);
        sharedPlayer.GetComponent<_playerMovement>().DisableInput(false);
        
    }
}
