/*
 * On each enable, picks one random sleeve style and applies its sleeve mesh to this object and its
 * hand mesh to the Hand filter.
 */
using UnityEngine;

public class SleeveSelector : MonoBehaviour
{
    [SerializeField]
    private SleeveStyle[] SleeveStyles;

    private MeshFilter myMeshFilter;

    [SerializeField]
    private MeshFilter Hand;

    [System.Serializable]
    public class SleeveStyle
    {
        public Mesh Sleeve;
        public Mesh Hand;
    }

    private void Awake()
    {
        myMeshFilter = GetComponent<MeshFilter>();
    }

    private void OnEnable()
    {
        // The integer Range excludes Length, so every style can be picked. Sleeve and hand come
        // from the same entry, so they stay paired.
        int random = UnityEngine.Random.Range(0, SleeveStyles.Length);
        myMeshFilter.mesh = SleeveStyles[random].Sleeve;
        Hand.mesh = SleeveStyles[random].Hand;
    }
}
