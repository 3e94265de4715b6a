/*
 * Draws a stretched prefab between this object's connection point and the connection point of the
 * body on its SpringJoint. The prefab is created in CreateConnector, kept in place each
 * LateUpdate, and destroyed once the joint loses its connected body.
 */
using UnityEngine;

public class Connector : MonoBehaviour
{
    [SerializeField]
    GameObject connectorPrefab;
    [SerializeField]
    Transform connectionPointTransform;

    public Transform ConnectionPointTransform { get { return connectionPointTransform; } }
    public Transform ConnectionTransform { get { return connectionTransform; } }
    SpringJoint joint;
    GameObject connector;
    Transform connectedBody;
    Transform connectionTransform;
    /// <summary>
    /// Needs a SpringJoint whose connectedBody already holds a Connector. ConnectionManager sets
    /// that connectedBody before it calls this.
    /// </summary>
    public void CreateConnector()
    {
        CheckConnectionPoint();
        joint = GetComponent<SpringJoint>();
        // The other Connector may not have resolved its point yet, so it is asked to resolve it
        // now; otherwise ConnectionTransform could still be null.
        joint.connectedBody.GetComponent<Connector>().CheckConnectionPoint();
        connectedBody = joint.connectedBody.GetComponent<Connector>().ConnectionTransform;
        connector = Instantiate(connectorPrefab, connectionTransform.position, Quaternion.identity);
        Debug.Log("Connected body:" + connectedBody.name);
    }

    /// <summary>
    /// Uses the assigned connection point if there is one, and the object's own transform if not.
    /// </summary>
    public void CheckConnectionPoint()
    {
        if (connectionPointTransform != null)
        {
            connectionTransform = connectionPointTransform;
        }
        else
        {
            connectionTransform = transform;
        }
    }

    /// <summary>
    /// The prefab is assumed to be one unit long along its local z axis. For example, points at
    /// (0,0,0) and (0,0,4) put it at (0,0,2), facing the far point, with z scale 4.
    /// </summary>
    void LateUpdate()
    {
        CheckConnectionPoint();
        if (connector != null)
        {
            // A cleared connectedBody means the link is gone, so the prefab is destroyed and
            // tracking stops.
            if (joint != null && joint.connectedBody == null)
            {
                Debug.Log("Connector Destroyed");
                Destroy(connector);
                return;
            }
            connector.transform.position = new Vector3((connectionTransform.position.x + connectedBody.position.x) / 2, (connectionTransform.position.y + connectedBody.position.y) / 2, (connectionTransform.position.z + connectedBody.position.z) / 2);
            connector.transform.LookAt(connectedBody);
            connector.transform.localScale = new Vector3(connector.transform.localScale.x, connector.transform.localScale.y, Vector3.Distance(connectionTransform.position, connectedBody.position));
        }
    }
}
