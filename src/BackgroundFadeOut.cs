/*
 * Fades this renderer's material to transparent when the transition-in event fires. A coroutine
 * lowers the cached color's alpha each frame until it is no longer above zero.
 */
using System.Collections;
using UnityEngine;

public class BackgroundFadeOut : MonoBehaviour
{
	Renderer myRenderer;
    
    Color currentColor;

    void OnEnable()
    {
        StartGame.OnTransitionIn += FadeOut;
    }

    void OnDisable()
    {
        StartGame.OnTransitionIn -= FadeOut;
    }

    void Start()
    {
    	myRenderer = GetComponent<Renderer>();
    	currentColor = myRenderer.material.color;
    }

    void FadeOut()
    {
    	StartCoroutine(FadeOutRoutine());
    }

    IEnumerator FadeOutRoutine()
    {
    	while(currentColor.a > 0.0f)
    	{
    		// At 25 per second, an alpha of 1 is gone in about 0.04 s, so the fade takes a frame
    		// or two.
    		currentColor.a -= Time.deltaTime * 25f;
    		myRenderer.material.color = currentColor;
    		yield return null;
    	}
    }
}
