/*
 * On touching anything not tagged bodyPart, sets Physics.gravity, which changes gravity for every
 * rigidbody in the scene.
 */
using UnityEngine;

public class _ragdollTest : MonoBehaviour
{
    void OnCollisionEnter(Collision _other)
    {
        if (!_other.collider.CompareTag("bodyPart")){
            Debug.Log("setting gravity to -1");
            Physics.gravity = new Vector3(0f, -1f, 0f);
        }
    }
}
