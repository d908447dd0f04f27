/*
 * Whenever a citizen, scooter or sidewalk-accessory crash event fires, swaps this head's mesh to
 * the bash mesh for 0.2 seconds and then back to the normal mesh.
 */
using UnityEngine;
using System.Collections;

public class GoatHead : MonoBehaviour
{
    private MeshFilter myMeshFilter;

    [SerializeField]
    private Mesh GoatHeadMesh;
    [SerializeField]
    private Mesh GoatBashMesh;

    private void Awake()
    {
        myMeshFilter = GetComponent<MeshFilter>();
    }

    private void OnEnable()
    {
        CitizenMovement.OnCrash += Bash;
        Scooter.OnCrash += Bash;
        SidewalkAccessory.OnCrash += Bash;
    }

    private void OnDisable()
    {
        CitizenMovement.OnCrash -= Bash;
        Scooter.OnCrash -= Bash;
        SidewalkAccessory.OnCrash -= Bash;
    }

    private void Bash()
    {
        // Stopping any running routine first restarts the 0.2 s window on rapid crashes, so an
        // older routine cannot restore the normal mesh early.
        StopAllCoroutines();
        StartCoroutine(BashRoutine());
    }

    private IEnumerator BashRoutine()
    {
        myMeshFilter.mesh = GoatBashMesh;

        yield return new WaitForSeconds(0.2f);

        myMeshFilter.mesh = GoatHeadMesh;
    }
}
