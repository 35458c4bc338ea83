/*
 * Moves the garage camera between a home pose and one pose per menu element, and passes clicks and
 * taps to the OnClickElementGarage handler added to each element. Each frame MovingCamera
 * interpolates toward purpose, and input is read only once the camera has settled. With no element
 * chosen, a hit picks an element and starts the flight to its cameraTransform. On the first
 * settled frame after arriving the handler's OnSelect runs, and later hits on that element call
 * OnClick. Escape first asks OnEscape whether to stay, otherwise flies home, and quits when
 * already home.
 */
using UnityEngine;


/**
 * просто движет камеру в гаражной сцене
 */
public class GarageCamera : MonoBehaviour {
	[System.Serializable]
	public class MenuElement
	{
		public Object onClickScript; //script must perform OnClickElementGarage
		public GameObject mainGameObject;
		public GameObject[] gameObjects;
		public Transform cameraTransform;
		
		[HideInInspector]
		public bool selected = false;
		[HideInInspector]
		public OnClickElementGarage script;
	}
	public Transform mainPosition;
	public float rayDistance = 150.0f;
	public float smooth = 5.0f;
	public AudioClip menuSound;

	public GameObject gameCache;
	public MenuElement[] menuElements;
	
	/// <summary>
	/// Target of the current flight; startPosition, startRotation and startTime are captured when a
	/// flight begins so each Slerp runs from a fixed origin while t grows.
	/// </summary>
	Transform purpose;
	Vector3 startPosition;
	Quaternion startRotation;
	float startTime = 0.0f;
	
	/// <summary>
	/// -1 means no element is chosen; for indexObject, -1 also stands for a hit on the element's
	/// mainGameObject.
	/// </summary>
	int indexElement = -1;
	int indexObject = -1;

	void Awake()
	{

		// Both values are global and outlive scene loads, so the garage sets normal audio and time
		// here.
		AudioListener.pause = false;
		Time.timeScale = 1;
		
		AudioSource aud = GameObject.Find("Camera").GetComponent<AudioSource>();
		aud.clip = menuSound;
		aud.loop = true;
		
		audio.Play();
	}
	
	void Start()
	{		
		// Snapping at once makes the first MovingCamera call see zero distance, so input is
		// accepted from the first frame.
		MainPosition();
		foreach(MenuElement el in menuElements) {
			// AddComponent resolves the asset's name as a component type; elements without one
			// keep a null script, and Update skips their callbacks.
			if(el.onClickScript != null) {
				// The handler component goes on mainGameObject, so its
				// OnClickElementGarage.Local2DPosition measures against that object's transform
				// and mesh.
				el.script = (OnClickElementGarage)el.mainGameObject.AddComponent(el.onClickScript.name);
			}
		}
	}
	
	void MainPosition()
	{
		transform.position = mainPosition.position;
		transform.localRotation = mainPosition.localRotation;
		purpose = mainPosition;
	}
	
	void ToMainPosition()
	{
		
		startPosition = transform.position;
		startRotation = transform.localRotation;
		startTime = Time.time;
		purpose = mainPosition;
		ResetCurrentElement();
	}
	
	void ResetCurrentElement()
	{
		// Clearing selected means the next arrival at any element calls OnSelect again.
		if(indexElement > -1) {
			menuElements[indexElement].selected = false;
		}
		indexElement = -1;
		indexObject = -1;
	}
	
	void ToEndPosition(int index)
	{
		// A missed click arrives here as -1 and is ignored.
		if(index > -1 && index < menuElements.Length) {
			startPosition = transform.position;
			startRotation = transform.localRotation;
			startTime = Time.time;
			ResetCurrentElement();
			purpose = menuElements[index].cameraTransform;
			indexElement = index;
		}
	}

