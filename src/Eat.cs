/*
 * Snaps the object down onto whatever surface lies straight below it at start. Each frame it
 * measures the distance to the Player-tagged object and, once that passes both distance limits,
 * hides the renderers of its direct children through Active.
 */
using UnityEngine;

public class Eat : MonoBehaviour
{
	
	private Transform playerTransform;
	private bool actived;
	
	public float maxRenderingDistance = 60.0f;
	public float destroyDistance = 100.0f;
	
	
	void Start()
	{
		
		this.playerTransform = GameObject.FindWithTag("Player").transform;
		
		RaycastHit hit;
    	if(Physics.Raycast (transform.position, -Vector3.up, out hit)) 
		{
			transform.position -= new Vector3(0, hit.distance, 0);
		}
				
		
	}
	
	public bool Actived()
	{
		return actived;
	}
	
	public void Active(bool active)
	{
		actived = active;
		
		foreach (Transform child in transform)
		{
			if(null != child.renderer)
			{
				child.renderer.enabled = active;
			}
		}
		
	}
	
	
	void Update()
	{
		
		
		float distance = Vector3.Distance(playerTransform.position, transform.position);
				
		// With the defaults, this means farther than 100 units.
		if(distance > maxRenderingDistance && distance > destroyDistance)
		{
			Active(false);
		}
		
		
	}
	
}
