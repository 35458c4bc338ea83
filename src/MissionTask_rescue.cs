/*
 * While the task is active and no transfer is running, each frame either completes the task once
 * no people remain on the point, or, when the car is ready, starts a coroutine. The coroutine
 * spawns one survivor walking to the car and registers that survivor with the linked unload task.
 * The transmission flag allows only one transfer at a time.
 */
using UnityEngine;
using System.Collections;

public class MissionTask_rescue : MissionTask
{
	public Transform toRescuePoint;
	public int peoplesOnPoint;
	public Transform prefabSurvivor;
	
	//Вызов при драгнутии скрипта на элемент
	void Reset ()
	{
		peoplesOnPoint = 1;
	}
	
	public override string taskMessage {
		get { return "Rescue peoples: " + (peoplesOnPoint); }
	}
	
	/// <summary>
	/// All four checks must hold: the car has a free seat, no enemy is near the point, the player's
	/// trigger is inside it, and more than BEFORE_PEOPLE_OPS_TIMEOUT (2 s) has passed since the car
	/// entered.
	/// </summary>
	public bool CarIsReadyForLoad {
		get {
			return 	!OurPassengersScript.IsFull &&
				!OurMissionPoint.IsBlocked &&
				OurMissionPoint.IsUnderCar &&
				OurMissionPoint.IsEnoughTimeOnPointForOps;
		}
	}
	
	void Awake ()
	{
		//По умолчанию не стартована
		progress = MissionsControl.TaskProgress.INACTIVE;
		
		//Radar stuff
		Radar r = GameObject.Find ("GUI").GetComponent<Radar>();
		radarElement_free = r.Add (gameObject, Radar.EType.T_RESC_FREE);
		radarElement_blocked = r.Add (gameObject, Radar.EType.T_RESC_BLOCKED);
		radarElement_frozen = r.Add (gameObject, Radar.EType.T_RESC_FROZEN);
		
		currentRadarElement = radarElement_free;
		SetAllRadarElementsInvisible();
	}
	
	void Start (){}
	
	void Update ()
	{
		if (!IsActive) return;
		// InTransmission stays true through the PEOPLE_LANDING_WAIT_TIME wait, so survivors leave
		// at least 2 s apart. With 3 people, the last one leaves at least 4 s after the first.
		if (!InTransmission) {
			if (peoplesOnPoint <= 0) SetCompleted ();
			else if (CarIsReadyForLoad) StartCoroutine (LetOutFromThePoint (MissionsControl.PEOPLE_LANDING_WAIT_TIME));
		}
	}
	
	public override void SetCompleted ()
	{
		progress = MissionsControl.TaskProgress.SUCCESS;
	}
	
	public override bool IntegrityCheck ()
	{
		if (peoplesOnPoint <= 0) return false;
		if (toRescuePoint == null) return false;
		return true;
	}
	

	IEnumerator LetOutFromThePoint (float waitTime)
	{
		StartTransmission ();
		
		//Создать префаб пешехода
		Transform newSurvivor = Instantiate(prefabSurvivor) as Transform;
		newSurvivor.name = transform.name + " " + peoplesOnPoint;
		// This raises the unload task's people count and activates that task if it is inactive.
		toRescuePoint.GetComponent<MissionTask_unload>().AddPeople();
		Survivor newSurvivorScript = newSurvivor.GetComponent<Survivor>();
			
		//Выгружаю своего нового пешеходика, чтобы сразу пешком пошел спасти, потом посадить сможет
		newSurvivorScript.SendMessage ("Init", toRescuePoint);
		Transform carFootboard = OurCar.Find (MissionsControl.NAME_CAR_PASSENGER_SLOT + "/" + MissionsControl.NAME_IO_POINT);
		Vector3 survivorStartPoint = transform.Find (MissionsControl.NAME_MISSION_POINT + "/" + MissionsControl.NAME_IO_POINT).position;
		newSurvivorScript.SetState_ToCar(carFootboard, survivorStartPoint);
		OurPassengersScript.peoplesInCar++;
		peoplesOnPoint--;
		
		yield return new WaitForSeconds(waitTime);
		StopTransmission ();
	}
}
