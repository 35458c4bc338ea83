/*
 * Base for mission containers: Init sets progress to INACTIVE, and itemCount is zero unless
 * overridden.
 */
using UnityEngine;

public abstract class MissionFolder : MonoBehaviour {
	
	public MissionsControl.TaskProgress progress;	
	
	public virtual int itemCount { get{ return 0; } }
	
	void Awake () {
		Init();
	}
	
	public virtual void Init () {
		progress = MissionsControl.TaskProgress.INACTIVE;
	}
}
