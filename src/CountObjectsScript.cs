/*
 * Keeps an integer count that starts at zero; Inc and Dec step it by one.
 */
using UnityEngine;


public class CountObjectsScript : MonoBehaviour
{
   
	private int count = 0;
		
	public int Get()
	{
		return this.count;
	}
	
	public void Inc()
	{
		this.count++;
	}

	/// <summary>
	/// There is no floor, so the count can go below zero.
	/// </summary>
	public void Dec()
	{
		this.count--;
	}

}
