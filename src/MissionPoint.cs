using UnityEngine;

/// <summary>
/// Отвечает за визуальное отображение состояний точки миссии.
/// Содержит в себе Collider, с помощью него дополучает информацию о нахождении наших машин ("игрока") в области сферы объекта.
/// Родитель объекта MissionTask.
/// </summary>
public class MissionPoint : MonoBehaviour
{
    // Следит, чтобы проверка позиций была сделана только один раз
    private bool blockedHaveCalculatedAlready = false;

    // Последний раз, когда на точке была машина игрока
    private float lastEnterOnPointTime = 0;

	// Кэш состояния, чтобы reveal метод отрабатывал только при необходимости.

	private bool activeLastState = false;

	// Кэш состояния, чтобы block метод отрабатывал только при необходимости.
	// Лучше подсчитывать это только один раз за кадр, при первой же необходимости, поэтому кэш сбрасывается каждый кадр
	private bool blockedLastState = false;

	// Под машиной или нет, кэш, позиция проверяется только один раз при проходе машины игрока, поэтому нужно параллельно заприватить значение этого факта
	private bool underCarLastState = false;

	// Сфера точки == текстуре
	private Material circleMaterial_normal;

	public Material circleMaterial_underCar;
	public Material circleMaterial_frozen;

	// Анимации пламени.
	private Color[] flameColorAnimation_free;
	private Color[] flameColorAnimation_blocked;

	void  Reset (){
		// Runs only in the editor when the component is added or reset; expects a child named
		// "hiddenMaterial" with a renderer, otherwise this throws.
		circleMaterial_underCar = transform.Find ("hiddenMaterial").renderer.material;
	}

	/// <summary>
	/// Caches the starting material and flame colours before anything swaps them, so
	/// ShowPointAsNormal can always go back to the originals.
	/// </summary>
	void  Awake (){
		// Это должно выполниться до инициализаций соседних элементов,
		// т.к. позже, включая другие MonoBehaviour:Start переменные сбрасываются на подобие загрузки из префабки
		circleMaterial_normal = renderer.material;		
		flameColorAnimation_free = PointAnimator.colorAnimation;
		flameColorAnimation_blocked = new Color [] {Color.yellow, Color.yellow, Color.red, Color.red, Color.red};
		
		// The point starts hidden and inactive, so the first Update with an active task passes the
		// change check in SetActive and shows it.
		activeLastState = false;	
		blockedLastState = false;
		blockedHaveCalculatedAlready = false;
		underCarLastState = false;	
		
		SetVisible(false);

	}
	
	void  Start (){}
	
	/// <summary>
	/// Runs every frame: syncs visibility with the task, then picks one sphere look from blocked,
	/// full-car and under-car state.
	/// </summary>
	void  Update (){
		SetActive(IsActive);		
		if (!IsActive) return;
		

		// Flame colour and radar icon follow the blocked state every frame; the branches below
		// only change the sphere material and may replace the icon.
		ShowPointAsBlocked(IsBlocked);
		
		// Order of ifs is important
		if (OurPassengersScript.IsFull && OurMissionTaskScript.taskType == MissionTask.TaskTypes.RESCUE) {
			// A full car on a rescue point shows frozen even when blocked or under the car, so
			// this check has to come first.
			ShowPointAsFrozen();
		} else if (!IsBlocked && IsUnderCar) {
			ShowPointAsFreeUnderCar();
		} else {
			ShowPointAsNormal ();
		}
	}
	
	// В начале апдейта не сработает
	void  LateUpdate (){
		// Clears the IsBlocked cache after all Updates, so the enemy search runs at most once per
		// frame.
		blockedHaveCalculatedAlready = false;
	}

    // Кэширует информацию о нахождении машины игрока в области миссии
    void OnTriggerEnter(Collider other)
    {
		// Only the player's main trigger counts; other colliders on the player's car are ignored.
		if (ItsPlayerOnPoint(other))
		{
			underCarLastState = true;			
            // Entry time starts the wait in IsEnoughTimeOnPointForOps; leaving does not reset it,
            // the next entry does.
            lastEnterOnPointTime = Time.time;
		}
    }

    // Кэширует информацию о нахождении машины игрока в области миссии
    void OnTriggerExit(Collider other)
	{
		if (ItsPlayerOnPoint(other))
		{
			underCarLastState = false;
		}
	}
	
	// Кэширует информацию о нахождении машины игрока в области миссии
	void OnTriggerStay(Collider other)
	{
		// Почему-то физические объекты, подложенные под машину игрока в режиме интеграционных тестов,
		// не вызывают событие OnTriggerEnter, поэтому используется обходной OnTriggerStay
		if (ItsPlayerOnPoint(other) && !underCarLastState)
		{
			// The guard keeps the entry time from being pushed forward each frame while the car
			// stays on the point.
			underCarLastState = true;
            lastEnterOnPointTime = Time.time;
		}
	}
	
	bool ItsPlayerOnPoint (Collider coll)
	{
		// Matches by the root object's name "Player" and the collider name, not by tag.
		return coll.transform.root.name == "Player" && coll.name == "Main Trigger";
	}
	
	public MissionTask OurMissionTaskScript {
		// Looks up the parent's MissionTask on each access; the point must sit directly under its
		// task.
		get { return transform.parent.GetComponent<MissionTask>(); }
	}
	
