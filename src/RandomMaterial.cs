/*
 * On Awake, gives this mesh a material picked at random from the array; the integer Range excludes
 * its upper bound.
 */
using UnityEngine;

public class RandomMaterial : MonoBehaviour {
	public Material[] materials;

	private void Awake () {
		GetComponent<MeshRenderer> ().material = materials [Random.Range (0, materials.Length)];
	}
}
