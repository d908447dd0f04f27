/*
 * Fades an arrow's material out once the player enters its trigger, and restores full opacity each
 * time the object is enabled, so a reused arrow shows up visible again.
 */
using UnityEngine;
using System.Collections;

public class ArrowTrigger : MonoBehaviour
{
    private Color currentColor;

    [SerializeField]
    private Renderer arrowRenderer;

    private void Awake()
    {
        currentColor = arrowRenderer.material.color;
    }

    private void OnEnable()
    {
        currentColor.a = 1f;
        arrowRenderer.material.color = currentColor;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(FadeOut());
        }
    }

    private IEnumerator FadeOut()
    {
        // Alpha keeps falling past zero down to -2, so at 2.2 per second the loop runs about 1.4
        // seconds from full opacity.
        while (currentColor.a > -2.0f)
        {
            currentColor.a -= Time.deltaTime * 2.2f;
            arrowRenderer.material.color = currentColor;
            yield return null;
        }
    }
}
