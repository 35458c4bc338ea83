/*
 * Counts the cars destroyed in this scene by comparing the global killedCars statistic with its
 * value at Start. A new kill below the target sets CCount, adds car time through TimerLbl and
 * redraws the car field through ViewStatisticGame. The kill that reaches the target declares a
 * win.
 */
using UnityEngine;


public class StatCarLbl : GuiPrimitive
{
	//единственной незаменимой переменной для пользователя остается только эта.
	public int NeedToKill;
	
	public GuiFont font;
	
	public Statistics stat;
	public ViewStatisticGame statGame;
	
				
		private Vector2 textFieldSize;

		private int __counter;
		private int currentCharIndex;
		private int StatCount;
		private TimerLbl timer_;
		public static int CCount;
		
		private void Awake()
		{
			timer_ = GameObject.Find("TimerLbl").GetComponent<TimerLbl>();
			statGame = transform.root.GetComponent<ViewStatisticGame>();

			CCount = 0;
			
			if(NeedToKill <= 0)
				NeedToKill = 3;
			
			statGame.CarCheck_();
		}
		
		// Use this for initialization
		private void Start ()
		{
			if (Statistics.GetStatistics() == null)
			{
				__counter = 0;
			}
			else
			{
			__counter = Statistics.GetStatistics().killedCars;
			}
			
			StatCount = __counter;
		}
	
		// Update is called once per frame
		private void Update ()
		{
			if (Statistics.GetStatistics() == null)
			{
				Statistics.CreateStatistics();
			}
			
			// Acts only when killedCars has changed and the run has not passed the target. For
			// example, with NeedToKill 3 and StatCount 5, kills 6 and 7 update the count, kill 8
			// wins and kill 9 is ignored.
			if(Statistics.GetStatistics().killedCars != __counter && NeedToKill + StatCount - Statistics.GetStatistics().killedCars >= 0)
			{
				int tmp = Statistics.GetStatistics().killedCars;
				if(NeedToKill + StatCount - tmp > 0)
				{
					__counter = tmp;
					CCount = tmp - StatCount;
					timer_.carBonus();
					statGame.CarCheck_();
				}
				else
				{
					
					GameMenus.IfWin();
					CCount = NeedToKill;
					timer_.carBonus();
					__counter = tmp;
					
				}
			}
		}
}
