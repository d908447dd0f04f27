/*
 * Each time the object is enabled, gives its renderer a random material from the serialized list,
 * which must not be empty.
 */
using UnityEngine;

public class RandomMaterialSelector : MonoBehaviour
{
    [SerializeField]
    private Material[] RandomMaterials;

    private MeshRenderer myMeshRenderer;

    void Awake()
    {
        myMeshRenderer = GetComponent<MeshRenderer>();
    }
    void OnEnable()
    {
        myMeshRenderer.material = RandomMaterials[UnityEngine.Random.Range(0, RandomMaterials.Length)];
    }
}
