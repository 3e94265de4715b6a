/*
 * Moves the camera smoothly after a target. It keeps its own lagging copy of the target's position
 * and places the camera at that copy plus the camera's starting position.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    Vector3 initialCameraPosition;
    Vector3 lastPosition;
    [SerializeField]
    Transform followTransform;
    [SerializeField]
    float followSpeed;
    [SerializeField]
    float rotatingSpeed;
    void Start()
    {
        initialCameraPosition = transform.position;
        lastPosition = followTransform.position;
    }
    /// <summary>
    /// LateUpdate is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void LateUpdate()
    {
        // There is a dead zone. With followSpeed 5 and a 0.02 s frame, the camera moves only when
        // the gap is over 0.1 units.
        if (Vector3.Distance(lastPosition, followTransform.position) > followSpeed * Time.deltaTime)
        {
            // Each frame closes a fraction of the gap equal to followSpeed × deltaTime. In the
            // example above that is 10 percent.
            lastPosition += (followTransform.position - lastPosition) * followSpeed * Time.deltaTime;
            transform.position = lastPosition + initialCameraPosition;
        }
    }
}
