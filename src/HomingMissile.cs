using UnityEngine;

/**
 * Интересный скрипт, который на сонове угла между кграуйм взрывпакетом и пулей, вычисляет сторону и 
 * отправляет взрывпакет в нужную сторону (изменяет фокус-вектор)
 */
public class HomingMissile : MonoBehaviour {
	public Transform target; //the enemy that the rocket will seek
	public float speed = 10;
	public float turnSpeed = 100;
	public GameObject explosionPrefab; //our particle effect prefab that will get instantiated once the object has reached its destination and has exploded
	public float explosionTime = 5.0f; //how long until our object automatically explodes if it does not collide or reach destination
	
	public AudioClip aExplode;
	// Cached references ---------
	private Transform _thisTransform;
	// ---------------------------
	
	public GameObject player;
	private CarSS carSS;
	
	void Start() {
		// Start needs player assigned; HomingMissile.Explode calls carSS and throws without it.
		carSS = player.GetComponent<CarSS>();	
	}
	
	public void Awake() {
		//Cache this transform
		_thisTransform = transform;
		// The target found here is the Player-tagged object, replacing any value set in the
		// inspector.
		target = GameObject.FindWithTag("Player").transform;
	}
	
	public void Update() {
		
		//here we reduce the life of our missile
		explosionTime -= Time.deltaTime;
		
		//if we have no more life time, BOOM!
		//otherwise we continue on our travels
		if (explosionTime <= 0) {
			Explode();
		} else {
			
			//we need to keep track of our distance for this and the next frame
			//the object is travelling in this frame
			Vector3 distance = _thisTransform.forward * speed * Time.deltaTime;
	
			//if our object is targetting something
			if (target != null) {
				
				//if it exists, we calculate the vector towards the direction it while hopefully get us to the target
				Vector3 targetDir = target.position - _thisTransform.position;
				
				//next we determine how long the object will be travelling in this frame
				//this is essential because the faster our object moves, the distance it travels 
				//will have a larger value, and thus more time will pass for a given frame
				float rotSpeed = turnSpeed * Time.deltaTime;
				
				//the angle between our object and the target calculated with target angle - current angle
				//this is done to discover the difference, and why we normalize the vectors between the current angle and the target angle with a distance of one
				float angle = Vector3.Angle(_thisTransform.forward, targetDir);
				
				//if the angle is closer to nothing, we simply keep the current orientation of our missle
				if (angle <= rotSpeed)
					_thisTransform.forward = targetDir.normalized;
				//otherwise we determine how far away our next frame of turning will be away from the enemy
				//and using that as our factor determine the between the current angle and the target angle and interpolate between those two
				else
					_thisTransform.forward = Vector3.Slerp(_thisTransform.forward, targetDir.normalized, rotSpeed / angle);
				
				//the distance between our current object and our target
				float distanceBetween = targetDir.magnitude;
				
				//if our object is about to reach our target (the enemy) it will explode
				//this is last-second to try and ensure that is actually reaches it this frame
				if (distanceBetween < distance.magnitude) {
					// Exploding when the target is closer than one frame's step stops the missile
					// passing through it.
					Explode();
					return;
				} 
			}
	
			//we add our movement vector to our object's position
			_thisTransform.position += distance;
		}
	}
	
	public void Explode() {
		//when our object explodes, or is told do so by the script, we instantiate our explosion animation
		//for more control, we have the explosion oriented towards the previous forward vector of the missile
		if (explosionPrefab != null) //if true, meaning we have an actual explosion, we instantiate it
			Instantiate(explosionPrefab, _thisTransform.position, _thisTransform.rotation);
		
		//this line destroys our object
		Destroy(gameObject);
		
		// Each explosion, including one from the timeout, deals 0.03 damage to the player's car
		// even if it missed.
		carSS.OnHit(0.03f);
		
		//play exploding sound!
		AudioSources.PlayAudioClip(aExplode, 1f, _thisTransform);
	}
}
