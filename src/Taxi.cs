/*
 * Uses the Player behaviour unchanged, adding no members of its own.
 */
using UnityEngine;

public class Taxi : Player
{

}
