using UnityEngine;

/// <summary>
/// Moves the player by the joystick axes and reports exactly one stance: stop, walk or run.
/// </summary>
public class PlayerMotor : MonoBehaviour
{
    public bool freeze;
    public bool playerIsCrouch;
    public bool playerIsRunning;
    public bool playerIsWalking;
    public bool playerIsStop;
    public const float WALK_SPEED = 2.5f;
    public const float RUN_SPEED = 5f;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Crouch"))
        {
            playerIsCrouch = !playerIsCrouch;
        }

        Vector3 move = Vector3.zero;
        if (!freeze)
        {
            move = transform.right * Input.GetAxis("Horizontal") + transform.forward * Input.GetAxis("Vertical");
            move.y = 0;
        }

        // A stick pushed more than halfway runs.
        float stick = move.magnitude;
        playerIsStop = stick == 0;
        playerIsWalking = stick > 0 && stick <= 0.5f;
        playerIsRunning = stick > 0.5f;

        float speed = playerIsRunning ? RUN_SPEED : WALK_SPEED;
        if (playerIsCrouch)
        {
            speed *= 0.5f;
        }
        transform.position += move.normalized * speed * Time.deltaTime;
    }
}
