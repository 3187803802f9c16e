// Replacement for the Standard Assets' CharacterMotor: walks, runs and jumps the CharacterController on its object.
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour
{
    public Vector3 inputMoveDirection = Vector3.zero;
    public bool inputJump;
    public bool inputRun;

    public float walkSpeed = 6f;
    public float runSpeed = 12f;
    public float jumpSpeed = 5f;
    public float gravity = 20f;

    float verticalSpeed;
    float groundHeight;
    bool jumping;

    void Update()
    {
        var controller = GetComponent<CharacterController>();
        Vector3 move = inputMoveDirection * (inputRun ? runSpeed : walkSpeed) * Time.deltaTime;
        if (inputJump && !jumping)
        {
            jumping = true;
            groundHeight = transform.position.y;
            verticalSpeed = jumpSpeed;
        }
        if (jumping)
        {
            verticalSpeed -= gravity * Time.deltaTime;
            move.y = verticalSpeed * Time.deltaTime;
            // A jump lands at its starting height, and nothing falls between jumps; the Standard
            // Assets motor falls until grounded.
            if (transform.position.y + move.y <= groundHeight)
            {
                move.y = groundHeight - transform.position.y;
                jumping = false;
            }
        }
        controller.Move(move);
    }
}
