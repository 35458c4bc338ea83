/*
 * On collisions faster than 2 with objects not tagged "Enemy", it spawns a spark at each contact
 * and scales damping and lifetime by impact speed.
 */
using UnityEngine;



/**
 * Детектор столкновений
 */
public class SparksCollider : MonoBehaviour {
	

	public GameObject sparkPrefab;



void  OnCollisionEnter ( Collision collision  ){
if (collision.relativeVelocity.magnitude > 2.0f) if(collision.gameObject.tag != "Enemy")		
		
		foreach (ContactPoint c in collision.contacts){
	
			// The scan ends at the first contact whose own collider has any other name.
			if(c.thisCollider.name != "chassis collider") return;
			GameObject go = (GameObject) Instantiate(sparkPrefab);
			SparksValues sv = (SparksValues) go.GetComponent("SparksValues");
			// At speed 10, damping is 100 / 5 = 20 and lifetime 0.1 s.
			sv.damping = (collision.relativeVelocity.magnitude * collision.relativeVelocity.magnitude) / 5;
			sv.timeLive = collision.relativeVelocity.magnitude / 100;
			go.transform.position = c.point;			
		}
}

}
