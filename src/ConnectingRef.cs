/*
 * Points a tagged collider at the ConnectingBody that ConnectionManager attaches.
 */
using UnityEngine;

public class ConnectingRef : MonoBehaviour
{
    [SerializeField]
    ConnectingBody connectingBody;
    public ConnectingBody ConnectingBody { get { return connectingBody; } }
}
