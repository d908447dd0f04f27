/*
 * Moves this object to a configured local position once, when it wakes.
 */
using UnityEngine;

public class AndroidMenuButtonReadjustment : MonoBehaviour
{
    [SerializeField]
    private Vector3 NewLocalPosition;

    void Awake()
    {
        transform.localPosition = NewLocalPosition;
    }
}
