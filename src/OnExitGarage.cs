/*
 * Exit handler: the first click opens the gate, a click once it is fully open loads "Scene1", and
 * Escape closes an open gate.
 */
using UnityEngine;

public class OnExitGarage : OnClickElementGarage {
	LoadScene loadScene;
	GateGarage gate;
	void Awake() {
		gate = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GateGarage>();
		GameObject g = GameObject.FindGameObjectWithTag("GameCache");
		if(null != g) {
			loadScene = g.GetComponent<LoadScene>();
		}
		
	}
	
	public override void OnSelect(GameObject[] gameObjects)
	{ 
	}
	
	public override void OnClick(RaycastHit hit, int index)
	{
		// While the gate is moving, Closed and Opened are both false, so clicks do nothing.
		if(gate.Closed()) {
			gate.Open();
		} else if(gate.Opened()) {
			loadScene.StartLoad("Scene1");
		}
	}

	public override bool OnEscape(int index)//index unused
	{
		// True while the gate isn't fully closed, moving included, keeps the camera from flying
		// home.
		if(!gate.Closed()) {
			if(gate.Opened())
				gate.Close();
			return true;
		}
		return false;
	}
}
