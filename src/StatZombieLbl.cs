using UnityEngine;

/// <summary>
/// Counts zombies killed via the static Counter and declares a win at exactly NeedToKill.
/// </summary>
public class StatZombieLbl : GuiPrimitive 
{
	//единственной незаменимой переменной для пользователя остается только эта.
	public int NeedToKill = 3;
	
	
	public GuiFont font;
	
	public static int Counter = 0; //Счетчик дла зомби, которые сейчас находяться в области.
	private static int StatCount;
	
	public ViewStatisticGame statGame;
	
	private bool firstUpdate = true;


	private void Awake()
	{
		Counter = 0;//это просто для надёжности.
		statGame = transform.root.GetComponent<ViewStatisticGame>();
		
		// A zero or negative target from the inspector falls back to 1 so the win check can be
		// reached.
		if(NeedToKill <= 0)
			NeedToKill = 1;
			
		StatCount = Counter;
		statGame.ZombieCheck_();
	}
		
	// Use this for initialization
	private void Start () 
	{
		Counter = 0;
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// Kills past the target stop updating the display.
		if(StatCount != Counter && NeedToKill - Counter >= 0)
		{
			if(NeedToKill - Counter == 0)
			{
				GameMenus.IfWin();
			}
			StatCount = Counter;
			statGame.ZombieCheck_();
		}
		// Redraws every frame while the game is over.
		if(GameMenus.gameOver)
		{
			statGame.ZombieCheck_();
		}	
		// Redraws once after a win, only if any kill was counted.
		if(firstUpdate && GameMenus._ifWin && StatCount != 0)
		{
			statGame.ZombieCheck_();
			firstUpdate = false;
		}
	}
	
	public static void CountOfKilledZombie()
	{
		Counter++;
	}
	
	/// <summary>
	/// Clears both counters so the next level starts with no pending change.
	/// </summary>
	public static void ZeroCount()
	{
		Counter = 0;
		StatCount = 0;
	}
}
