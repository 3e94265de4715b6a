using UnityEngine;

/// <summary>
/// Jumps the cube when Space is pressed and CubeMovementBasic reports it grounded.
/// </summary>
public class Jumper : MonoBehaviour
{
    [SerializeField]
    CubeMovementBasic cmb;

    [SerializeField]
    float jumpSpeed;
    Rigidbody rb;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && cmb.isGrounded)
        {
            // An impulse changes velocity by jumpSpeed divided by the body's mass.
            rb.AddForce(Vector3.up * jumpSpeed, ForceMode.Impulse);
        }
    }
}
