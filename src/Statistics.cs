/*
 * Keeps one static DataGame for the current scene and player, loaded from a Config store under the
 * "statistics" key or created there on the first Awake. Each static change method does nothing
 * while no data exists and saves right after changing a value. IncExp also counts a win and
 * recomputes the level.
 */
using UnityEngine;



/**
 * Держит и сохраняет статистику об игроке. 
 */
public class Statistics : MonoBehaviour
{
	[System.Serializable]
	public class DataGame
	{
		public int killedCars;
		public int killedZombies;
		public int deaths;
		public float money;
		public int wins;
		public int exp;
		public int lvl = 1;
	}
	
	private static DataGame dataGame 			= null;	
	
	/// <summary>
	/// Static initializers run once per type, so the scene and player names read here fix the store
	/// for the rest of the run.
	/// </summary>
	private static Config config				= new Config(GameCache.GetCurrentSceneName() + "_" + GameCache.GetCurrentPlayerName());
	private static string key 					= "statistics";
	
	void Awake()
	{ 
		
		// Only the first Awake loads; later instances reuse the shared data.
		if (dataGame == null) 
		{
			if (config.Exists(key)) 
			{
				
				// With "as", a stored value of another type yields null, and the Inc methods then
				// do nothing.
				dataGame = config.Load(typeof(Statistics.DataGame), key) as DataGame;
				
			} 
			else 
			{                        

				dataGame = new DataGame();
				
				dataGame.killedCars		= 0;
				dataGame.killedZombies	= 0;
				dataGame.deaths			= 0;
				dataGame.money			= 0;
				
				dataGame.wins = 0;
				dataGame.exp = 0;
				dataGame.lvl = 1;
				
				Save();
				
			}
		}
	}
	
	
	static void Save()
    {
       config.Save(dataGame, typeof(Statistics.DataGame), key);      
    }
	
	
	public static DataGame GetStatistics () 
	{
	
		return dataGame;	
	
	}
	
	public static void IncKilledZombie ()
	{
		if (dataGame != null) 
		{
			
			dataGame.killedZombies++;
			Save();
			
			
		}	
	}
	
	public static void IncKilledZombie(int count) 
	{
		if (dataGame != null) 
		{
			
			dataGame.killedZombies += count;
			Save();		
			
		}	
	}
	
	public static void IncKilledCars ()
	{
		if (dataGame != null) 
		{
			
			dataGame.killedCars++;
			Save();
			
			
		}	
	}
	
	
	public static void IncDeaths ()
	{
		if (dataGame != null) 
		{
			
			dataGame.deaths++;
			Save();
			
			
		}	
	}
	
	public static void IncMoney (float fee)
	{
		if(dataGame != null)
		{
		
			dataGame.money += fee;
			Save();
			
		}

	}
	
	public static void IncExp(int addExp)	
	{
		if (dataGame != null) 
		{
			
			print ("---");
			dataGame.exp += addExp;
			dataGame.wins ++;
			UpdateLvl();
			Save();			
			
		}	
		
	}
	
	
	/// <summary>
	/// Level follows fixed exp thresholds: exp 45 gives level 3, and exp 130 gives 5 because 130 is
	/// not below 130. Exp of 10 or less leaves the level unchanged.
	/// </summary>
	static void UpdateLvl ()
	{		
		
		int currentExp = dataGame.exp;
		
		if(currentExp > 10)
		{
			if(currentExp < 30){dataGame.lvl = 2; Save();}
			else if(currentExp < 60){dataGame.lvl = 3; Save();}
			else if(currentExp < 130){dataGame.lvl = 4; Save();}
			else if(currentExp < 230){dataGame.lvl = 5; Save();}
			else if(currentExp < 430){dataGame.lvl = 6; Save();}
			else if(currentExp < 830){dataGame.lvl = 7; Save();}
			else if(currentExp < 1630){dataGame.lvl = 8; Save();}			
			else if(currentExp < 2830){dataGame.lvl = 9; Save();}			
			else if(currentExp < 4750){dataGame.lvl = 10; Save();}			
			else if(currentExp < 7250){dataGame.lvl = 11; Save();}			
			else if(currentExp < 11500){dataGame.lvl = 12; Save();}			
			else if(currentExp < 18200){dataGame.lvl = 13; Save();}			
			else if(currentExp < 28100){dataGame.lvl = 14; Save();}			
			else if(currentExp < 40500){dataGame.lvl = 15; Save();}			
			else if(currentExp < 58000){dataGame.lvl = 16; Save();}			
			else if(currentExp < 80000){dataGame.lvl = 17; Save();}			
			else if(currentExp < 115000){dataGame.lvl = 18; Save();}			
			else
			{ dataGame.lvl = 19; Save();}
			
		}			
	}
	
	
	/// <summary>
	/// Resets the existing object in place, so it needs dataGame to be set; CreateStatistics
	/// instead replaces the object.
	/// </summary>
	public static void ClearStatistics()
	{
		dataGame.killedCars = 0;
		dataGame.killedZombies = 0;
		dataGame.deaths = 0;
		dataGame.money = 0;
		dataGame.wins = 0;
		dataGame.exp = 0;
		dataGame.lvl = 1;
		Save();
	}
	
	public static void CreateStatistics ()
	{
		dataGame = new DataGame ();
		
		dataGame.killedCars = 0;
		dataGame.killedZombies = 0;
		dataGame.deaths = 0;
		dataGame.money = 0;
		dataGame.wins = 0;
		dataGame.exp = 0;
		dataGame.lvl = 1;
		
		Save();
		
	}
}
