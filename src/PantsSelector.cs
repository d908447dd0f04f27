/*
 * Picks one random pants style on each enable and applies its pants mesh to this object's
 * MeshFilter and its belt mesh to the Belt filter.
 */
using UnityEngine;

public class PantsSelector : MonoBehaviour
{
    [System.Serializable]
    public class PantsStyle
    {
        public Mesh Pants;
        public Mesh Belt;
    }

    [SerializeField]
	private PantsStyle[] PantsStyles;

    private MeshFilter myMeshFilter;

    [SerializeField]
    private MeshFilter Belt;

	private void Awake()
	{
		myMeshFilter = GetComponent<MeshFilter>();
	}
	
	private void OnEnable()
	{
        // Requires a non-empty PantsStyles array, since the integer Random.Range excludes its
        // maximum.
        int randomIndex = UnityEngine.Random.Range(0, PantsStyles.Length);
        myMeshFilter.mesh = PantsStyles[randomIndex].Pants;
        Belt.mesh = PantsStyles[randomIndex].Belt;
	}
}
