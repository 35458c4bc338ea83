/*
 * Turns car rotation on when selected and off on Escape, returning false so the camera still flies
 * home.
 */
using UnityEngine;

public class OnViewCarGarage : OnClickElementGarage {
	ViewCarGarage viewCar;
	
	void Awake() {
		viewCar = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ViewCarGarage>();
	}
	
	public override void OnSelect(GameObject[] gameObjects)
	{		
		viewCar.StartView();
		
	}
	
	public override void OnClick(RaycastHit hit, int index)
	{
	}

	public override bool OnEscape(int index)
	{
		viewCar.EndView();
		return false;
	}

}
