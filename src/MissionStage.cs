/*
 * Holds one stage's tasks in a list that can be enumerated, and reports the stage complete once
 * none of its tasks is active; stages compare by GameObject name.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MissionStage : MissionFolder, IComparable<MissionStage>, IComparer<MissionStage>, IEnumerable
{
	List <MissionTask> taskList;
		
	IEnumerator IEnumerable.GetEnumerator ()
	{
		return taskList.GetEnumerator ();
	}
	
	public override int itemCount {
		get { return taskList.Count; }
	}
	
	void Awake ()
	{
		Init();
	}
	
	public override void Init ()
	{
		base.Init ();
		taskList = new List <MissionTask>();
	}
	
	public void Sort ()
	{
		taskList.Sort();
	}
	
	public void Add (MissionTask mt)
	{
		taskList.Add(mt);
	}
	
	/// <summary>
	/// This is also true for an empty list, and a task that was never started counts as done, since
	/// only STARTED counts as active.
	/// </summary>
	public bool Completed {
		get {
			foreach(MissionTask t in taskList)
			{
				if (t.IsActive) return false;
			}
			return true;
		}
	}
	
	public int CompareTo(MissionStage other) {
        return transform.name.CompareTo(other.transform.name);
    }
    public int Compare(MissionStage x, MissionStage y) {
        return x.CompareTo(y);
    }
}
