using UnityEngine;
using System.Collections.Generic;

public class Passengers : MonoBehaviour
{
	public int capacity;
	public int peoplesInCar;
	
	List <Transform> survivors;
	
	public bool IsFull {
		get {
			// Greater-or-equal keeps the car full if the count goes past capacity.
			return peoplesInCar >= capacity;
		}
	}
	
	void Reset ()
	{
		capacity = 3;
	}
	
	void Awake ()
	{
		survivors = new List<Transform>();
		peoplesInCar = 0;
	}
	
	void Start () {
	
	}
	
	void Update () {
		
	}
	
	//Каждый объект, прошедший регистрацию в пассажиры, корректно отвязывается от родителей, так что при последующих вызовах метода TriggerEnter, переменная other уже будет информировать о локальном пассажире, а вовсе не о сопарнике, который только что был посажен в машину. Так же, это спасает от бага с повторной регистрации в пассажиры, при физическом контакте, которое инициировало вызов этого же метода, но спустя пару кадров.
	void OnTriggerEnter (Collider other)
	{
        Transform survivorTransform = other.transform.root;
		// Only a root tagged survivor and walking to the car (TO_CAR) boards; this stops one survivor
		// registering twice.
		if (survivorTransform.tag != MissionsControl.TAG_SURVIVOR
			|| survivorTransform.GetComponent<Survivor> ().state != Survivor.SurvivorState.TO_CAR) return;
			
		GetOn (survivorTransform);
	}
	
	//Метод для поиска пешеходов, у которых целевая точка есть данная точка spiral таска. Метод используется для дальнейшей выгрузки их из машины.
	public bool IsIncludePeoplesForThisTask (Transform targetTask)
	{
		foreach (Transform s in survivors)
		{
            Survivor survivorScript = s.GetComponent<Survivor>();
            if (survivorScript.targetRescuePointTask == targetTask)
                return true;
        }
		return false;
	}
	
	//Метод для поиска пешеходов, у которых целевая точка есть данная точка spiral таска. Метод используется для дальнейшей выгрузки их из машины.
	public Transform GetPeopleForPoint (Transform targetPoint)
	{
		foreach (Transform s in survivors)
		{
			if (s.GetComponent <Survivor> ().targetRescuePointTask == targetPoint)
			{				
                // Removing then returning at once keeps the foreach from going on over the changed
                // list.
                survivors.Remove(s);
                return s;
			}
		}
		DT.LogError ("Passengers.GetPeopleForPoint() Not found survivor for rescue point '" + targetPoint.name + "'");
		
		// Caller dereferences the result, so callers must check IsIncludePeoplesForThisTask first.
		return null;
    }
	
	void GetOn (Transform survivor)
	{
		survivors.Add (survivor);
		survivor.GetComponent<Survivor>().SetState_InCar(this.transform);
		
		SurvivorsInCarVisualisation ();
	}
	
	void GetOut (Transform survivor)
	{
		try {
			survivors.Remove(survivor);
		}
		catch(System.Exception e) {
			DT.LogError ("Passengers.GetOut(): Not found passenger '" + survivor.name + "' " + e.Message);
		}
		
		Vector3 toPoint = transform.TransformPoint(transform.localPosition + new Vector3(2, .5f, 1));
		survivor.GetComponent<Survivor>().SetState_FromCar(toPoint);
	}
	
	/// <summary>
	/// Переупорядочивает пассажиров ровной линией за машиной
	/// </summary>
	void SurvivorsInCarVisualisation ()
	{
		float outputStep = .5f;
		foreach (Transform s in survivors)
		{
			// Puts passengers in a row half a unit apart: index 0 at z 0, index 2 at z 1.
			s.localPosition = new Vector3(0, 0, outputStep * survivors.IndexOf (s));
		}
	}
}
