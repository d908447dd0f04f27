/*
 * Each time the object is enabled, gives it a random mesh from the serialized list, which must not
 * be empty.
 */
using UnityEngine;

public class RandomMeshSelector : MonoBehaviour
{
    [SerializeField]
    private Mesh[] RandomMeshes;

    private MeshFilter myMeshFilter;

    void Awake()
    {
        myMeshFilter = GetComponent<MeshFilter>();
    }
    void OnEnable()
    {
        myMeshFilter.mesh = RandomMeshes[UnityEngine.Random.Range(0, RandomMeshes.Length)];
    }
}
