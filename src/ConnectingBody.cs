/*
 * Samples its own position every 0.1 s into lastPos, so that value lags the live position.
 * ConnectionManager uses the lag to tell which way the body came from.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ConnectingBody : MonoBehaviour
{
    [SerializeField]
    List<Rigidbody> kinematicRBs;
    [SerializeField]
    Transform bodyTransform;
    public List<Rigidbody> KinematicRBs { get { return kinematicRBs; } }
    public Vector3 lastPos { get; private set; }
    void Awake()
    {
        StartCoroutine(SetLastPos());
    }
    /// <summary>
    /// Falls back to this object's own transform when no body transform is assigned.
    /// </summary>
    public Transform BodyTransform()
    {
        return bodyTransform != null ? bodyTransform : gameObject.transform;
    }

    IEnumerator SetLastPos()
    {
        yield return new WaitForSeconds(0.1f);
        lastPos = transform.position;
        // The coroutine restarts itself, so sampling goes on while the object is active.
        StartCoroutine(SetLastPos());
    }
}
