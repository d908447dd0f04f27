/*
 * Shows scene-loading progress by stretching this object's x scale from 0 to 1 and colouring it
 * from a gradient. It starts when LoadGameplayScene or BackButton reports an async load, then a
 * coroutine updates the bar each frame until progress reaches 0.9, fills it completely and raises
 * OnFinishedLoading.
 */
using UnityEngine;
using System.Collections;

public class LoadingBar : MonoBehaviour
{
    [SerializeField]
    private Gradient energyColor;
    private Renderer myRenderer;
    private Vector3 loadingBar;

    public delegate void DefaultAction();
    public static event DefaultAction OnFinishedLoading;

    void Awake()
    {
        loadingBar = transform.localScale;
        loadingBar.x = 0;
        myRenderer = GetComponent<Renderer>();
        transform.localScale = loadingBar;
    }
    void OnEnable()
    {
        LoadGameplayScene.OnLoadGameplayScene += EnableLoadingBar;
        BackButton.OnLoadGameplayScene += EnableLoadingBar;
    }
    void OnDisable()
    {
        LoadGameplayScene.OnLoadGameplayScene -= EnableLoadingBar;
        BackButton.OnLoadGameplayScene -= EnableLoadingBar;
    }

    void EnableLoadingBar(AsyncOperation async)
    {
        StartCoroutine(UpdateBar(async));
    }
    IEnumerator UpdateBar(AsyncOperation async)
    {
        float timer = 0.0f;

        // The loop ends at 0.9, the progress Unity reports when loading is done but the scene is
        // not yet activated.
        while (async.progress < 0.9f)
        {
            // The timer grows by 0.1 per second and is capped at 0.8, so the bar keeps moving
            // while reported progress stalls; the larger of the two is drawn. After 3 s the timer
            // is 0.3, so a progress of 0.2 still draws at 0.3.
            timer += Time.deltaTime * 0.1f;
            timer = Mathf.Clamp(timer, 0.0f, 0.8f);
            if (timer < async.progress)
            {
                loadingBar.x = async.progress;                
            }
            else
            {
                loadingBar.x = timer;
            }            
            myRenderer.material.color = energyColor.Evaluate(loadingBar.x);
            transform.localScale = loadingBar;
            yield return null;
        }

        loadingBar.x = 1;
        myRenderer.material.color = energyColor.Evaluate(loadingBar.x);
        transform.localScale = loadingBar;

        if (OnFinishedLoading != null)
        {
            OnFinishedLoading();
        }        
    }
}
