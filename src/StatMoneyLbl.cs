/*
 * Accumulates the run's money in the static StatCount, which other scripts raise through
 * AddSomeMoney, and hands the total to Statistics when the round is won. Awake copies the
 * per-source rewards into static fields so the static AddSomeMoney can read them. On the first
 * frame after a win, Update draws the result panel, adds the time bonus and freezes game time.
 */
using UnityEngine;

public class StatMoneyLbl : GuiPrimitive 
{
	//единственными незаменимыми переменными для пользователя остаются только бонусы.
	
	public GuiFont font;
	
	private Vector2 textFieldSize;
	
	private string text;
	private float Counter;
	
	private int currentCharIndex;
	public ViewStatisticGame statGame;
	
	public static float StatCount = 0;
	
	public int zombieMoney;
	public int carMoney;
	public int racePointMoney;
	
	public int timeMoney;
	
	private static int _zombieMoney;
	private static int _carMoney;
	private static int _racePointMoney;
	
	private static int _timeMoney;
	
	private bool first_ = true;
	
	private void Awake()
	{
		first_ = true;
		
		statGame = transform.root.GetComponent<ViewStatisticGame>();

		StatCount = 0;
		
		Counter = StatCount;
		
		// Zero means the value was left unset. The defaults are 100 per zombie, 2500 per car, 300
		// per race point and 10 per second left on the timer.
		if(zombieMoney == 0)
		{
			zombieMoney = 100;
			_zombieMoney = zombieMoney;
		}
		else
		{
			_zombieMoney = zombieMoney;
		}
		
		if(carMoney == 0)
		{
			carMoney = 2500;
			_carMoney = carMoney;
		}
		else
		{
			_carMoney = carMoney;
		}
		
		if(racePointMoney == 0)
		{
			racePointMoney = 300;
			_racePointMoney = racePointMoney;
		}
		else
		{
			_racePointMoney = racePointMoney;
		}
		
		if(timeMoney == 0)
		{
			timeMoney = 10;
			_timeMoney = timeMoney;
		}
		else
		{
			_timeMoney = timeMoney;
		}
	}
	
	// Use this for initialization
	private void Start () 
	{
		Counter = Statistics.GetStatistics().money;
	}
	
	// Update is called once per frame
	private void Update () 
	{	
		if(StatCount != Counter)
		{
			Counter = Statistics.GetStatistics().money;
		}
		
		if(GameMenus._ifWin && first_)
		{
			statGame.MoneyCheck_(TimerLbl.Timer);
			// Adds the remaining timer seconds times timeMoney, so 42 seconds at 10 adds 420.
			// Unlike AddSomeMoney, this addition is not capped.
			StatCount += TimerLbl.Timer*timeMoney;
			AddMoney();
		
			Time.timeScale = 0;
			first_ = false;
		}
	}
		
	public enum bonusFrom
	{
		zombie,
		car,
		point,
		time
	}
	public static void AddSomeMoney(bonusFrom _from)
	{
		// Money is capped at 999900. Once the cap is reached nothing is added, and a bonus that
		// would pass it sets the total to exactly 999900. For example, 999800 plus a 2500 car
		// bonus gives 999900.
		if(StatCount < 999900)
		{
			switch(_from)
			{
				case StatMoneyLbl.bonusFrom.zombie:
					if(StatCount + _zombieMoney >= 999900)
					{
						StatCount = 999900;
					}
					else
					{
						StatCount += _zombieMoney;
					}
				break;
				
				case StatMoneyLbl.bonusFrom.car:
					if(StatCount + _carMoney >= 999900)
					{
						StatCount = 999900;
					}
					else
					{
						StatCount += _carMoney;
					}				
				break;
				
				case StatMoneyLbl.bonusFrom.point:
					if(StatCount + _racePointMoney >= 999900)
					{
						StatCount = 999900;
					}
					else
					{
						StatCount += _racePointMoney;
					}
				break;
				
				case StatMoneyLbl.bonusFrom.time:
					
					if(StatCount + _timeMoney >= 999900)
					{
						StatCount = 999900;
					}
					else
					{
						StatCount += _timeMoney;
					}
				break;
			}
		}
	}
	
	public static void AddMoney()
	{	
		Statistics.IncMoney(StatCount);
	}
}
