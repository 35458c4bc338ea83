using UnityEngine;

/// <summary>
/// Has no behaviour; zombie movement is done by Zombie.Locomotion.
/// </summary>
public class Locomotion : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
