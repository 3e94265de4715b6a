using UnityEngine;

public class TransformJoint : MonoBehaviour
{
    [SerializeField]
    private Transform connectedBody;
    /// <summary>
    /// LateUpdate is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void LateUpdate()
    {
        // Only position and yaw are copied, so rolling the body does not tilt this object.
        transform.position = connectedBody.position;
        transform.rotation = Quaternion.Euler(0, connectedBody.rotation.eulerAngles.y, 0);
    }
}
