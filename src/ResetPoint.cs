/*
 * Moves the player's car to the nearest object tagged ResetPoint when "reset" is pressed on either
 * control scheme. The car is only moved when it is on the ground or IsInterplay is true. It is
 * placed above the point, its velocity is cleared, and it is turned to match the ground below by
 * raycast. The blocked flag allows one reset per press. It starts true, is cleared by releasing
 * the key or by SetActive, and is set again after each reset.
 */
using System;
using UnityEngine;

public class ResetPoint : MonoBehaviour {
	
	/// <summary>
	/// The car appears at twice the absolute value of this above the point. 0 falls back to 0.5,
	/// which gives 1 unit.
	/// </summary>
	public float heightCarAppearing;

	private GameObject player;
	private GameObject[] resetPoints;
	
	private IControl control;
	private IControl standardControl;
	
	private bool blocked;
	/// <summary>
	/// Passed to Car.IsOnGround. This class never changes it, because Update's local variable of
	/// the same name hides it.
	/// </summary>
	private bool onGround = true;
	
	/// <summary>
	/// Compares squared distances to avoid square roots. With no reset points, this throws on
	/// resetPoints[0].
	/// </summary>
	private GameObject FindResetPoint()
	{
		int closest = 0;
	    float distance = float.PositiveInfinity;
	    Vector3 position = player.transform.position;
	    for(int i = 0; i < resetPoints.Length; i++)
	    {
	       Vector3 diff = (resetPoints[i].transform.position - position);
	       float curDistance = diff.sqrMagnitude;
	       if(curDistance < distance)
	       {
	          closest = i;
	          distance = curDistance;
	       }
	    }
	    return resetPoints[closest];
	}
	
	public void SetActive()
	{
		blocked = false;
	}
	
	// Use this for initialization
	void Start () {
		// Starting blocked stops a reset key held at load from firing until it is released or
		// SetActive is called.
		blocked = true;
		if(heightCarAppearing == 0.0f)
		{
			heightCarAppearing = 0.5f;
		}
		
		control = GameObject.Find("GUI").GetComponent<Controls>().currentControl; 
		standardControl = GameObject.Find("GUI").GetComponent<Controls>().standardControl;
		player = GameObject.FindWithTag("Player");
	    // Collected once, so reset points created later are never found.
	    resetPoints = GameObject.FindGameObjectsWithTag("ResetPoint");
	}
	
	// Update is called once per frame
	void Update () {
		if(control.PressedElement("reset") || standardControl.PressedElement("reset")) 
		{
			bool onGround = player.GetComponent<Car>().IsOnGround(this.onGround);
			if(!blocked)
			{
				// If the car is airborne and not in interplay, the press is ignored, and blocked
				// stays false so holding the key retries each frame.
				if(onGround || player.GetComponent<CarSS>().IsInterplay())
				{
	                Transform closest = FindResetPoint().transform;
	                // A point at y 10 with height 0.5 puts the car at y 11.
	                player.transform.position = new Vector3(closest.position.x, 
	                    closest.position.y + Math.Abs(2 * heightCarAppearing), closest.position.z);
	                player.rigidbody.velocity = Vector3.zero;
	                player.rigidbody.angularVelocity = Vector3.zero;
	                RaycastHit hit;
	                if (Physics.Raycast(player.transform.position, Vector3.down, out hit, 100))
	                {
						// On flat ground the normal is up, so forward is right × up, the world +z
						// direction. On a slope the car tilts to the surface.
						player.transform.rotation = Quaternion.LookRotation(Vector3.Cross(Vector3.right, hit.normal), hit.normal);
	                }
					blocked = true;
				}
			}
		}
		else
		{
			blocked = false;
		}
	}
}
