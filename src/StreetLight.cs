/*
 * Puts the rigidbody's centre of mass at the object's own origin.
 */
using UnityEngine;

public class StreetLight : MonoBehaviour
{
    private Rigidbody myRigidbody;
    void Awake()
    {
        myRigidbody = GetComponent<Rigidbody>();
        myRigidbody.centerOfMass = Vector3.zero;
    }
}
