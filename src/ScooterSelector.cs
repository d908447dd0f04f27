/*
 * Gives this object a randomly chosen mesh from ScooterMeshes each time it is enabled.
 */
using UnityEngine;

public class ScooterSelector : MonoBehaviour
{
  [SerializeField]
  Mesh[] ScooterMeshes;

  MeshFilter myMeshFilter;

  void Awake()
  {
    myMeshFilter = GetComponent<MeshFilter>();
  } // Awake()

  void OnEnable()
  {
    myMeshFilter.mesh = ScooterMeshes[Random.Range(0, ScooterMeshes.Length)];
  } // OnEnable()

}
