/*
 * Keeps this object at the midpoint of two transforms every frame, and does nothing while either
 * one is unassigned.
 */
using UnityEngine;

public class AnchorController : MonoBehaviour
{
    public Transform objectA;
    public Transform objectB;

    void Update()
    {
        if (objectA != null && objectB != null)
        {
            // Ставим якорь строго между объектами
            transform.position = (objectA.position + objectB.position) / 2;
        }
    }
}