	public Passengers OurPassengersScript {
		get {
			// Throws if no object tagged "Player" exists or it has no passenger slot child.
			Transform playerCar = GameObject.FindWithTag("Player").transform;
			Transform carSlot = playerCar.Find (MissionsControl.NAME_CAR_PASSENGER_SLOT); 
			return carSlot.GetComponent<Passengers> (); 
		}
	}

	/// <summary>
	/// Свойства для компонентов объекта.
	/// </summary>
	ParticleAnimator PointAnimator {
		get { return transform.Find ("Mission Star").GetComponent<ParticleAnimator> (); }
	}
	
	/// <summary>
	/// Является ли данная точка активной в данный момент.
	/// </summary>
	/// <value><c>true</c> if is active; otherwise, <c>false</c>.</value>
	public bool IsActive {
		get { return OurMissionTaskScript.IsActive; }
	}

    /// <summary>
    /// Возвращает True, если около данной точки есть враг. При этом используется кэширование, чтобы вычисление шло только при первом запросе.
    /// </summary>
    /// <value><c>true</c> if is blocked; otherwise, <c>false</c>.</value>
    public bool IsBlocked {
		get {
			// First call in a frame does the tag search; later calls that frame reuse
			// blockedLastState.
			if (!blockedHaveCalculatedAlready)
			{
				// Takes a lot of resources
				blockedLastState = CheckProximityOfObjectsWithTag("Enemy")
								|| CheckProximityOfObjectsWithTag("Contender");
				blockedHaveCalculatedAlready = true;
			}
			return blockedLastState;
		}
	}
	
    // Return true if the elapsed of rescue operation (+/- rounded trip signals)
    public bool IsEnoughTimeOnPointForOps
    {
        get
        {
            // True once the car has been on the point longer than BEFORE_PEOPLE_OPS_TIMEOUT; with
            // 2 s, entering at 10.0 allows loading from just after 12.0.
            return (Time.time - lastEnterOnPointTime) > MissionsControl.BEFORE_PEOPLE_OPS_TIMEOUT;
        }
    }


	public bool IsUnderCar {
		get { return underCarLastState; }
	}

	//-------------------------------------------------------------
	// Main MonoBehaviour actions

	void SetVisible (bool flag)
	{
		renderer.enabled = flag;
		// GetComponentsInChildren also returns this object's own renderer, so it is set twice with
		// the same value.
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach (Renderer rend in renderers)
		{
			rend.enabled = flag;
		}
	}
	
	// Установить текстуру для сферы
	void SetPointCircleOutward(Material material)
	{
		if (renderer.material != material)
		{
			renderer.material = material;
		}
	}
  
    // Установить анимацию пламени для сферы
	void SetPointFlameOutWard (Color[] color)
	{
		// Compares array references, so assigning one of the two cached arrays is skipped when
		// already set.
		if (PointAnimator.colorAnimation != color)
		{
			PointAnimator.colorAnimation = color;
		}
	}
	
	void ShowPointAsBlocked (bool flag)
	{
		SetPointFlameOutWard (flag ? flameColorAnimation_blocked : flameColorAnimation_free);
		OurMissionTaskScript.SetCurrentRadarElement (flag ? OurMissionTaskScript.radarElement_blocked : OurMissionTaskScript.radarElement_free);
	}
	
	void ShowPointAsNormal ()
	{
		SetPointCircleOutward(circleMaterial_normal);
		if (!IsBlocked) OurMissionTaskScript.SetCurrentRadarElement (OurMissionTaskScript.radarElement_free);
	}
	
	void ShowPointAsFreeUnderCar ()
	{
		SetPointCircleOutward (circleMaterial_underCar);
		if (!IsBlocked) OurMissionTaskScript.SetCurrentRadarElement (OurMissionTaskScript.radarElement_free);
	}
	
	void ShowPointAsFrozen ()
	{
		SetPointCircleOutward(circleMaterial_frozen);
		OurMissionTaskScript.SetCurrentRadarElement (OurMissionTaskScript.radarElement_frozen);
	}
	
    // Метод для скрипта MissionTask, который устанавливает точке состояние, потом решает визуальное отображение
	public void SetActive (bool flag)
	{
		// Acts only on a change, so calling it every frame from Update is cheap.
		if (flag == activeLastState) return;
		
		activeLastState = flag;
		SetVisible(flag);
		OurMissionTaskScript.SetRadarElemVisibility (flag);
		
		// On activation resets flame, material and radar icon to the free look before the
		// per-frame logic runs.
		if (!flag) return;
		
		// Сброс анимацию пламени
		ShowPointAsBlocked(false);
		// Сброс текстуру
		ShowPointAsNormal();
		// Для чистоты кода
		OurMissionTaskScript.SetCurrentRadarElement (OurMissionTaskScript.radarElement_free);
	}
	
	float minEnemyDistance = MissionsControl.MIN_SAFE_DISTANCE_FROM_ENEMY;
	
    // Враг в радиусе 10 метров, то точка блокирована
	bool CheckProximityOfObjectsWithTag (string tag)
	{
		GameObject[] objects = GameObject.FindGameObjectsWithTag(tag);
		foreach (GameObject obj in objects)
		{
			// Contenders block only while alive; enemies block by distance alone.
			bool checkForDeathNecessity = tag == "Contender";
			float distance = Vector3.Distance (transform.position, obj.transform.position);
			if (distance < minEnemyDistance)
			{
				if (!checkForDeathNecessity || !obj.transform.GetComponent<CarSSAI>().death) return true;
			}
		}
		return false;
	}
}
