/*
 * Once the player-wreck event fires, resets this object's world rotation to identity in every
 * LateUpdate, so it stays level while the player is wrecked.
 */
using UnityEngine;

public class Accessories : MonoBehaviour
{
    private bool isPlayerWrecked;

    private void OnEnable()
    {
        // The flag is set here and never cleared in this class, so the reset keeps running for as
        // long as this component stays active.
        Player.OnWreckPlayer += DisableAccessories;
    }

    private void OnDisable()
    {
        Player.OnWreckPlayer -= DisableAccessories;
    }

    private void DisableAccessories()
    {
        isPlayerWrecked = true;
    }

    private void LateUpdate()
    {
        if (isPlayerWrecked)
        {
            transform.rotation = Quaternion.identity;
        }
    }
}
