/*
 * Colors this renderer on each enable using a weighted random choice of hair gradient, then a
 * random point on that gradient.
 */
using UnityEngine;

public class RandomHairColor : MonoBehaviour
{
    [SerializeField]
    private Gradient BlackHair;

    [SerializeField]
    private Gradient BlondeHair;

    [SerializeField]
    private Gradient BrownHair;

    [SerializeField]
    private Gradient GrayHair;

    [SerializeField]
    private Gradient DyedHair;

    private Renderer myRenderer;

    private void Awake()
    {
        myRenderer = GetComponent<Renderer>();
    }

    private void OnEnable()
    {
        float value = UnityEngine.Random.Range(0f, 1f);
        // Below 0.88 gives black (88%); blonde, brown and gray each take 3%, and dyed takes the
        // rest (3%).
        if (value < 0.88)
        {
            myRenderer.material.color = BlackHair.Evaluate(UnityEngine.Random.Range(0f, 1f));
        }
        else if (value < 0.91)
        {
            myRenderer.material.color = BlondeHair.Evaluate(UnityEngine.Random.Range(0f, 1f));
        }
        else if (value < 0.94)
        {
            myRenderer.material.color = BrownHair.Evaluate(UnityEngine.Random.Range(0f, 1f));
        }
        else if (value < 0.97)
        {
            myRenderer.material.color = GrayHair.Evaluate(UnityEngine.Random.Range(0f, 1f));
        }
        else
        {
            myRenderer.material.color = DyedHair.Evaluate(UnityEngine.Random.Range(0f, 1f));
        }
    }
}
