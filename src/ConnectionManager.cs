/*
 * Builds a chain of ConnectingBodies, starting with the one on this object. When a trigger tagged
 * "Connecting Body" is touched, its body is placed behind the newest chain link and tied to it by
 * its SpringJoint. It is then added to the chain, its Rigidbodies are freed a few frames later,
 * and its Connector is told to draw the link.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ConnectionManager : MonoBehaviour
{
    List<ConnectingBody> connectors = new List<ConnectingBody>();
    void Start()
    {
        connectors.Add(GetComponent<ConnectingBody>());
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Connecting Body")
        {
            ConnectingBody connector = other.gameObject.GetComponent<ConnectingRef>().ConnectingBody;
            connector.GetComponent<Connector>().CheckConnectionPoint();
            // The newest link is always the last list entry, so each new body joins onto the one
            // added before it.
            Rigidbody connectedBody = connectors[connectors.Count - 1].GetComponent<Rigidbody>();
            // lastPos lags by up to 0.1 s, so this direction points back along the newest link's
            // recent path. If that link has not moved, the vector normalizes to zero and the new
            // body lands on top of it.
            Vector3 direction = (connectors[connectors.Count - 1].lastPos - connectors[connectors.Count - 1].transform.position).normalized;
            connector.BodyTransform().position = connectors[connectors.Count - 1].transform.position + direction * 1f;
            connector.gameObject.GetComponent<SpringJoint>().connectedBody = connectedBody;
            connectors.Add(connector);
            foreach (Rigidbody rb in connector.KinematicRBs)
            {
                // Turning off the trigger and clearing the tag stops a body that has already
                // joined from setting off this handler again.
                rb.gameObject.GetComponent<Collider>().isTrigger = false;
                rb.gameObject.tag = "Untagged";
            }

            // The bodies stay kinematic for three more end-of-frame points after the move and
            // joint assignment, then physics takes over.
            StartCoroutine(ReleaseRBs(connector.KinematicRBs));

            connector.GetComponent<Connector>().enabled = true;
            connector.GetComponent<Connector>().CreateConnector();
        }
    }

    IEnumerator ReleaseRBs(List<Rigidbody> rbs)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        foreach (Rigidbody rb in rbs)
        {
            rb.isKinematic = false;
        }
    }
}
