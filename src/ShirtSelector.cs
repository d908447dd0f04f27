/*
 * On each enable, picks one random shirt style and applies its three meshes to this object and two
 * child mesh filters. It then copies this object's material colour to the collar.
 */
using UnityEngine;

public class ShirtSelector : MonoBehaviour
{
    [SerializeField]
    private ShirtStyle[] ShirtStyles;

    private MeshFilter myMeshFilter;
    private Renderer myRenderer;

    [SerializeField]
    private MeshFilter SubShirtA;
    [SerializeField]
    private MeshFilter SubShirtB;
    [SerializeField]
    private MeshRenderer Collar;

    [System.Serializable]
    public class ShirtStyle
    {
        public Mesh Shirt;
        public Mesh SubShirtA;
        public Mesh SubShirtB;
    }

    private void Awake()
    {
        myMeshFilter = GetComponent<MeshFilter>();
        myRenderer = GetComponent<Renderer>();
    }

    private void OnEnable()
    {
        // The integer Range excludes its maximum, so any style from 0 to Length-1 can be picked.
        // All three meshes come from that one style, so the parts match.
        int randomShirt = UnityEngine.Random.Range(0, ShirtStyles.Length);
        myMeshFilter.mesh = ShirtStyles[randomShirt].Shirt;
        SubShirtA.mesh = ShirtStyles[randomShirt].SubShirtA;
        SubShirtB.mesh = ShirtStyles[randomShirt].SubShirtB;
        // The colour is copied once, at enable time. A later change to this renderer's colour is
        // not carried to the collar.
        Collar.material.color = myRenderer.material.color;
    }
}
