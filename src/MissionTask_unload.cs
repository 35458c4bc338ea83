using UnityEngine;
using System.Collections;

/// <summary>
/// Drop-off task: counts survivors heading here and lets one out per visit while the car carries
/// someone for this point.
/// </summary>
public class MissionTask_unload : MissionTask
{
	/// <summary>
	/// Сколько пешеходов уже "вошли" в это задание, но ни один из них ещё не достаивался до точки ("вышел" в этой терминологии).
	/// Данное значение можно использовать для эвристики, например таск спасателей может определить куда везти пешехода.
	/// </summary>
	int peoplesToSignIn;

	/// <summary>
	/// The message shows survivors still expected, not those in the car.
	/// </summary>
	override public string taskMessage {
		get { return "Drive peoples to rescue point: " + (peoplesToSignIn); }
	}
		
	public bool MayBeAdoptedAsSuccessful {
		get {
			return true;
		}
	}
	
	public bool CarIsReadyForUnload
	{
		get {
			// Needs a passenger whose target is this task, otherwise GetPeopleForPoint would
			// return null.
			return !OurMissionPoint.IsBlocked &&
			OurMissionPoint.IsUnderCar &&
				OurMissionPoint.IsEnoughTimeOnPointForOps &&
				OurPassengersScript.IsIncludePeoplesForThisTask (this.transform);
		}
	}

	void Awake ()
	{
		peoplesToSignIn = 0;
		
		//Radar stuff
		Radar r = GameObject.Find ("GUI").GetComponent<Radar>();
        // Unload points have no frozen state, so only free and blocked icons are made.
        radarElement_free = r.Add (gameObject, Radar.EType.T_UNLD_FREE);
        radarElement_blocked = r.Add (gameObject, Radar.EType.T_UNLD_BLOCKED);
		radarElement_frozen = null;
		currentRadarElement = radarElement_free;
		SetAllRadarElementsInvisible();
	}
	
	void Start (){}
	
	void Update ()
	{
		if (!IsActive) return;
		if (!InTransmission)
		{
			// A task set active with nobody assigned completes on its first free frame.
			if (peoplesToSignIn <= 0) SetCompleted ();
			else if (CarIsReadyForUnload) StartCoroutine (LetInThePoint (MissionsControl.PEOPLE_LANDING_WAIT_TIME));
		}
	}
	
	//Вызывается "пешеходом", который идет домой
	public void AddPeople ()
	{
		peoplesToSignIn++;
		// Activates itself on the first survivor sent here, even outside the current stage.
		if (!IsActive) SetActive ();
	}
	
	//Вызывается когда пешеход окончательно добежал до своего дома, только после этого таск закрывается
	public void RemovePeople ()
	{
		peoplesToSignIn--;
		// Completes only when the last expected survivor arrives, not on drop-off.
		if (peoplesToSignIn == 0 && IsActive) SetCompleted ();
		if (peoplesToSignIn < 0) DT.LogError ("RemovePeople() peoplesToSignIn out of range! (" + peoplesToSignIn + ")");
	}
	
	//Будет использовано спасательными тасками (если он один для всех общий), чтобы более гибко настраивать поток пешеходов
	public void ChangeRadarType (Radar.CacheElement el)
	{
		currentRadarElement = el;
	}
		
	IEnumerator LetInThePoint (float waitTime)
	{
		StartTransmission ();

		// Выгружаю нового пешеходика
		// Ищем пешеходика, который направлялся сюда, но мы такой взяли на остановке, чтобы уже 100% быть уверенными что уедет в нами выгруженное направление
		Transform comingHomePeople = OurPassengersScript.GetPeopleForPoint (transform);
		Survivor comingHomePeopleScript = comingHomePeople.GetComponent<Survivor> ();
		
		//Выгружаю
		Vector3 carFootboardPos = OurCar.Find (MissionsControl.NAME_CAR_PASSENGER_SLOT + "/" + MissionsControl.NAME_IO_POINT).position;
		comingHomePeopleScript.SetState_FromCar(carFootboardPos);
		
		// peoplesInCar drops at once on drop-off, freeing space before the survivor has left.
		OurPassengersScript.peoplesInCar--;
		// Таск закрывается только после того как статус пешехода меняется, пешеход меняет статус при runsaway метке
		
		//Нужно чтобы следующая не вызвалась пока пешеход падает, поэтому нужно ждать
		yield return new WaitForSeconds(waitTime);
		StopTransmission();
	}
}
