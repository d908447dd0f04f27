/*
 * A destination whose EmitHeart override is empty, so reaching it emits no heart.
 */
using UnityEngine;

public class TouristAttraction : CitizenDestination
{
    protected override void EmitHeart(Vector3 destinationPosition) { }
}
