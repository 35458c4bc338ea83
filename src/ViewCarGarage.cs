/*
 * While viewing is on, it spins each rotatedElements object about a vertical axis through its
 * renderer's bounds center. It uses horizontal mouse motion while the button is held, or while
 * exactly one touch is down.
 */
using UnityEngine;

/**
 * Просто движет кары в гаражной сцене
 */
public class ViewCarGarage : MonoBehaviour {
	public GameObject[] rotatedElements;
	
	public float sensitivity = 1.0f;
	bool viewed = false;
	
	Quaternion[] defaultRotates;
	
	float startXposition = -1.0f;
	
	public void StartView()
	{		
		viewed = true;
	}
	
	public void EndView()
	{
		viewed = false;
	}

	void Update () {
		
		if(!viewed)
			return;
		if (Input.GetMouseButton(0))
			foreach(GameObject go in rotatedElements) {
				// Angle in degrees is -MouseX * deltaTime * sensitivity: Mouse X 5, deltaTime 0.02
				// and sensitivity 100 turn it by -10.
				go.transform.RotateAround(go.renderer.bounds.center, new Vector3(0, 1, 0), -Input.GetAxis("Mouse X") * Time.deltaTime*sensitivity);
				
			}
		else if(Input.touchCount == 1)
			{
				if(Input.touches[0].phase == TouchPhase.Began)
				{
					startXposition = Input.touches[0].position.x;
				}
				
				foreach(GameObject go in rotatedElements) {
				go.transform.RotateAround(go.renderer.bounds.center, new Vector3(0, 1, 0), -Input.GetAxis("Mouse X") * Time.deltaTime*sensitivity);
				
			}
			}
		
	}
}
