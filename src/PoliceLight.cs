/*
 * Alternates this mesh between its own material and LitMaterial every 0.15 seconds, starting at
 * once; the serialized isLit sets which one shows first.
 */
using UnityEngine;

public class PoliceLight : MonoBehaviour {

	[SerializeField] Material LitMaterial;
	[SerializeField] bool isLit;
	MeshRenderer myMeshRenderer;
	Material diffuseMaterial;

	void Awake () {
		myMeshRenderer = GetComponent<MeshRenderer> ();
		diffuseMaterial = myMeshRenderer.material;
		InvokeRepeating ("SwitchMaterial", 0f, 0.15f);
	}

	void SwitchMaterial () {
		// Flipped before it is read, so isLit false at the start shows the original material
		// first.
		isLit = !isLit;
		if (isLit) {
			myMeshRenderer.material = diffuseMaterial;
		} else {
			myMeshRenderer.material = LitMaterial;
		}
	}
}