	/// <summary>
	/// Returns true while moving. t is (Time.time - startTime) * smooth, clamped by Slerp: with
	/// smooth 5, 0.1 s gives t = 0.5 and 0.2 s reaches the target.
	/// </summary>
	bool MovingCamera()
	{
		bool positionEnded = false, rotationEnded = false;
		
		if(Vector3.Distance(transform.position, purpose.position) > 0.01f) {
			transform.position = Vector3.Slerp(startPosition, purpose.position, (Time.time - startTime)*smooth);
		} else positionEnded = true;
		
		if(Quaternion.Angle(transform.localRotation, purpose.localRotation) > 0.01f) {
			transform.localRotation = Quaternion.Slerp(startRotation, purpose.localRotation, (Time.time - startTime)*smooth);
		} else rotationEnded = true;
		
		if(rotationEnded && positionEnded)
			return false;
		else
			return true;		
	}
	
	/// <summary>
	/// Elements are tested in array order and the first match wins; index gets -1 for
	/// mainGameObject, else the position in gameObjects.
	/// </summary>
	int FindClickedIndex(Ray ray, out RaycastHit hit, out int index)
	{
		if (Physics.Raycast(ray, out hit, rayDistance + 1000.0f)) {			
			for(int i = 0; i < menuElements.Length; i++) {
				if(menuElements[i].mainGameObject.transform == hit.transform) {
					index = -1;
					return i;
				}
				 for(int j = 0; j < menuElements[i].gameObjects.Length; j++) {
					if(menuElements[i].gameObjects[j].transform == hit.transform) {
						index = j;
						return i;	
					}
				}
			}				
		}		
		index = -1;
		return -1;
	}
	
	int CheckClicked(out RaycastHit hit, out int index)
	{
		Ray ray;
		int result;
		
		// When the mouse button went down, its result is returned even on a miss, and touches are
		// not checked.
		if (Input.GetMouseButtonDown(0)) {
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			return FindClickedIndex(ray, out hit, out index);
		}		
	    if(Input.touchCount > 0) {
			foreach(Touch touch in Input.touches) {
				// Only touches that began this frame count; the first one that hits an element
				// wins.
				if(touch.phase == TouchPhase.Began) {
					ray = Camera.main.ScreenPointToRay(touch.position);
					result = FindClickedIndex(ray, out hit, out index);
					if(result != -1)
						return result;
				}
			}
		}
		hit = new RaycastHit();
		index = -1;
		return -1;
	}
	
	void  Update()
	{
		if (!MovingCamera()) {
			RaycastHit hit;
			if(indexElement > -1 && indexElement < menuElements.Length) {
				if(!menuElements[indexElement].selected) {
					menuElements[indexElement].selected = true;
					if(menuElements[indexElement].script != null) {
						menuElements[indexElement].script.OnSelect(menuElements[indexElement].gameObjects);
					}
				} else {
					int clickedObject;
					int suspectedIndex = CheckClicked(out hit, out clickedObject);
					// While an element is selected, hits on other elements are ignored.
					if(suspectedIndex == indexElement) {
						indexObject = clickedObject;
						if(menuElements[indexElement].script != null) {
							menuElements[indexElement].script.OnClick(hit, indexObject);
						}
					}
				}
			} else {
				ToEndPosition(CheckClicked(out hit, out indexObject));
			}
		
			if(Input.GetKeyDown(KeyCode.Escape) && transform != mainPosition) {
				bool flagMainPosition = true;				
				if(indexElement > -1 && indexElement < menuElements.Length) {
					if(menuElements[indexElement].script != null) {
						if(menuElements[indexElement].script.OnEscape(indexObject)) {
							flagMainPosition = false;
						}
					}
				}					
				
				if(flagMainPosition) {
					ToMainPosition();
				}
				
				// The distance is measured before the new flight moves the camera, so quitting
				// happens only when Escape is pressed while already at home.
				if(Vector3.Distance(transform.position, mainPosition.position) < 0.1f) {
					Application.Quit();
				}
			}
		}
	}
}
