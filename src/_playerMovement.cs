/*
 * Moves the player from keyboard or UI input. Update polls WASD and the arrow keys into four
 * held-direction flags, and UpdatePlayerPosition turns those flags into a per-frame move and yaw
 * on the linked player object. The public Pressed and Depressed methods set the same flags, so
 * on-screen buttons and keys share one path. DisableInput blocks movement and clears every flag
 * each frame until it is lifted. _player.Initialise fills in the player, animator and rigidbody
 * links.
 */
using UnityEngine;

public class _playerMovement : MonoBehaviour
{
    #region Variables
    // links
    public Rigidbody playerRigidbody;


    //private attributes
    private float speed;
    private float turnSpeed;
    public Animator playerAnimator;
    public GameObject player;


    /// <summary>
    /// While true, Update clears the held flags and stops the walk animation each frame instead of
    /// moving. Keys are polled, so a key still held when this turns false moves the player again on
    /// the next frame.
    /// </summary>
    public bool disabled;
    private bool ForwardDown, ReverseDown, LeftDown, RightDown;

    /// <summary>
    /// _step switches this between its min and max while the player touches a step.
    /// </summary>
    public float gravityMultiplier;
    public float minGravityMultiplier, maxGravityMultiplier;

    // control via UI
    public bool playerIsActive;
    #endregion

    void Start()
    {
        playerIsActive = true;
        // speed is in units per second and turnSpeed in degrees per second, and both are scaled by
        // Time.deltaTime. At 60 fps a frame moves 0.05 units and turns about 1.17 degrees.
        speed = 3f;
        turnSpeed = 70f;

        ForwardDown = false;
        ReverseDown = false;
        LeftDown = false;
        RightDown = false;

         gravityMultiplier = 1f;
        maxGravityMultiplier = 5f;
        minGravityMultiplier = 1f;
    }

    public void Reset(){
         // Unity also sends Reset in the editor, before playerAnimator is linked.
         if (playerAnimator != null)
             playerAnimator.SetBool("isWalking", false);
         ForwardDown = false;
        ReverseDown = false;
        LeftDown = false;
        RightDown = false;
    }
    // Update is called once per frame
    void Update()
    {
        // When playerIsActive is false nothing runs, so the flags keep whatever values they had.
        if (playerIsActive){
            if(!disabled)
            {
            	// check for input
                if(Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
                {
                	ForwardPressed();
                }
                // GetKey sets a flag on every held frame and GetKeyUp clears it on release. Either
                // key of a pair works, but releasing one while its partner is held clears the flag
                // until the next frame sets it again.
                if (Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.W))
                {
                	ForwardDepressed();
                }
                if(Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
                {
                	BackwardsPressed();
                }
                if (Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.S))
                {
                	BackwardsDepressed();
                }
                if(Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
                {
                	RightPressed();
                }
                if (Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.D))
                {
                	RightDepressed();
                }
                if(Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
                {
                	LeftPressed();
                }
                if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.A))
                {
                	LeftDepressed();
                }

                // run movement
                UpdatePlayerPosition();
            }
            else
            {
                 
                ForwardDown = false;
                ReverseDown = false;
                LeftDown = false;
                RightDown = false;
                
                if (playerAnimator != null)
                {
                    playerAnimator.SetBool("isWalking", false);
                }
            }
        }
    }

    /// <summary>
    /// Builds movement along local forward and applies it with Transform.Translate, which defaults
    /// to the object's own space, so forward follows the player's facing. Holding forward and
    /// reverse together cancels the motion while isWalking stays true. The turn is applied before
    /// the translation, so each frame moves along the freshly turned heading.
    /// </summary>
    void UpdatePlayerPosition()
    {
        // make movement the same magnitude in different framerates

        Vector3 forwardSpeed = Vector3.forward * speed * Time.deltaTime;
        forwardSpeed.y = 0;
        Vector3 allMovement = new Vector3(0, 0, 0);

        // add new lateral info from player
        if (ForwardDown)
        {
        	playerAnimator.SetBool("isWalking", true);
            allMovement += forwardSpeed;
        }

        if (ReverseDown)
        {
            playerAnimator.SetBool("isWalking", true);
            allMovement -= forwardSpeed;
        }

        if (LeftDown)
        {
            player.transform.Rotate(0, -turnSpeed * Time.deltaTime, 0);
        }

        if (RightDown)
        {
            player.transform.Rotate(0, turnSpeed * Time.deltaTime, 0);
        }

        player.transform.Translate(allMovement);
    }

    public void ForwardPressed()
    {
        ForwardDown = true;
    }

    /// <summary>
    /// Releasing either direction clears isWalking even if the other is still held.
    /// UpdatePlayerPosition sets it again on the next frame.
    /// </summary>
    public void ForwardDepressed(){
        playerAnimator.SetBool("isWalking", false);
        ForwardDown = false;
    }
    public void BackwardsPressed()
    {
        ReverseDown = true;
    }

    public void BackwardsDepressed(){
        playerAnimator.SetBool("isWalking", false);
        ReverseDown = false;
    }

    public void LeftPressed(){
        LeftDown = true;
    }

    public void LeftDepressed(){
        LeftDown = false;
    }

    public void RightPressed(){
        RightDown = true;
    }

    public void RightDepressed(){
        RightDown = false;
    }

    /// <summary>
    /// _player calls this around ragdolls, slips and kicks. Update clears the flags, not this
    /// method.
    /// </summary>
    public void DisableInput(bool _disable)
    {
        disabled = _disable;
    }
}
