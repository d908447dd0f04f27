/*
 * Wrecking and running out of energy both end the same way: both flags are set and the Dance
 * trigger fires, and the base behaviour is not called.
 */
using UnityEngine;

public class CuteCouple : Player
{
    protected override void WreckPlayer()
    {
        isOutOfEnergy = true;
        isWrecked = true;

        myAnimator.SetTrigger("Dance");
    }

    protected override void EnergyDepleted()
    {
        isOutOfEnergy = true;
        isWrecked = true;

        myAnimator.SetTrigger("Dance");
    }
}
