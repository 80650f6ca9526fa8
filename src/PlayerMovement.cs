/*
 * Owner-only character movement. Each frame it samples a ground sphere, moves the
 * CharacterController by player-relative input clamped to unit length, and applies gravity while
 * airborne. It then sets the animator's IsMoving flag from that input.
 */
using Unity.Netcode;
using UnityEngine;

public class PlayerMovement : NetworkBehaviour
{
    [Header("References")]
    [SerializeField] private CharacterController cc;
    [SerializeField] private Animator animator;

    [Header("Speed & Forces")]
    [SerializeField] private float movementSpeed;
    [SerializeField] private float gravityForce;

    [Header("Ground Check")]
    [SerializeField] private Transform groundCheck;
    [SerializeField] private LayerMask groundMask;
    [SerializeField] private float groundDistance;

    private bool isGrounded;
    private Vector3 moveDirection = Vector3.zero;
    private Vector3 velocity = Vector3.zero;

    private void Update()
    {
        if (!IsOwner)
            return;

        UpdateGroundCheck();
        UpdateMovement();
        UpdateAnimator();
    }

    private void UpdateGroundCheck()
    {
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);
    }

    private void UpdateMovement()
    {
        float xAxis = Input.GetAxis("Horizontal");
        float zAxis = Input.GetAxis("Vertical");

        Vector3 moveDirection = transform.right * xAxis + transform.forward * zAxis;
        // Clamping stops diagonal input from moving faster; e.g. (1,0,1) has length 1.41 and is
        // scaled to about 0.71 per axis.
        moveDirection = Vector3.ClampMagnitude(moveDirection, 1f);

        cc.Move(movementSpeed * Time.deltaTime * moveDirection);

        // Stores the result in the field that UpdateAnimator reads later in the same Update.
        this.moveDirection = moveDirection;

        if (isGrounded)
        {
            // While grounded, any downward velocity is reset to -5 so falling speed does not build
            // up across frames.
            if (velocity.y < 0)
            {
                velocity.y = -5;
            }
        }
        else
        {
            // gravityForce is added directly, so it must be negative to pull downward.
            velocity.y += gravityForce * Time.deltaTime;
            cc.Move(Time.deltaTime * velocity);
        }
    }

    private void UpdateAnimator()
    {
        if (moveDirection != Vector3.zero)
        {
            animator.SetBool("IsMoving", true);
        }
        else
        {
            animator.SetBool("IsMoving", false);
        }
    }
}
