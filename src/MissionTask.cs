using UnityEngine;

/// <summary>
/// Base for task types; subclasses fill the three radar elements in their own Awake.
/// </summary>
public abstract class MissionTask : MonoBehaviour, System.IComparable<MissionTask>
{
	public enum TaskTypes
	{
		RESCUE,
		UNLOAD,
		ZOMBOKILL,
		CARCRASH
	}
	
	public TaskTypes taskType;
	
	/// <summary>
	/// Текущий статус выполнения данной таски
	/// Логически он должен быть == TaskProgress.INACTIVE при запуске инициализаций, при использовании может быть изменен, поэтому в Awake ифы
	/// </summary>
	public MissionsControl.TaskProgress progress;
	
	/// <summary>
	/// Происходит ли в данный момент передача сигналов 
	/// </summary>
	bool _inTransmission;
	
	/// <summary>
	/// Для дочерних тасков, которым нужно выводить радарную информацию о задании в изменяемом состоянии.
	/// Изменить состояние и визуализацию можно через SetCurrentRadarElement()
	/// </summary>
	protected Radar.CacheElement currentRadarElement;
	
	/// <summary>
	/// Same like currentRadarElement. Variables for avoid access of GameObject.Find()
	/// </summary>
	public Radar.CacheElement radarElement_free;
	public Radar.CacheElement radarElement_blocked;
	public Radar.CacheElement radarElement_frozen;
	//** All RadarElements must be set in class that inherited this class, see MissionTask_rescue, etc.
	
	virtual public string taskMessage {
		get { return string.Empty; }
	}
	
	/// <summary>
	/// Tasks are ordered by their GameObject names, as stages and missions are.
	/// </summary>
	public int CompareTo (MissionTask other)
	{
		return transform.name.CompareTo(other.transform.name);
	}
	
	public bool IsActive {
		// Only STARTED counts as active; INACTIVE, SUCCESS and FAIL all read as inactive.
		get { return progress == MissionsControl.TaskProgress.STARTED; }
	}

	public Transform OurCar {
		get {
			return GameObject.FindWithTag ("Player").transform;
		}
	}
	
	public Passengers OurPassengersScript {
		get {
			Transform playerCar = OurCar;
			Transform carSlot = playerCar.Find (MissionsControl.NAME_CAR_PASSENGER_SLOT); 
			return carSlot.GetComponent<Passengers> ();
		}
	}
	
	public MissionPoint OurMissionPoint {
		get {
			// Expects a child named NAME_MISSION_POINT with a MissionPoint; throws otherwise.
			return transform.Find (MissionsControl.NAME_MISSION_POINT).GetComponent<MissionPoint> ();
		}
	}
	
	public bool InTransmission {
		get { return _inTransmission; }
	}
	
	/// <summary>
	/// Subclasses that define their own Awake hide this one, so they must reset progress
	/// themselves.
	/// </summary>
	void Awake ()
	{
		//По умолчанию не стартована
		progress = MissionsControl.TaskProgress.INACTIVE;
		_inTransmission = false;
	}
	
	void Start (){}
	
	void Update (){}
	
	virtual public void SetActive ()
	{
		progress = MissionsControl.TaskProgress.STARTED;
	}
	
	virtual public void SetCompleted ()
	{
		progress = MissionsControl.TaskProgress.SUCCESS;
	}
	
	public void StartTransmission ()
	{
		_inTransmission = true;
	}
	
	public void StopTransmission ()
	{
		_inTransmission = false;
	}
	
	public void SetRadarElemVisibility (bool flag)
	{
		// Throws if currentRadarElement is null; derived Awake must set it first.
		if (currentRadarElement.iconObject.renderer.enabled != flag) currentRadarElement.iconObject.renderer.enabled = flag;
	}
	
	/// <summary>
	/// Устанавливает состояние радарной иконки и делает её видимой. При этом текущая радарная иконка *спрятается.
	/// При первом запуске таска рекомендуется завести текущее состояние свойством и затем через этот метод установить необходимое состояние radarElement_free
	/// </summary>
	/// <param name="elem">
	/// Сахара объект состояния, завести через присвоения одного из трех состояний в классе MissionTask,
	/// например: currentRadarElement = radarElement_free;
	/// </param>
	public void SetCurrentRadarElement (Radar.CacheElement elem)
	{
		// Hides the old icon before switching, so only one of the free, blocked or frozen icons is
		// visible.
		SetRadarElemVisibility (false);
		currentRadarElement = elem;
		SetRadarElemVisibility (true);
	}
	
	/// <summary>
	/// Помогает избавиться от всех радарных иконок, чтобы впоследствии установить одну какуя-то (для этого нужно задавать currentRadarElement
	/// </summary>
	public void SetAllRadarElementsInvisible ()
	{
		// Null checks let tasks leave some states unused, as unload does with frozen.
		if (radarElement_free != null) radarElement_free.iconObject.renderer.enabled = false;
		if (radarElement_blocked != null) radarElement_blocked.iconObject.renderer.enabled = false;
		if (radarElement_frozen != null) radarElement_frozen.iconObject.renderer.enabled = false;
	}
	
	virtual public bool IntegrityCheck ()
	{
		return true;
	}
}
