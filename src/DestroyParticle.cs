/*
 * Destroys its own object once the attached particle system's duration has elapsed.
 */
using UnityEngine;

public class DestroyParticle : MonoBehaviour
{
	void Start ()
    {
        Destroy(gameObject, GetComponent<ParticleSystem>().duration);
	}
}
