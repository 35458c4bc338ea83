/*
 * Slides gateObject up by maxHeight and back down. It spawns lightningPrefab once the gate has
 * fully opened and destroys it once the gate has fully closed. Open and Close capture the start
 * point, Update lerps toward endPosition, and Opened and Closed turn true only after movement
 * stops.
 */
using UnityEngine;

/**
 * Поднимает и опускает ворота в гаражной сцене
 */
public class GateGarage : MonoBehaviour {
	public GameObject gateObject;
	public GameObject lightningPrefab;
	public float maxHeight;
	public float smooth;
	bool open, close, moving;
	float startTime;
	Vector3 startPosition;
	Vector3 endPosition;
	Vector3 defaultPosition;

	Object lightning;
	

	// Use this for initialization
	void Awake () {
		close = true;
		// With all three positions equal, MovingGate reports no movement and the gate starts
		// closed.
		endPosition = startPosition = defaultPosition = gateObject.transform.localPosition;
	}
	
	public void Open()
	{
		startTime = Time.time;
		open = true; close = false;
		startPosition = gateObject.transform.localPosition;
		endPosition = new Vector3(defaultPosition.x, defaultPosition.y + maxHeight, defaultPosition.z); 
	}
	
	public void Close()
	{
		startTime = Time.time;
		open = false; close = true;
		startPosition = gateObject.transform.localPosition;
		endPosition = new Vector3(defaultPosition.x, defaultPosition.y, defaultPosition.z); 
	}
	
	bool MovingGate()
	{
		
		// Lerp clamps t at 1, so the exact endPosition is reached after 1/smooth seconds (0.5 s
		// for smooth 2) and this test ends the move.
		if(gateObject.transform.localPosition != endPosition) {
			gateObject.transform.localPosition = Vector3.Lerp(startPosition, endPosition, (Time.time - startTime)*smooth);
			return true;
		}
		return false;
	}
	
	public bool Opened() { return open && !moving; }
	public bool Closed() { return close && !moving; }
	
	// Update is called once per frame
	void Update () {
		moving = MovingGate();
		
		// The null check keeps the spawned lightning to a single instance.
		if(!moving && open && null == lightning) {
			lightning = Instantiate(lightningPrefab);
		}
		 
		if(!moving && close && lightning != null) {
			Destroy(lightning);
			lightning = null;
		}
	}
}
