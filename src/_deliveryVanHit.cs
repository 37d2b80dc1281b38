/*
 * Any collision pauses the van's movement script. If the van hit the player on foot or the quad,
 * the player or rider is ragdolled, the van-hit message is shown and every life is lost.
 */
using UnityEngine;

public class _deliveryVanHit : MonoBehaviour {


	void OnCollisionEnter (Collision other) {

		Collider obj = other.collider;
		GetComponent<_aiMoving> ().Pause ();

		if (obj.CompareTag ("mainPlayer")) {
            Vector3 forwardForce = transform.forward;
            Debug.Log(transform.forward);
			// Example: a van facing +z gives (0, 1, 1) × 2000 = (0, 2000, 2000), throwing the
			// player forward and upward.
			forwardForce.y = 1f;
			forwardForce *= 2000f;
			obj.GetComponent<_player> ().Ragdoll (forwardForce);

			GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
			_hazardMessageSystem messageSystemScript = gameLogic.GetComponent<_hazardMessageSystem> ();
			messageSystemScript.DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.deliveryVanHit);

			gameLogic.GetComponent<_hud>().LostAllLives();
        }

        if (obj.CompareTag("quad"))
        {
            obj.GetComponent<_atv>().RagdollRider();

            // hud messages
            GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
            _hazardMessageSystem messageSystemScript = gameLogic.GetComponent<_hazardMessageSystem>();
            messageSystemScript.DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.deliveryVanHit);
            
            gameLogic.GetComponent<_hud>().LostAllLives();

        }
    }
}
