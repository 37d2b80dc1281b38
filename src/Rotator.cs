/*
 * Spins the object every frame by RotationSpeed degrees per second on each Euler axis.
 */
using UnityEngine;

public class Rotator : MonoBehaviour 
{
    public Vector3 RotationSpeed;


    private void Update () 
    {
        transform.eulerAngles += RotationSpeed * Time.deltaTime;
    }
}
