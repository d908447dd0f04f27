/*
 * Sets this renderer's material color to a random entry of Colors on each enable; Colors must be
 * non-empty.
 */
using UnityEngine;

public class RandomColor : MonoBehaviour
{
    [SerializeField]
    private Color[] Colors;

    private Renderer myRenderer;

    private void Awake()
    {
        myRenderer = GetComponent<Renderer>();
    }

    private void OnEnable()
    {
        myRenderer.material.color = Colors[UnityEngine.Random.Range(0, Colors.Length)];
    }
}
