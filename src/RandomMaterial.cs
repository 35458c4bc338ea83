using UnityEngine;

public class RandomMaterial : MonoBehaviour {
	
	// An array of materials to pick between
	public Material[] alternateMaterials;
	
	// Use this for initialization
	void Awake () {
		// Select an element at random from the materials array and apply it to the renderer's material
		renderer.material = alternateMaterials[Random.Range(0, alternateMaterials.Length)];
	}
}
