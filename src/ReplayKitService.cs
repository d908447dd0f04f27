/*
 * Empty component with no fields or methods; it only adds a type to a GameObject.
 */
using UnityEngine;

public class ReplayKitService : MonoBehaviour
{

}
