/*
 * Drives one pooled zombie by turning world facts into inputs for a ZombieBrain. The brain picks a
 * goal and hands it to a ZombieSpinalCord, whose output selects the clip to play and whether the
 * body moves. FixedUpdate senses, steers and cross-fades on every physics step.
 * SpinalCordCoroutine acts each time the current clip's length has elapsed, applying bumper
 * damage, attacks, eating and death, while collisions and triggers feed damage and proximity
 * inputs. Activity is stored as the radar icon's renderer state: the spawner reads it through
 * IsActive, and Init and SetActive switch it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Zombie : MonoBehaviour 
{
	public float reloadTime = 1.0f; //reload length

	public float minHealth = 50.0f; // from minHealth to maxHealth, the zombie health value will be randomed
	public float maxHealth = 100.0f;

	public float maxRenderingDistance = 60;
	public GameObject firePrefab;
	public GameObject BloodPrefab;

	public float destroyDistance = 100.0f; // zombie destroy distance	
	public float distanceVisible = 60.0f;
	public float distanceMoving = 1.0f;
	public float turnSpeed = 90.0f;

	public AnimationClip[] arisesAnimation;
	public AnimationClip[] idlesAnimation;
	public AnimationClip[] walksAnimation;
	public AnimationClip[] hitReactionsAnimation;
	public AnimationClip[] attacksAnimation;
	public AnimationClip[] deathsAnimation;
	public AnimationClip[] rotatesAnimation;
	public AnimationClip[] eatAnimations;
	public AnimationClip[] crawlAnimations;
	public AnimationClip fallAnimation;

	public float minHitHealthPlayer = 0.005f; // min and max hit damage for health player
	public float maxHitHealthPlayer = 0.01f; // min and max hit damage for health player

	/// <summary>
	/// Indexed in step with walksAnimation. The last entry also serves as the crawl step width.
	/// </summary>
	public float[] widthSteps; // width steps for each walking animations

	/// <summary>
	/// Seconds into an attack clip at which the player is damaged, indexed in step with
	/// attacksAnimation. The last entry is used for crawl attacks.
	/// </summary>
	public float[] attackPoints; // where the zombie acts, when animation attack is playing

	public float minHit = 1.0f; // min physics force for hit for zombie

	/// <summary>
	/// Used as a divisor: by default the zombie falls into crawl mode once health reaches a third
	/// of its starting value.
	/// </summary>
	public float crawlPartHealth = 3; //health part for zombie crawl mode
	public float deflate = 3; // punch for player

	public float deviationSpeed = 0.5f; // how to fast zombie eves deviating from virtualPurpose when wandering around

	public float angleToMove = 45f; // if the angle to target bigger on this value, then zombie will spin before move

	public float bumperHit = 50.0f; // value of damage for zombie by hitting bumper
	public float timeDestroy = 5; // time for destroying zombie from scene after death

	/// <summary>
	/// The current wander target, chosen within wanderRadius of spawnTransform on x and z.
	/// </summary>
	Vector3 virtualPurpose = new Vector3(0, 0, 0);

	/// <summary>
	/// Forward speed in units per second, derived from step width divided by clip length.
	/// </summary>
	float velocity;

	Transform thisTransform;
	Transform playerTransform;
	Transform meatTransform;
	Transform spawnTransform;
	CountObjectsScript meatScript;
	CountObjectsScript eatenMeatScript;
	
	SkinnedMeshRenderer skinnedMeshRenderer;
	Animation thisAnimation;

	float health;
	float currentMaxHealth;
	float crawlModeHealth;

	GameObject player;
	float hitConstant = 10000; // constant for knetic energy to physics force
	/// <summary>
	/// Kinetic energy of the latest collision. Hit divides it by hitConstant to get damage.
	/// </summary>
	float energy; // energy by physics relative velocity

	float wanderRadius;
	float attackPoint;

	/// <summary>
	/// Holds one clip per spinal cord output, indexed by the EOutput value, and is refilled by each
	/// Init.
	/// </summary>
	AnimationClip[] currentAnimations = new AnimationClip[15];
	string currentAnimationName;	

	bool onBumper = false;
	/// <summary>
	/// SetActive(false) sets both flags, so a pending Dead and the next spinal cord pass are
	/// skipped.
	/// </summary>
	bool ignoreDead;
	bool ignoreSpinalCord;

	ZombieBrain brain;
	ZombieSpinalCord spinalCord;
	ZombieAudioPlay audioPlay;

	Radar.CacheElement radarElement;

	CountObjectsScript[] meatScripts;
	GameObject[] meats;

	TimerLbl timer_;

	// initialization
	public void Awake()
	{
		timer_ = GameObject.Find("TimerLbl").GetComponent<TimerLbl>();

		radarElement = GameObject.Find("GUI").GetComponent<Radar>().Add(this.gameObject, Radar.EType.ZOMBIE);

		audioPlay = this.gameObject.GetComponent<ZombieAudioPlay>();

		spinalCord = new ZombieSpinalCord(audioPlay);		
		brain = new ZombieBrain(spinalCord, audioPlay);

		crawlModeHealth = health / crawlPartHealth;
	}

	public void Start()
	{
		thisTransform = transform;

		player = GameObject.FindWithTag("Player");
		playerTransform = player.transform;
	
		meats = GameObject.FindGameObjectsWithTag("Eat");
		meatScripts = new CountObjectsScript[meats.Length];

		for(int i = 0; i < meats.Length; i += 1)
		{
			// Each Eat object needs a child named Eat Trigger that carries a CountObjectsScript.
			// The two arrays stay index-aligned for FindEats.
			meatScripts[i] = meats[i].transform.FindChild("Eat Trigger").GetComponent<CountObjectsScript>();
		}
			
		thisAnimation = GetComponentInChildren<Animation>();
		if (!thisAnimation) 
		{
			DT.Log("The character you would like to control doesn't have animations. Moving her might look weird.");
		}

		skinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
		// Stays hidden until FixedUpdate finds the zombie active and within maxRenderingDistance.
		skinnedMeshRenderer.enabled = false;

		StartCoroutine(SpinalCordCoroutine());
	}

	void FindEats()
	{	
		if(meats == null)
			return;

		// Picks the nearest tagged meat. Distances of 1000000 or more are never chosen, and with
		// no candidate the previous target is kept.
		float min = 1000000;
		int index = -1;
		for(int i = 0; i < meats.Length; i += 1)
		{
			float distance = Vector3.Distance(meats[i].transform.position , thisTransform.position);
			
			if(min > distance)
			{
				min = distance;
				index = i;
			}
		}

		if(index > -1)
		{	
			meatScript = meatScripts[index];
			meatTransform = meats[index].transform;
		}
	}
	// startegically new parameters for zombie and wipe him
	public void Init(Transform spawnTransform_, float radius)
	{
		// Example: minHealth 50, maxHealth 100, crawlPartHealth 3 and a roll of 90 give crawl mode
		// at health 30.
		currentMaxHealth = health = Random.Range(minHealth, maxHealth);
		crawlModeHealth = health / crawlPartHealth;
		
		// Turning the renderers and the radar icon back on makes IsActive true again, which is
		// what the spawner checks.
		SetActive(true);		

		spinalCord.Reset();
		brain.Reset();

		spawnTransform = spawnTransform_;
		wanderRadius = radius;
		
		NewVirtualPurpose();

		thisAnimation = GetComponentInChildren<Animation>();

		currentAnimations[(int)ZombieSpinalCord.EOutput.IDLE] = idlesAnimation[Random.Range(0, idlesAnimation.Length)];

		// One index picks both the attack clip and its attackPoint, so the two arrays must line
		// up.
		int n = Random.Range(0, attacksAnimation.Length);
		currentAnimations[(int)ZombieSpinalCord.EOutput.ATTACK] = attacksAnimation[n];
		attackPoint = attackPoints[n];

		currentAnimations[(int)ZombieSpinalCord.EOutput.HIT_REACTION] = hitReactionsAnimation[Random.Range(0, hitReactionsAnimation.Length)];
		currentAnimations[(int)ZombieSpinalCord.EOutput.DEATH] = deathsAnimation[Random.Range(0, deathsAnimation.Length)];
		currentAnimations[(int)ZombieSpinalCord.EOutput.ROTATE] = rotatesAnimation[Random.Range(0, rotatesAnimation.Length)];

		// eatAnimations needs at least three clips and crawlAnimations at least four. Crawl move
		// reuses the crawl attack clip.
		currentAnimations[(int)ZombieSpinalCord.EOutput.EAT_START] = eatAnimations[0];
		currentAnimations[(int)ZombieSpinalCord.EOutput.EAT] = eatAnimations[1];
		currentAnimations[(int)ZombieSpinalCord.EOutput.EAT_STOP] = eatAnimations[2];

		currentAnimations[(int)ZombieSpinalCord.EOutput.FALL] = fallAnimation;

		currentAnimations[(int)ZombieSpinalCord.EOutput.CRAWL] = crawlAnimations[0];
		currentAnimations[(int)ZombieSpinalCord.EOutput.CRAWL_ATTACK] = crawlAnimations[1];
		currentAnimations[(int)ZombieSpinalCord.EOutput.CRAWL_ROTATE] = crawlAnimations[2];
		currentAnimations[(int)ZombieSpinalCord.EOutput.CRAWL_BEING] = crawlAnimations[3];
		currentAnimations[(int)ZombieSpinalCord.EOutput.CRAWL_MOVE] = crawlAnimations[1];

		
		n = Random.Range(0, walksAnimation.Length);
		currentAnimations[(int)ZombieSpinalCord.EOutput.MOVE] = walksAnimation[n];
		// Example: a 1.5 unit step over a 1.2 second clip gives a velocity of 1.25.
		velocity = widthSteps[n] / walksAnimation[n].length;

		currentAnimationName = currentAnimations[(int)ZombieSpinalCord.EOutput.IDLE].name;

		// Done last, so the nearest meat is chosen from the revived position.
		FindEats();
	}

	// find new position for zombie
	private void NewVirtualPurpose()
	{
		virtualPurpose = new Vector3(Random.Range(spawnTransform.position.x - wanderRadius, spawnTransform.position.x + wanderRadius), 
						    	     spawnTransform.position.y,
						  		     Random.Range(spawnTransform.position.z - wanderRadius, spawnTransform.position.z + wanderRadius)
						        	 );
	}

	// each updating of physics
	private void FixedUpdate() 
	{
		// Beyond maxRenderingDistance, or while inactive, the zombie is hidden and its body
		// sleeps. Beyond destroyDistance it goes back to the pool.
		float distance = Vector3.Distance(playerTransform.position, thisTransform.position);
		//depends of distance from player
		if(distance < maxRenderingDistance && IsActive())
		{			
			skinnedMeshRenderer.enabled = true;

			CheckChange(distance);

			Locomotion();//move
			
			// rude states change of spinal cord and brain
			brain.UpdateReaction();
			// The clip name changes only when the spinal cord's UpdateReaction reports a change.
			if(spinalCord.UpdateReaction())
			{
				currentAnimationName = currentAnimations[(int)spinalCord.Output()].name;
			}
		
			// playing animation
			thisAnimation.CrossFade(currentAnimationName);
		}
		else
		{		
			skinnedMeshRenderer.enabled = false;
			
			rigidbody.Sleep();

			if(distance > destroyDistance)
			{
				SetActive(false);
			}
		}
	}

	private void CheckChange(float distance)
	{
		// Dead zombies stop sensing, so their inputs stay frozen.
		if(brain.GetInput(ZombieBrain.EInput.DEATH) == true)
			return;

		if(meatTransform != null)
		{
			float meatDistance = Vector3.Distance(meatTransform.position , thisTransform.position);
			// FREE_EAT mirrors whether the meat's counter reads zero. Each flag is written only
			// when it differs, because every InputChange makes the brain recompute its goal and
			// raise its audio event on the next UpdateReaction.
			if(meatScript.Get() == 0 && !brain.GetInput(ZombieBrain.EInput.FREE_EAT))
			{
				brain.InputChange(ZombieBrain.EInput.FREE_EAT, true);			
			}

			if(meatScript.Get() != 0 && brain.GetInput(ZombieBrain.EInput.FREE_EAT))
			{
				brain.InputChange(ZombieBrain.EInput.FREE_EAT, false);
			}

			if(meatDistance < distanceVisible && !brain.GetInput(ZombieBrain.EInput.VISIBLE_EAT))
			{
				brain.InputChange(ZombieBrain.EInput.VISIBLE_EAT, true);
			}

			// At exactly distanceVisible neither branch runs, and the flag keeps its value.
			if(meatDistance > distanceVisible && brain.GetInput(ZombieBrain.EInput.VISIBLE_EAT))
			{
				brain.InputChange(ZombieBrain.EInput.VISIBLE_EAT, false);
			}
		}
		
		if(distance < distanceVisible && !brain.GetInput(ZombieBrain.EInput.VISIBLE_PLAYER))
		{
			brain.InputChange(ZombieBrain.EInput.VISIBLE_PLAYER, true);
		}

		if(distance > distanceVisible && brain.GetInput(ZombieBrain.EInput.VISIBLE_PLAYER))
		{
			brain.InputChange(ZombieBrain.EInput.VISIBLE_PLAYER, false);
		}
	}

	IEnumerator SpinalCordCoroutine()
	{
		while(true)
		{
			// Each pass waits out the full length of the current output's clip, so reactions
			// happen at clip boundaries.
			yield return new WaitForSeconds(currentAnimations[(int)spinalCord.Output()].length);
		
			if(!ignoreSpinalCord)
			{
				switch(spinalCord.Output())
				{
					case ZombieSpinalCord.EOutput.HIT_REACTION: 
					{ 
						// While the zombie is still on the bumper, HIT stays set for another
						// round.
						if(!onBumper)
							spinalCord.InputChange(ZombieSpinalCord.EInput.HIT, false);
					} break;
					case ZombieSpinalCord.EOutput.FALL: 
					{
						// Once the fall clip has played, the brain and the spinal cord both enter
						// crawl mode. Speed and attack timing then switch to the last widthSteps
						// and attackPoints entries together with the crawl clip.
						brain.InputChange(ZombieBrain.EInput.CRAWL, true);
						
						spinalCord.InputChange(ZombieSpinalCord.EInput.CRAWL, true); 
						
						velocity =  widthSteps[widthSteps.Length - 1] / crawlAnimations[1].length;
						attackPoint = attackPoints[attackPoints.Length - 1];
					} break;
				}			
			
				if(spinalCord.Output() != ZombieSpinalCord.EOutput.DEATH)
				{
					// Standing on the bumper costs one hit per pass, and each of those hits adds
					// bumperHit.
					if(onBumper && health > 0)
					{
						Hit();
					}				
				
					if(spinalCord.Output() == ZombieSpinalCord.EOutput.ATTACK ||
					   spinalCord.Output() == ZombieSpinalCord.EOutput.CRAWL_ATTACK)
					{
						// The damage itself is delayed inside PlayerHit.
						StartCoroutine(PlayerHit());
					}

					if(spinalCord.Output() == ZombieSpinalCord.EOutput.EAT_START)
					{
						spinalCord.InputChange(ZombieSpinalCord.EInput.EAT_STARTED, true);
					
						// Increments the counter of the meat being eaten. OnTriggerExit decrements
						// it when the zombie leaves that meat's trigger.
						eatenMeatScript = meatScript;
						if(eatenMeatScript != null)
							eatenMeatScript.Inc();
					}
					else
					{
						if((brain.Output() != ZombieBrain.EOutput.EATER) && spinalCord.GetInput(ZombieSpinalCord.EInput.EAT_STARTED))						
						{
							spinalCord.InputChange(ZombieSpinalCord.EInput.EAT_STARTED, false);						
						}
					}
				}
				else
				{
					velocity = 0;
					// Dead recycles the zombie after timeDestroy unless SetActive(false) ran
					// meanwhile. The pass waits for it, so one Dead runs per death.
					if(IsActive())
						yield return StartCoroutine(Dead());
				}
			}
			else
			{
				// The first pass after SetActive(false) only clears the flag, so outputs left from
				// before pooling are not acted on.
				ignoreSpinalCord = false;
			}
		}
	}

	IEnumerator Dead()
	{
		ignoreDead = false;
		yield return new WaitForSeconds(timeDestroy);

		if(!ignoreDead)
		{
			SetActive(false);
		}
		else
		{
			ignoreDead = false;
		}
	}

	IEnumerator PlayerHit()
	{
		// Damage lands attackPoint seconds after the attack starts, and only if the player is
		// still near at that moment.
		yield return new WaitForSeconds(attackPoint);

		if(brain.GetInput(ZombieBrain.EInput.NEAR_PLAYER))
		{
			CarSS playerScript = player.GetComponent<CarSS>();
			playerScript.OnHit(Random.Range(minHitHealthPlayer, maxHitHealthPlayer));

			audioPlay.OnBlow();
		}
	}

	public bool IsActive()
	{
		// Activity lives in the radar icon's renderer, which SetActive also switches.
		return radarElement.iconObject.renderer.enabled;
	}

	public void SetActive(bool active)
	{
		if(!active)
		{
			ignoreDead = true;
			ignoreSpinalCord = true;
		}
		
		radarElement.iconObject.renderer.enabled = active;
		foreach (Transform child in transform) 
		{
			if(null != child.renderer)
				child.renderer.enabled = active;
		}
	}

	void OnTriggerEnter(Collider other) 
	{	
		if(brain.GetInput(ZombieBrain.EInput.DEATH) == true || !IsActive())
			return;
		
		if(other.transform.parent != null && other.transform.parent.gameObject.name == "Player")
		{
			// Touching the player's Main Trigger marks the player as near and also applies a hit
			// using the latest collision energy.
			if(("Main Trigger" == other.gameObject.name) && 
			   (other.transform.parent.gameObject.name == "Player"))
			{
				brain.InputChange(ZombieBrain.EInput.NEAR_PLAYER, true);

				if(health > 0)
				{
					Hit();
				}
			}

			if("Bumper Trigger" == other.gameObject.name)
			{
				// While this stays set, each spinal cord pass applies a bumper hit.
				onBumper = true;
			}
		}

		if("Eat Trigger" == other.gameObject.name)
		{			
			brain.InputChange(ZombieBrain.EInput.NEAR_EAT, true);
		}

		if("Water" == other.gameObject.tag)
		{
			// Water kills without going through Hit, so no kill is counted here.
			health = 0;
			brain.InputChange(ZombieBrain.EInput.DEATH, true);
		}
	}

	void OnTriggerExit(Collider other) 
	{
		if("Main Trigger" == other.gameObject.name)
		{			
			brain.InputChange(ZombieBrain.EInput.NEAR_PLAYER, false);
		}

		if("Bumper Trigger" == other.gameObject.name)
		{
			onBumper = false;
		}

		if("Eat Trigger" == other.gameObject.name)
		{
			// Undoes the counter increment made at EAT_START.
			if(eatenMeatScript != null)
				eatenMeatScript.Dec();
			eatenMeatScript = null;
			
			brain.InputChange(ZombieBrain.EInput.NEAR_EAT, false);
		}
	}
	
	void Hit()
	{	
		bool mayDie = false;

		// A zombie killed in one hit from full health goes back to the pool at once, with no death
		// animation. Otherwise DEATH is raised, and the spinal cord pass later runs Dead.
		if(health == currentMaxHealth)
		{
			mayDie = true;
		}

		// Example: a relative speed of 20 with player mass 1000 gives energy 200000 and a hit of
		// 20. On the bumper, bumperHit 50 raises it to 70.
		float hit = energy / hitConstant;

		if(onBumper)
		{
			hit += bumperHit;
		}

		// Hits of minHit or less are ignored entirely, including the blood and the sound.
		if(hit > minHit)
		{
			health -= hit;
			spinalCord.InputChange(ZombieSpinalCord.EInput.HIT, true);
			
			// A single large hit can set both falling and dying.
			if(health <= crawlModeHealth)
			{
				spinalCord.InputChange(ZombieSpinalCord.EInput.FALL, true);
			}

			if(health <= 0)
			{
				StatZombieLbl.CountOfKilledZombie ();
				Statistics.IncKilledZombie ();
				timer_.zombieBonus();

				if(!mayDie)
				{
					brain.InputChange(ZombieBrain.EInput.DEATH, true);
				}
				else
				{
					SetActive(false);
				}
	
			}

			Instantiate(BloodPrefab, thisTransform.position, thisTransform.rotation);
			audioPlay.OnHit();
		}
	}

	void OnCollisionEnter(Collision collision) 
	{	
		// The energy uses the player's mass whatever was struck, and is kept for the next Hit.
		energy = collision.relativeVelocity.magnitude * collision.relativeVelocity.magnitude * 
				player.rigidbody.mass / 2;

		// Contact with terrain never counts as an obstacle.
		if(collision.gameObject.name != "terrain")
		{
			brain.InputChange(ZombieBrain.EInput.COLLISION, true);
		}
	}

	void OnCollisionExit(Collision collision) 
	{ 
		if(collision.gameObject.name != "terrain")
		{
			brain.InputChange(ZombieBrain.EInput.COLLISION, false);
		}
	}

	float AngleTo(Vector3 position)
	{
		Vector3 direction = (position - thisTransform.position).normalized;
		return Vector3.Angle(thisTransform.forward, direction);
	}	

	void RotateTo(Vector3 position, float angle)
	{
		// Example: turnSpeed 90 at a 0.02 second step allows 1.8 degrees, so with 45 degrees to go
		// Slerp moves 0.04 of the way. At or below the limit, no turn is applied.
		float rotationLimit = turnSpeed * Time.deltaTime;
		
		Quaternion targetRotation = Quaternion.LookRotation(position - thisTransform.position);
		targetRotation.x = 0;
		targetRotation.z = 0;
			
		if(rotationLimit < angle)
		{		
			thisTransform.rotation = Quaternion.Slerp (thisTransform.rotation, targetRotation, rotationLimit / angle);
		}
	}

	void Locomotion()
	{
		if(brain.GetInput(ZombieBrain.EInput.DEATH) == true)
			return;
				
		float angleTo = 0;

		switch(brain.Output())
		{
			// Each goal steers toward its own target. Turning happens on every step, but movement
			// happens only under the spinal cord outputs checked below.
			case ZombieBrain.EOutput.RELOCATION_FROM_COLLISION: 
			{
				if(spinalCord.Output() == ZombieSpinalCord.EOutput.ROTATE)
				{
					// While turning away from an obstacle, a new random target is picked on every
					// step.
					NewVirtualPurpose();			
				}

				angleTo = AngleTo(virtualPurpose);
				RotateTo(virtualPurpose, angleTo);
			}
			break;
			case ZombieBrain.EOutput.WANDER: 
			{
				// Within half a unit, the target counts as reached.
				if(Vector3.Distance(virtualPurpose, thisTransform.position) < 0.5f)
				{
					NewVirtualPurpose();
				}

				angleTo = AngleTo(virtualPurpose);
				RotateTo(virtualPurpose, angleTo);
			}
			break;
			case ZombieBrain.EOutput.RELOCATION_TO_EAT: case ZombieBrain.EOutput.EATER:
			{
				if(meatTransform != null)
				{
					angleTo = AngleTo(meatTransform.position);
					RotateTo(meatTransform.position, angleTo);
				}
			}
			break;
			case ZombieBrain.EOutput.RELOCATION_TO_PLAYER: case ZombieBrain.EOutput.ATTAKER:
			{
				angleTo = AngleTo(playerTransform.position);
				RotateTo(playerTransform.position, angleTo);
			}
			break;
			default: break;
		}
		
		if(spinalCord.Output() == ZombieSpinalCord.EOutput.MOVE || 
			spinalCord.Output() == ZombieSpinalCord.EOutput.ROTATE ||
			spinalCord.Output() == ZombieSpinalCord.EOutput.CRAWL_MOVE ||
			spinalCord.Output() == ZombieSpinalCord.EOutput.CRAWL_ROTATE
			)
		{	
			// Example: with angleToMove 45 and 60 degrees to the target, the body stops and ROTATE
			// is raised. Under 45 degrees it walks forward at velocity and ROTATE is cleared.
			if(angleTo < angleToMove)
			{
				Vector3 move = thisTransform.forward * velocity;
			
				// Vertical speed is kept so that gravity still acts.
				rigidbody.velocity = new Vector3(move.x, rigidbody.velocity.y, move.z);
			
				if(spinalCord.GetInput(ZombieSpinalCord.EInput.ROTATE))
				{
					spinalCord.InputChange(ZombieSpinalCord.EInput.ROTATE, false);
				}
			}
			else
			{
				rigidbody.velocity = new Vector3(0, 0, 0);

				if(spinalCord.GetInput(ZombieSpinalCord.EInput.ROTATE) == false)
				{
					spinalCord.InputChange(ZombieSpinalCord.EInput.ROTATE, true);
				}
			}
		}
	}
}
