/*
 * Moves a rescued person between a car and a rescue point. SetState_ToCar walks it toward the car,
 * SetState_InCar parents it to a passenger slot and stops movement, and SetState_FromCar unparents
 * it and walks it to the rescue point's In-out Point. Init must supply the rescue point before
 * FROM_CAR, which looks up that point and later calls the unload task's RemovePeople on arrival
 * before destroying the object.
 */
using UnityEngine;

public class Survivor : MonoBehaviour {
	public enum SurvivorState {
		TO_CAR,
		IN_CAR,
		FROM_CAR
	}
	
	public SurvivorState state;
	public Transform targetRescuePointTask;
	private Transform targetForMoving;
	public float speed;
	
	public MissionTask_unload OurUnloadTask {
		get {
			return targetRescuePointTask.GetComponent<MissionTask_unload> ();
		}
	}
	
	void Reset() {
		speed = 0.05f;
		state = SurvivorState.IN_CAR;
	}
	
	void Awake() {
		state = SurvivorState.IN_CAR;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Only IN_CAR stands still; TO_CAR keeps moving toward the car until another state is set,
		// because MoveToTarget checks arrival only for FROM_CAR.
		if (state != SurvivorState.IN_CAR) {
			MoveToTarget();
		}
	}

	public void Init(Transform targetRPT) {
		targetRescuePointTask = targetRPT;
	}
	
	public void SetState_ToCar(Transform car, Vector3 startPosition) {
		state = SurvivorState.TO_CAR;
		transform.position = startPosition;
		targetForMoving = car;
	}
	
	public void SetState_InCar(Transform carPassengerSlot) {
		state = SurvivorState.IN_CAR;
		transform.parent = carPassengerSlot.transform;
	}
	
	public void SetState_FromCar(Vector3 startPosition) {
		state = SurvivorState.FROM_CAR;
		transform.parent = null;
		transform.position = startPosition;
		targetForMoving = targetRescuePointTask.Find("Mission Point/In-out Point").transform;
	}
	
	void MoveToTarget() {
		transform.LookAt(targetForMoving);
		// Speed is a distance per frame, so at the default 0.05 and 60 frames per second the
		// survivor covers 3 units each second.
		transform.Translate(Vector3.forward * speed);
		if (state == SurvivorState.FROM_CAR) {
			// The arrival radius is half the x scale, so a survivor of scale 1 finishes within 0.5
			// units.
			if (IsCloseEnough(targetForMoving, transform.localScale.x / 2)) {
				OurUnloadTask.RemovePeople();
				Destroy(gameObject);
			}
		}
	}
	
	bool IsCloseEnough(Transform target, float shortDist) {
		return (Vector3.Distance (target.position, transform.position) < shortDist);
	}
}
