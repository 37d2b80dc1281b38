/*
 * Controls a rider seated on a vehicle. It caches its Rigidbody and _ragdoll, starts locked to the
 * animator, and can either be thrown into a ragdoll or snapped back to a fixed seat position.
 * StartRagdoll detaches the rider from its parent so it falls in world space, while the reset
 * methods leave the parent unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(_ragdoll))]
public class _quadBoy : MonoBehaviour {

  Rigidbody _rigidbody;
  _ragdoll _ragdoll;
  public Rigidbody Rigidbody{
    get{
      if (_rigidbody == null){
        _rigidbody = GetComponent<Rigidbody>();
      }
      return _rigidbody;
    }
  }

  public _ragdoll Ragdoll{
    get{
      if (_ragdoll == null){
        _ragdoll = GetComponent<_ragdoll>();
      }
      return _ragdoll;
    }
  }

  void Start()
  {
    Ragdoll.StopRagdoll(true);
  }

  public void StartRagdoll(){
    transform.SetParent(null);
    // Velocities are zeroed before the ragdoll takes over, so the body starts from rest.
    Rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
    Rigidbody.angularVelocity = new Vector3(0.0f, 0.0f, 0.0f);

    Ragdoll.StartRagdoll();
  }

  public void QuadReset(){
    ResetKinematics(new Vector3(-0.014f, 0.3f, -0.191f));
  }

  public void TractorReset(){
    ResetKinematics(new Vector3(-0.003f, 0.579f, -0.792f));
  }

  /// <summary>
  /// Stopping the ragdoll with true makes the root kinematic again, so the local position and zero
  /// rotation set below hold.
  /// </summary>
  void ResetKinematics(Vector3 newPosition)
  {
    // stop ragdoll and reset position
    Ragdoll.StopRagdoll(true);

    // set position back
    transform.localPosition = newPosition;
    transform.localEulerAngles = Vector3.zero;
  }

  void LateUpdate()
  {
    // The local rotation is zeroed after animation each frame only while the body is kinematic. A
    // ragdolling body is left to physics.
    if (!Rigidbody.isKinematic)
      return;

    Rigidbody.transform.localEulerAngles = Vector3.zero;
  }
}
