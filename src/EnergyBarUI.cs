/*
 * Holds this object at a fixed world rotation of 90 degrees about y and hides it when the player
 * is wrecked.
 */
using UnityEngine;

public class EnergyBarUI : MonoBehaviour
{
    private Vector3 eulurAngles;

    private void Awake()
    {
        eulurAngles = new Vector3(0, 90, 0);
    }

    private void OnEnable()
    {
        Player.OnWreckPlayer += DisableEnergyBar;
    }

    private void OnDisable()
    {
        Player.OnWreckPlayer -= DisableEnergyBar;
    }

    private void DisableEnergyBar()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// LateUpdate runs after the frame's Update calls, so any rotation inherited from a moving
    /// parent is overwritten before rendering.
    /// </summary>
    private void LateUpdate()
    {
        transform.eulerAngles = eulurAngles;
    }
}
