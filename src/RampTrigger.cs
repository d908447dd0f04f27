/*
 * Plays a hit sound when a Player-tagged collider enters, and keeps resetting its SlickSkater
 * rotation while it stays inside.
 */
using UnityEngine;

public class RampTrigger : MonoBehaviour
{
  [SerializeField]
  AudioClip Hit;

  void OnTriggerStay(Collider other)
  {
    if (other.CompareTag("Player"))
      other.GetComponent<SlickSkater>().ResetRotation(transform.position.x);
  }

  void OnTriggerEnter(Collider other)
  {
    if (other.CompareTag("Player"))
      AudioManager.Instance.PlayAudioClip(Hit, 1f, 0.6f);
  }
}
