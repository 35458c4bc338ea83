/*
 * Builds the level's mission tree at start and then runs it as a coroutine. Tree building collects
 * missions, their stages and their tasks from under the single mission tree root. Any node that
 * lacks its script, fails its check or ends up empty is dropped and retagged. Derivative tasks are
 * gathered from their own root. MissionsRun then walks the sorted missions stage by stage, starts
 * every task of a stage, and waits frame by frame until that stage and all derivative tasks are
 * inactive. When every stage is done it marks the level SUCCESS, which IsFinished reports.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Контроллер миссий на уровне. Общий алгоритм: stage (этапы == и условия окончания этапа) mission (набор недо-таск) task
/// </summary>
public class MissionsControl : MonoBehaviour
{
	// Constants
	public const float MIN_SAFE_DISTANCE_FROM_ENEMY = 10f;	
	/// <summary>
	/// Pause after each survivor transfer: rescue and unload tasks keep their transmission flag set
	/// this long, so one person moves every 2 s.
	/// </summary>
	public const float PEOPLE_LANDING_WAIT_TIME = 2f;
    /// <summary>
    /// Seconds the player's car must stay on a mission point, counted from its last entry, before
    /// loading or unloading may begin.
    /// </summary>
    public const float BEFORE_PEOPLE_OPS_TIMEOUT = 2f;
	
	public const string TAG_MISSION = "mission";
	public const string TAG_MISSION_TREE = "mission tree";
	public const string TAG_STAGE = "stage";
	public const string TAG_TASK_RESCUE = "task rescue";
	public const string TAG_TASK_UNLOAD = "task unload";
	public const string TAG_TASK_ZOMBOKILL = "task zombokill";
	public const string TAG_TASK_CARCRASH = "task carcrash";
	public const string TAG_SURVIVOR = "survivor";
	public const string TAG_DERIVATIVE_TASKS = "derivative tasks";
	/// <summary>
	/// Tag given to rejected nodes. It must exist in the project's tag list; otherwise
	/// SetTagAsWrong only logs.
	/// </summary>
	public const string TAG_WRONG_TASK = "WRONG TASK";
	
	public const string NAME_CAR_PASSENGER_SLOT = "Passenger slot";
	public const string NAME_MISSION_POINT = "Mission Point";
	public const string NAME_IO_POINT = "In-out Point";
	
	public const string PREFAB_SURVIVOR = "Survivor";
	
	// Error messages
	const string ERR_MSG_NonSingleMissionTreeTopPoint = "Must be one MissionTree top point with the tag '{0}'";
	const string ERR_MSG_NonSingleDerivativeTasksTopPoint = "Must be one DerivativeTasks top point with the tag '{0}'";
	const string ERR_MSG_NullObject = "Object is null!";
	const string ERR_MSG_EmptyContainer = "Container is empty! Please fill in.";
	const string ERR_MSG_ContainerScriptIsNull = "Script not found! Wrong prefab?";
	const string ERR_MSG_NoMissions = "No missions found!";
	const string ERR_MSG_WrongTask = "Task has errors";
	const string ERR_TagIsNotExist = "Tag '{0}' is not exist! {1}";
	
	public enum TaskProgress {
        /// <summary>
        /// Состояние неактивной таски
        /// </summary>
        INACTIVE,
        
        /// <summary>
        /// Состояние активной таски
        /// </summary>
        STARTED,
        
        /// <summary>
        /// Таска выполнена успешно.
        /// </summary>
        SUCCESS,
        
        /// <summary>
        /// Таска выполнена неуспешно.
        /// </summary>
		FAIL
    }

	
	//Is all missions completing?
	public bool IsFinished {
		get {
			return levelProgress == TaskProgress.SUCCESS;
		}
	}
		
	// Current mission complete status (in the intermediate form)
	TaskProgress levelProgress;
	
	// Trees of missions
	static List <Mission> allMissions;
	
	// Trees of zombokill tasks
	static List <MissionTask> allDerivativeTasks;
		
	/// <summary>
	/// The lists are static and are recreated here, so they are empty when Start builds the tree.
	/// </summary>
	void Awake ()
	{
		allMissions = new List <Mission>();
		allDerivativeTasks = new List <MissionTask>();
	}
	
	void Start ()
	{
		// MissionsRun enumerates allMissions, so the tree must be complete before the coroutine
		// starts.
		MakingOfMissionsTree ();
		
		//Дальнейший код предполагает что инициализация автоматическая успешно выполнена
		levelProgress = TaskProgress.STARTED;
		StartCoroutine (MissionsRun());		
	}
	
	void Update ()
	{
		if (IsFinished)
		{
		}
	}
	
	void MakingOfMissionsTree ()
	{
		GameObject[] topPointNodes = GameObject.FindGameObjectsWithTag (TAG_MISSION_TREE);
		if (topPointNodes.Length != 1)
		{
			DT.LogError(string.Format (ERR_MSG_NonSingleMissionTreeTopPoint, TAG_MISSION_TREE));
		}
		
		//Tag == "mission"
		foreach (Transform missionNode in topPointNodes[0].transform)
		{
			if (missionNode.tag != TAG_MISSION) continue;
			
			Mission mission = missionNode.GetComponent<Mission>();
			if (mission == null) { DT.LogError (missionNode.name + " (mission) " + ERR_MSG_ContainerScriptIsNull); SetTagAsWrong(missionNode); continue; }
			
			//Tag == "stage"
			foreach (Transform stageNode in mission.transform)
			{
				if (stageNode == null || stageNode.tag != TAG_STAGE) continue;

				MissionStage stage = stageNode.GetComponent<MissionStage>();
				if (stage == null) { DT.LogError (stageNode.name + " (stage) " + ERR_MSG_ContainerScriptIsNull); SetTagAsWrong(stageNode); continue; }
			
				//Filling stage container by tasks
				foreach (Transform taskNode in stage.transform)
				{
					if (taskNode == null || !HaveTaskTag (taskNode)) continue;
					
					MissionTask task = taskNode.GetComponent<MissionTask> ();
					if (task == null) { DT.LogError (taskNode.name + " (" + taskNode.tag + ") " + ERR_MSG_ContainerScriptIsNull); SetTagAsWrong(taskNode); continue; }

					// Only tasks that pass IntegrityCheck join the stage; for example, a rescue
					// task with no people or no target point is rejected and retagged.
					if (task.IntegrityCheck()) stage.Add (task);
					else { DT.LogError (task.name + " (" + taskNode.tag + ") " + ERR_MSG_WrongTask); SetTagAsWrong(task.transform); continue; }				
				}
				
				// A stage with no valid tasks is not added to its mission, and a mission with no
				// stages is dropped below.
				if (stage.itemCount > 0) mission.Add (stage);
				else { DT.LogError (mission.gameObject.name + " (mission) " + stage.gameObject.name + " (stage) " + ERR_MSG_EmptyContainer); SetTagAsWrong(stage.transform); continue; }
			}
			
			if (mission.itemCount > 0)
			{
				mission.Sort();
				allMissions.Add(mission);
			}
			else { DT.LogError (mission.gameObject.name + " (mission) " + ERR_MSG_EmptyContainer); SetTagAsWrong(mission.transform); continue; }
		}
		
		// Having no missions is only logged: MissionsRun then finishes at once and marks the level
		// SUCCESS.
		if (allMissions.Count == 0) DT.LogError (ERR_MSG_NoMissions);

		allMissions.Sort ();
		
				
		// Tasks tree search

		GameObject[] derivativeTasksTopPointNodes = GameObject.FindGameObjectsWithTag (TAG_DERIVATIVE_TASKS);
		if (derivativeTasksTopPointNodes.Length != 1)
		{
			DT.LogError(string.Format (ERR_MSG_NonSingleDerivativeTasksTopPoint, TAG_DERIVATIVE_TASKS));
		}

		// Derivative tasks go into a flat list with no IntegrityCheck. MissionsRun never starts
		// them, but while any of them is active, no stage can complete.
		foreach (Transform taskNode in derivativeTasksTopPointNodes[0].transform)
		{
			if (!HaveTaskTag (taskNode)) continue;
			
			MissionTask task = taskNode.GetComponent <MissionTask>();
			if (task == null) { DT.LogError (taskNode.name + " (" + taskNode.tag + ") " + ERR_MSG_ContainerScriptIsNull); SetTagAsWrong(taskNode); continue; }

			allDerivativeTasks.Add (task);
		}
	}
	
	bool HaveTaskTag (Transform obj)
	{
		return 	obj.CompareTag (TAG_TASK_RESCUE) ||
				obj.CompareTag (TAG_TASK_UNLOAD) ||
				obj.CompareTag (TAG_TASK_ZOMBOKILL) ||
				obj.CompareTag (TAG_TASK_CARCRASH);
	}
	
	/// <summary>
	/// Выделено в отдельный метод, чтобы в редакторе такие ошибки было проще отделить. Здесь ошибки с тэгами, которых нет реально :)
	/// </summary>
	void SetTagAsWrong (Transform t)
	{
		// Assigning a tag that is not defined throws in Unity. The exception message is logged
		// instead, so tree building continues.
		try
		{
			t.tag = TAG_WRONG_TASK;
		}
		catch(System.Exception e)
		{
			DT.LogError (string.Format (ERR_TagIsNotExist, TAG_WRONG_TASK, e.Message));
		}
	}
		
	/// <summary>
	/// Returns true when all derivative tasks is completed. Should for completion current stage.
	/// </summary>
	bool DerivativeTasksCompleted ()
	{
		foreach (MissionTask t in allDerivativeTasks)
		{
			if (t.IsActive) return false;
		}
		return true;
	}
	
	// Passing on missions tree and check ready state
	IEnumerator MissionsRun ()
	{
		foreach (Mission mi in allMissions)
		{
			foreach (MissionStage ms in mi)
			{
				ms.progress = TaskProgress.STARTED;
				DT.Log ("Stage " + mi.name + "." + ms.name + " started");
				
				foreach (MissionTask mt in (IEnumerable)ms)
				{
					// Попытка установить необходимый статус для запуска прогресса.
					mt.progress = TaskProgress.STARTED;
					// The code sets progress directly and then calls SetActive, so any behaviour
					// an override adds still runs. For base tasks, both only set STARTED.
					mt.SetActive();
				}
				
				while (!ms.Completed || !DerivativeTasksCompleted()) yield return null;
				
				// Reached only on a frame where every task of the stage and every derivative task
				// is inactive; yield return null rechecks once per frame.
				ms.progress = TaskProgress.SUCCESS;
				DT.Log ("Stage " + mi.name + "." + ms.name + " completed");
			}
			
			mi.progress = TaskProgress.SUCCESS;
		}
		
		// Set only after all stages finish; from here on IsFinished returns true.
		levelProgress = TaskProgress.SUCCESS;		
		DT.Log ("All missions complete!");
	}
	
}
