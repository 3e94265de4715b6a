/*
 * Rolls a rigidbody cube from raw input, turned to match the main camera's yaw. Input is read in
 * Update and used in FixedUpdate. A downward raycast sets isGrounded, which picks between the
 * ground and air angular damping.
 */
using UnityEngine;

public class CubeMovementBasic : MonoBehaviour
{
    [SerializeField]
    private float velocitySpeed;
    [SerializeField]
    private float maxLinearVelocity, maxAngularVelocity;
    [SerializeField]
    private Vector3 velocityPosition;
    [SerializeField]
    private Vector2 dragAmounts;
    [SerializeField]
    private LayerMask groundMask;

    Rigidbody rb;
    float inputX, inputY;
    public bool isGrounded { get; private set; }

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        rb.maxLinearVelocity = maxLinearVelocity;
        rb.maxAngularVelocity = maxAngularVelocity;
    }

    void FixedUpdate()
    {
        // The ray is as long as the cube's y scale, measured from its centre, and only hits layers
        // in groundMask.
        isGrounded = Physics.Raycast(transform.position, Vector3.down, transform.localScale.y, groundMask);

        if (isGrounded)
        {
            // dragAmounts.x is the damping on the ground and dragAmounts.y is the damping in the
            // air.
            rb.angularDamping = dragAmounts.x;
        }
        else
        {
            rb.angularDamping = dragAmounts.y;
        }

        if (inputX != 0 || inputY != 0)
        {
            // The push is applied at velocityPosition away from the centre, so it also adds torque
            // that rolls the cube. Forward therefore means the direction the camera faces.
            rb.AddForceAtPosition(
                    Quaternion.AngleAxis(Camera.main.transform.eulerAngles.y, Vector3.up) * new Vector3(inputX, 0, inputY) * velocitySpeed, transform.position + velocityPosition, ForceMode.Force
                );
        }

    }

    void Update()
    {
        inputX = Input.GetAxisRaw("Horizontal");
        inputY = Input.GetAxisRaw("Vertical");
    }
}
