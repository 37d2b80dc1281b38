/*
 * A checkpoint that, once reached, carries a hose along beside the player and sprays it while the
 * player stands still and the current checkpoint still has hazards to fix. LateUpdate runs
 * ChildUpdate every frame, which drives the spray particles, the hose sound, the waypoint effects
 * and the hose position. AdditionalActions attaches the hose and AdditionalDeactivate detaches it,
 * and each flips the colliders and the cylinder physics the opposite way. Instance is set in Awake
 * and falls back to a scene search.
 */
using UnityEngine;

public class _hoseTest : _checkpoint {
    bool attached;
    public GameObject player;
    public ParticleSystem hoseParticleSystem;
    public GameObject waypointEffects;
    public Transform attachment;
    public float currentDistance;
    public float maxDistance;
    public _level OwningLevel;
    public GameObject[] cylinders;
    public Collider disableCollider;

    private static _hoseTest _instance;
    public static _hoseTest Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<_hoseTest>();
            }

            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

	// Use this for initialization
	void Start () {
        attached = false;
	}
	
	// Update is called once per frame
	public override void ChildUpdate() {
        // The player null check comes before GetComponent, so the && chain never reads an Animator
        // when no player is set.
        bool on = attached && player != null && !player.GetComponent<Animator>().GetBool("isWalking") && _checkpoint.Current != null && _checkpoint.Current.numHazardsToFix > 0;
        hoseParticleSystem.enableEmission = on;

        GameObject gameAudio = GameObject.FindGameObjectWithTag("audio");
        if (on)
            gameAudio.GetComponent<_soundfx>().PlaySoundEffect(_soundfx.soundFXType.highPressureHose);
        else
            gameAudio.GetComponent<_soundfx>().StopSoundEffect(_soundfx.soundFXType.highPressureHose);

        // Waypoint effects are shown only while the hose has not been picked up.
        waypointEffects.SetActive(!attached);

        if (!attached)
            return;

        // The parent sits half a unit to the player's left and half a unit up: a player at (0,0,0)
        // facing +z puts it at (-0.5,0.5,0).
        Vector3 newPos = player.transform.position;
        newPos -= player.transform.right * 0.5f;
        newPos.y += 0.5f;
        transform.parent.position = newPos;

        // Only the yaw is copied, so the hose stays upright when the player tilts.
        Vector3 newRotation = player.transform.rotation.eulerAngles;
        newRotation.z = 0;
        newRotation.x = 0;
        transform.parent.eulerAngles = newRotation;
    }


    void LateUpdate() {
        ChildUpdate();
    }

    public override void AdditionalActions()
    {
        // Attaching sets the cylinders non-kinematic so physics moves them, and detaching sets
        // them kinematic again.
        TurnOnHose(false);
        GetComponent<Collider>().enabled = false;
        attached = true;
        disableCollider.enabled = false;
        OwningLevel.TurnCowpatsCollidable(true);
    }

    public override void AdditionalDeactivate()
    {
        TurnOnHose(true);
        GetComponent<Collider>().enabled = true;
        attached = false;
        disableCollider.enabled = true;
        
        GameObject gameAudio = GameObject.FindGameObjectWithTag("audio");
        gameAudio.GetComponent<_soundfx>().StopSoundEffect(_soundfx.soundFXType.highPressureHose);
    }

    void CheckDistance()
    {
        Vector3 newDistance = player.transform.position - attachment.position;
        currentDistance = newDistance.magnitude;
        if (currentDistance > maxDistance)
        {
            Vector3 direction = newDistance.normalized;
            direction *= currentDistance - maxDistance;
            Vector3 targetPos = player.transform.position;
            targetPos -= direction;
            player.transform.position = targetPos;
        }
    }

    void TurnOnHose(bool _on)
    {
        foreach (GameObject go in cylinders)
        {
            go.GetComponent<Rigidbody>().isKinematic = _on;
        }
    }
}
