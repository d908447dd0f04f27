/*
 * On each enable, colours this sleeve to match its parent's material about 80% of the time, and
 * otherwise uses a random entry from Colors.
 */
using UnityEngine;

public class ShirtSleeve : MonoBehaviour
{
    [SerializeField]
    private Color[] Colors;

    private Renderer myRenderer;
    private Renderer myParentRenderer;

    private void Awake()
    {
        myRenderer = GetComponent<Renderer>();
        // The object needs a parent with a Renderer. The parent's colour is read again at every
        // enable.
        myParentRenderer = transform.parent.GetComponent<Renderer>();
    }

    private void OnEnable()
    {
        float random = UnityEngine.Random.Range(0.0f, 1.0f);

        if (random < 0.8f)
        {
            myRenderer.material.color = myParentRenderer.material.color;
        }
        else
        {
            // The integer Range excludes Length, so any entry in Colors can be chosen.
            myRenderer.material.color = Colors[UnityEngine.Random.Range(0, Colors.Length)];
        }
    }
}
