/*
 * Gives a pooled character a random hair style on each enable by swapping the main and sub hair
 * meshes to one random entry. The entry's flags then choose the color: a weighted random pick of a
 * hair gradient, a random color from Colors, or white.
 */
using UnityEngine;

public class HairSelector : MonoBehaviour
{
    [System.Serializable]
    public class HairStyle
    {
        public Mesh MainHair;
        public Mesh SubHair;
        public bool RandomizeHelmetColor;
        public bool RandomizeHairColor = true;
    }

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

	[SerializeField]
	private Color[] Colors;

	[SerializeField]
	private HairStyle[] HairStyles;

	private MeshFilter myMeshFilter;
	private Renderer myRenderer;

    [SerializeField]
    private MeshFilter SubHair;

    private void Awake()
    {
		myMeshFilter = GetComponent<MeshFilter>();
		myRenderer = GetComponent<Renderer>();
    }

    private void OnEnable()
    {
		// The integer Random.Range excludes its maximum, so the index is always valid when
		// HairStyles is non-empty.
		int randomIndex = UnityEngine.Random.Range(0, HairStyles.Length);
		myMeshFilter.mesh = HairStyles[randomIndex].MainHair;
        SubHair.mesh = HairStyles[randomIndex].SubHair;

        if (HairStyles[randomIndex].RandomizeHairColor)
        {
            float value = UnityEngine.Random.Range(0f, 1f);
            // Weighted pick: below 0.88 is black (88%), then blonde, brown and gray get 3% each,
            // and dyed gets the remaining 3%.
            if (value < 0.88)
            {
                // Evaluating the gradient at a random point varies the shade within the chosen
                // hair color.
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
        else if (HairStyles[randomIndex].RandomizeHelmetColor)
        {
			myRenderer.material.color = Colors[UnityEngine.Random.Range(0, Colors.Length)];
        }
        else
        {
            myRenderer.material.color = Color.white;
        }
    }
}
