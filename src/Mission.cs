/*
 * A MissionFolder holding a list of MissionStage items: itemCount is the stage count, enumeration
 * yields the stages, and Sort uses the stages' own ordering. Missions compare by their transform
 * names.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

class Mission : MissionFolder , IComparable<Mission>, IComparer<Mission>, IEnumerable
{

	List<MissionStage> stagesList;

	public string missionTitle;
	
	public override int itemCount { 
		get{ return stagesList.Count; }
	}

	void Reset () {
		missionTitle = "Another epic mission";
	}
	
	void Awake () {	
		Init();	
	}
	
	void Update () {
	
	}

	
	/// <summary>
	/// Creates the stage list, so Add and itemCount need Init to have run; a repeat call drops
	/// existing stages.
	/// </summary>
	public override void Init ()
	{
		base.Init ();
		stagesList = new List<MissionStage>();
	}
	
	public void Add(MissionStage ms)
	{	
		stagesList.Add(ms);	
	}

	public void Sort()
	{
		stagesList.Sort();
	}
	
	
	
	#region Realize Interfaces 	
	
	
	public int CompareTo (Mission other)
	{
		return transform.name.CompareTo(other.transform.name);	
	}
	
	public int Compare (Mission x, Mission y)
	{
		return x.CompareTo(y);
	}
	
	public System.Collections.IEnumerator GetEnumerator ()
	{
		return stagesList.GetEnumerator();
	}
	
		
	# endregion	
}
