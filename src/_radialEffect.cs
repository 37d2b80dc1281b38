using UnityEngine;

public class _radialEffect : MonoBehaviour
{
    public float rotationSpeed;
    Vector3 forward;
	// Use this for initialization
	void Start ()
    {
        forward = transform.forward;
	}
	
	// Update is called once per frame
	void Update ()
    {
        gameObject.transform.Rotate(forward, rotationSpeed * Time.deltaTime, Space.World);
	}
}
