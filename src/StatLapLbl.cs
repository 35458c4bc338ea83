/*
 * Counts laps by watching ccounter on the PointForRace of the object tagged startPoint. Each
 * change below NeedToRide updates the shared CCount and redraws the lap field through
 * ViewStatisticGame. Reaching NeedToRide declares a win and grants experience.
 */
using UnityEngine;

public class StatLapLbl : GuiPrimitive 
{
	public  GameObject IsActive;

	public ViewStatisticGame statGame;
		
	public int experience;
	private int _experience;
	
	private PointForRace _currentPoint;
	private int _counter;
	
	public static int CCount;
	
	private bool IsWin;

	//показ. сколько кругов нужно проехать
	public int NeedToRide = 3;
	
		private void Awake()
		{
			IsWin = false;
			statGame = transform.root.GetComponent<ViewStatisticGame>();
			
			_currentPoint = IsActive.GetComponent<PointForRace>();
			IsActive = GameObject.FindWithTag("startPoint");

			CCount = 0;
			
			if(experience <= 0)
				experience = 1500;
			if(NeedToRide <= 0)
				NeedToRide = 1;
				
			statGame.LapsCheck_();
		}

		// Use this for initialization
		private void Start () 
		{
			IsActive = GameObject.FindWithTag ("startPoint");
			if(IsActive == null)
			{
				print("Could't find the start point");
			}
			
			_currentPoint = IsActive.GetComponent<PointForRace>();
			
			_counter = _currentPoint.ccounter;
		}
			
		// Update is called once per frame
		private void Update ()
		{
			
			int temp = _currentPoint.ccounter;
			
			// Lap counts above NeedToRide are ignored. With NeedToRide 3, counts 1 and 2 update
			// the display and count 3 wins. Because _counter is not updated on the winning count,
			// this branch runs every frame, and IsWin limits the experience award to one.
			if(_currentPoint.ccounter != _counter && NeedToRide >= temp)
			{							
				if( NeedToRide > temp)
				{
					_counter = temp;
		
					CCount = _counter;
					statGame.LapsCheck_();
				}
				else
				{
					if(!IsWin)
					{
						print(NeedToRide + "  / " + temp);
						GameMenus.IfWin();
						print(experience);
						Statistics.IncExp(experience);
						IsWin = true;
					}
				}
			}
		}
}
