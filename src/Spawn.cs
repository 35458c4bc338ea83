/*
 * Keeps fixed pools of zombies and meat pieces and recycles them around the player rather than
 * creating objects during play. Start builds each pool once at a default position, pairing a
 * physics body with a randomly picked visual model, and then starts Do. Once a second, Do finds
 * pooled items whose scripts report them inactive and moves them to spawn points lying in a ring
 * around the player. Awake must have found the spawn points and the player before Start and Do use
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Spawn : MonoBehaviour 
{
	public Transform zombieDefaultPosition;
	public Transform eatDefaultPosition;
	public Transform zombiePrefab;
	public Transform meatPrefab;

	/// <summary>
	/// Pool sizes: Start allocates exactly this many of each kind, and Do never grows the pools.
	/// </summary>
	public int numberOfZombsAtSpawnPoint = 8;
	public int numberOfMeatsAtSpawnPoint = 2;

	public Transform[] meatPrefabs;
	public AnimationClip[] meatAnimationClips;

	public Transform[] zombiePrefabs;

	/// <summary>
	/// A spawn point counts only when its distance to the player is strictly between these two
	/// values, so by default it must lie between 80 and 100 units away.
	/// </summary>
	public float playerToSPointDistance_min = 80.0f;
	public float playerToSPointDistance_max = 100.0f;

	/// <summary>
	/// Caps how many inactive zombies one pass of Do revives. Passes run one second apart.
	/// </summary>
	public int howManyZombsMayBeCreatedPerSecond = 4;

	public GameObject[] allSpawnPoints;
	GameObject[] nearSpawnPoints;

	Element[] zombies;
	Element[] meats;

	Transform playerTransform;

	/// <summary>
	/// One pooled item. main holds the physics body and its script, and animation is the visual
	/// model parented under it. Zombies fill only zombieScript and meats fill only meatScript.
	/// </summary>
	class Element
	{
		public Transform main;
		public Transform animation;
		public Zombie zombieScript;
		public Eat meatScript;
	}

	void Awake()
	{
		allSpawnPoints = GameObject.FindGameObjectsWithTag("Spawnpoint");
		playerTransform = GameObject.FindWithTag("Player").transform;
	}

	void Start()
	{
		zombies = new Element[numberOfZombsAtSpawnPoint];
		meats = new Element[numberOfMeatsAtSpawnPoint];

		Vector3 createdPosition = zombieDefaultPosition.position;

		for(int i = 0; i < numberOfZombsAtSpawnPoint; i += 1)
		{			
			Element element = new Element();
			element.main = (Transform)Instantiate(zombiePrefab, createdPosition, Quaternion.Euler(0, 0, 0));
			element.animation = (Transform)Instantiate(zombiePrefabs[Random.Range(0, zombiePrefabs.Length)]);
			element.animation.parent = element.main;
			// The model sits one unit below its body's origin, and Do places revived zombie bodies
			// one unit above the position it finds.
			element.animation.localPosition = new Vector3(0, -1, 0);
			element.animation.localRotation = new Quaternion(0, 0, 0, 1);			
			element.zombieScript = element.main.gameObject.GetComponent<Zombie>();
			// Each new zombie wanders around the spawner itself with radius 10 until Do re-inits
			// it at a spawn point.
			element.zombieScript.Init(transform, 10);
			zombies[i] = element;
		}

		createdPosition = eatDefaultPosition.position;

		for(int i = 0; i < numberOfMeatsAtSpawnPoint; i += 1)
		{			
			Element element = new Element();
			element.main = (Transform)Instantiate(meatPrefab, createdPosition, Quaternion.Euler(0, 0, 0));
			element.animation = (Transform)Instantiate(meatPrefabs[Random.Range(0, meatPrefabs.Length)]);
			element.animation.parent = element.main;
			element.animation.localPosition = new Vector3(0, 0, 0);
			element.animation.localRotation = new Quaternion(0, 0, 0, 1);			
			// Each meat gets one random clip from meatAnimationClips and plays it by name.
			element.animation.animation.clip = meatAnimationClips[Random.Range(0, meatAnimationClips.Length)];			
			element.animation.GetComponentInChildren<Animation>().Play(element.animation.animation.clip.name);
			element.meatScript = element.main.gameObject.GetComponent<Eat>();
			
			meats[i] = element;
		}

		StartCoroutine(Do());
	}

	IEnumerator Do()
	{
		List<Element> notActiveZombies = new List<Element>();
		List<Element> notActiveMeats = new List<Element>();

		while(true)
		{
			notActiveZombies.Clear();
			notActiveMeats.Clear();

			foreach(Element element in zombies)
			{
				if(!element.zombieScript.IsActive())
				{
					notActiveZombies.Add(element);
				}
			}

			foreach(Element element in meats)
			{
				if(!element.meatScript.Actived())
				{
					notActiveMeats.Add(element);
				}
			}

			if(notActiveZombies.Count > 0)
			{
				// Rebuilt on every pass because the player moves. Only the first
				// nearSpawnPointsCount entries are filled and read.
				nearSpawnPoints = new GameObject[allSpawnPoints.Length];
				int nearSpawnPointsCount = 0;

				for(int i = 0; i < allSpawnPoints.Length; i += 1)
				{
					float distance = Vector3.Distance(playerTransform.position, allSpawnPoints[i].transform.position);

					if(	distance > playerToSPointDistance_min && 
						distance < playerToSPointDistance_max )
					{						
						nearSpawnPoints[nearSpawnPointsCount] = allSpawnPoints[i];
						nearSpawnPointsCount += 1;
					}
				}

				if(nearSpawnPointsCount > 0)
				{
					Vector3 correctPosition = new Vector3();

					int createsCount;
					// Example: 6 inactive zombies with a cap of 4 gives createsCount 4, and the
					// other 2 wait for the next pass.
					if(howManyZombsMayBeCreatedPerSecond < notActiveZombies.Count)
						createsCount = howManyZombsMayBeCreatedPerSecond;
					else
						createsCount = notActiveZombies.Count;

					// Every inactive meat is moved with no cap, but only on passes where at least
					// one zombie is inactive and a spawn point is in range. A failed NewPosition
					// ends the loop and leaves the rest for a later pass.
					for(int i = 0; i < notActiveMeats.Count; i += 1)
					{
						Transform spawnPoint = nearSpawnPoints[Random.Range(0, nearSpawnPointsCount)].transform;

						if(!NewPosition(spawnPoint, out correctPosition))
						{
							break;
						}

						float newAngle = Random.Range(0.0f, 360.0f);

						notActiveMeats[i].main.position = correctPosition;
						notActiveMeats[i].main.rotation = Quaternion.Euler(0, newAngle, 0);

						notActiveMeats[i].meatScript.Active(true);
					}

					for(int i = 0; i < createsCount; i += 1)
					{
						Transform spawnPoint = nearSpawnPoints[Random.Range(0, nearSpawnPointsCount)].transform;
						
						if(!NewPosition(spawnPoint, out correctPosition))
						{
							break;
						}						

						// Lifted by one unit so the body starts above the point found.
						correctPosition.y += 1;
					
						notActiveZombies[i].main.gameObject.active = true;
						notActiveZombies[i].main.position = correctPosition;					
						// Init resets health, brain and animations, and uses the spawn point's z
						// scale as the wander radius.
						notActiveZombies[i].zombieScript.Init(spawnPoint, spawnPoint.localScale.z);
					}
				}
			}

			yield return new WaitForSeconds(1);
		}
	}
}
