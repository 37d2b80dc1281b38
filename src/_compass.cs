/*
 * Rotates a UI indicator each frame so it points along the flat direction between player and
 * target, relative to where the player faces. The player and target can be swapped in at any time
 * through the setters.
 */
using UnityEngine;
using UnityEngine.UI;

public class _compass : MonoBehaviour 
{

    public Transform player;
    public Transform target;

    public Vector3 reference;

    public RectTransform indicator;

    public float rotAngle;

    public float direction;
	
	
    void Start()
    {
        reference = new Vector3(0.0f, 1.0f, 0.0f);
    }
	
    void Update () 
    {
        // The vector runs from target to player, so a target straight ahead gives an angle of 180;
        // the -180 below turns that back to 0.
        Vector3 targetDir = player.position - target.position;
        targetDir.y = 0.0f;

        Vector3 forward = player.forward;

        var angle = Vector3.Angle(forward, targetDir);
        rotAngle = angle;
        // Vector3.Angle is unsigned, so the sign of the cross product along the up axis tells
        // which side the target lies on; Mathf.Sign returns 1 for zero.
        direction = Mathf.Sign(Vector3.Dot(Vector3.Cross(targetDir, forward), reference));

        Vector3 myRotation = Quaternion.AngleAxis(angle, new Vector3(0.0f, 1.0f, 0.0f)).eulerAngles;

        if (direction == -1)
        {
            // Example: an angle of 90 gives z = 360 - 90 - 180 = 90 on one side and 90 - 180 = -90
            // on the other, mirroring the indicator.
            myRotation.z = 360.0f - myRotation.y - 180;
        }
        else
        {
            myRotation.z = myRotation.y - 180;
        }

        myRotation.x = 0.0f;
        myRotation.y = 0.0f;

        indicator.eulerAngles = myRotation;
    }

    public void SetPlayer(Transform _transform)
    {
        player = _transform;
        
    }

    public void SetTarget(Transform _target)
    {
        target = _target;
    }


}
