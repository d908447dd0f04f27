/*
 * Tints the boundary a translucent orange-red and shows its renderer for 0.2 s whenever any
 * collider enters its trigger. Overlapping entries each start their own timer.
 */
using System.Collections;
using UnityEngine;

public class WallBoundary : MonoBehaviour
{
    private Renderer myRenderer;
    private Color color;
    void Awake()
    {
        myRenderer = GetComponent<Renderer>();
        color = new Color(0.85f, 0.16f, 0f, 0.39f);
        myRenderer.material.color = color;
    }

    void OnTriggerEnter()
    {
        StartCoroutine(FlashBoundary());
    }

    IEnumerator FlashBoundary()
    {
        myRenderer.enabled = true;
        
        yield return new WaitForSeconds(.2f);
        
        myRenderer.enabled = false;
    }
}
