using UnityEngine;

// Drives the vehicle's Rigidbody from the keys while it is on, the way _playerMovement moves the walker.
public class _vehicleMovement : MonoBehaviour
{
    public bool disabled;
    public bool isOn;
    public bool readUserInput = true;

    public float topSpeed = 9f;         // above the quad's crash speed of 6
    public float acceleration = 6f;
    public float turnSpeed = 60f;

    private bool ForwardDown, ReverseDown, LeftDown, RightDown;

    void Update()
    {
        if (!isOn)
            return;

        if (disabled)
        {
            SetAllToFalse();
        }
        else if (readUserInput)
        {
            ForwardDown = Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W);
            ReverseDown = Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S);
            LeftDown = Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A);
            RightDown = Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D);
        }

        UpdateVehicleVelocity();
    }

    void UpdateVehicleVelocity()
    {
        Rigidbody vehicleRigidbody = GetComponent<Rigidbody>();
        if (vehicleRigidbody.isKinematic)
            return;

        float speed = Vector3.Dot(vehicleRigidbody.velocity, transform.forward);
        float throttle = (ForwardDown ? 1f : 0f) - (ReverseDown ? 1f : 0f);

        if (throttle != 0)
        {
            speed = Mathf.Clamp(speed + throttle * acceleration * Time.deltaTime, -topSpeed / 2, topSpeed);
        }
        else
        {
            // no key: roll to a stop
            float slowDown = Mathf.Min(Mathf.Abs(speed), acceleration * Time.deltaTime);
            speed -= Mathf.Sign(speed) * slowDown;
        }

        // steering turns the vehicle only while it moves, the other way round when reversing
        float steer = (RightDown ? 1f : 0f) - (LeftDown ? 1f : 0f);
        if (steer != 0 && Mathf.Abs(speed) > 0.1f)
        {
            transform.Rotate(0, steer * Mathf.Sign(speed) * turnSpeed * Time.deltaTime, 0);
        }

        Vector3 velocity = transform.forward * speed;
        velocity.y = vehicleRigidbody.velocity.y;
        vehicleRigidbody.velocity = velocity;
    }

    public void SetAllToFalse()
    {
        ForwardDown = false;
        ReverseDown = false;
        LeftDown = false;
        RightDown = false;
    }
}
