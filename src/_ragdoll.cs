/*
 * Switches a character between animation and physics by changing the root and every child
 * Rigidbody together. During a ragdoll all of them collide, feel gravity and are dynamic, with the
 * Animator off. After StopRagdoll only the root collides and feels gravity, the children are
 * kinematic, and the Animator drives the pose.
 */
using UnityEngine;

public class _ragdoll : MonoBehaviour {
	// Use this for initialization
	public void Awake(){

		//when the game starts all joins should be set to nonkinematic and the ragdoll off
		DisableAllRagdollComponents(false);
        // GetComponentsInChildren includes this object, so the loop also switches off the root's
        // own Rigidbody, and these lines switch it back on.
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.detectCollisions = true;
        rb.useGravity = true;
	}

	public void StartRagdoll () {
		GetComponent<Animator>().StopPlayback();

        DisableAllRagdollComponents(true);

		SetKinematic(false);
	}

	public void StopRagdoll(bool setKinematic){
        DisableAllRagdollComponents(false);
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.detectCollisions = true;
        rb.useGravity = true;

		SetKinematic(true);
		
		// This overrides the root only: true locks the whole body. false, which _player passes,
		// keeps the root moving under physics while the limbs follow the animation.
		GetComponent<Rigidbody>().isKinematic = setKinematic;
	}

	void SetKinematic(bool _bIsKinematic){
		GetComponent<Animator>().enabled = _bIsKinematic;

		Component[] parts = GetComponentsInChildren(typeof(Rigidbody));
		foreach (var part in parts)
		{
			(part as Rigidbody).isKinematic = _bIsKinematic;
		}
	}

    public void DisableAllRagdollComponents(bool _enabled)
    {
        Component[] parts = GetComponentsInChildren(typeof(Rigidbody));
        foreach (var part in parts)
        {
            (part as Rigidbody).detectCollisions = _enabled;
            (part as Rigidbody).useGravity = _enabled;
        }
    }

	void DisableComponents(GameObject parent){
	}

	public void EnableAllRagdollComponents(){
	}
}
