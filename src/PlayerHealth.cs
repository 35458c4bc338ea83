/*
 * Draws the player's health HUD. It has a gauge with a needle, a heart that beats or shows as
 * dead, a money panel and an extra panel. All are sized from screen width in Start. Update reads
 * CarSS health, turns the needle by the change since the last frame, and sets the heart's beat
 * period. It swaps the live and dead heart images when the car dies or comes back. The HeartBeat
 * coroutine pulses the heart's scale. GameMenus disables this component while a menu is shown,
 * which stops Update but not the running coroutine.
 */
using UnityEngine;
using System.Collections;

public class PlayerHealth : GUIBehaviour
{
	public GameObject 	player;
	public Material 	healthBackgroundMaterial;
	public Material 	healthForegroundMaterial;
	public Material 	healthArrowMaterial;
	public Material 	moneyMaterial;
	public Material 	additionMaterial;
	public Material		heartLiveMaterial;
	public Material 	heartDeathMaterial;
	
	/// <summary>
	/// These x and y fractions are multiplied by screen width and height. Half the gauge size is
	/// then added to get the gauge's centre.
	/// </summary>
	public Vector2 		rightTopPosition = new Vector2(0.1f, 0.1f);
	/// <summary>
	/// The gauge's width as a fraction of screen width.
	/// </summary>
	public float 		size = 0.2f;
	public float		MoneyScaleX;
	public float		MoneyScaleY;
	public float		MoneyLocationX;
	public float		MoneyLocationY;
	public float		AddHealthScaleX;
	public float		AddHealthScaleY;
	public float		AddHealthLocationX;
	public float		AddHealthLocationY;
	
	/// <summary>
	/// The beat period in seconds. It is 1 at health 1 and 0.3 at health 0.
	/// </summary>
	private float 		heartBeat = 1f;
	/// <summary>
	/// Starts at 1, to match the needle's starting angle for full health.
	/// </summary>
	private float 		oldHealth = 1f;
	private float 		addWidth;
	private float 		addHeight;
	private float 		heartWidth;
	private float 		heartHeight;
	private CarSS 		carSS;
	private GameObject	heartLive; 
	private GameObject	healthArrow;
	private GameObject 	heartDeath;
	private GameObject	healthBackground;
	private GameObject	healthForeground;
	private GameObject  healthAddition;
	private GameObject  money;

	void Awake()
	{
		// Zero counts as unset here and in the checks below, so a value of exactly 0 cannot be
		// chosen in the Inspector.
		if(MoneyScaleX == 0)
		{
			MoneyScaleX = 0.1f; 
		}
		if(MoneyScaleY == 0)
		{
			MoneyScaleY = 0.34f; 
		}
		if(MoneyLocationX == 0)
		{
			MoneyLocationX = 0.65f; 
		}
		if(MoneyLocationY== 0)
		{
			MoneyLocationY = 1.35f; 
		}
		
		if(AddHealthScaleX == 0)
		{
			AddHealthScaleX = 1.8f; 
		}
		if(AddHealthScaleY == 0)
		{
			AddHealthScaleY = 1.8f; 
		}
		if(AddHealthLocationX == 0)
		{
			AddHealthLocationX = 0.3f; 
		}
		if(AddHealthLocationY == 0)
		{
			AddHealthLocationY = 0.65f; 
		}
	}
	
	void Start()
	{
		carSS = player.GetComponent<CarSS>();
		
		float healthWidth = Screen.width * size;
		// Height keeps the background texture's aspect ratio. At screen width 1280 and size 0.2,
		// the width is 256. A 512×256 texture then gives a height of 128.
		float healthHeight = healthWidth / ((float)healthBackgroundMaterial.mainTexture.width / (float)healthBackgroundMaterial.mainTexture.height);
		// At width 1280 with x 0.1, the centre x is 128 + 128 = 256.
		float healthHorisontalPosition = rightTopPosition.x * Screen.width + healthWidth / 2;
		float healthVerticalPosition = rightTopPosition.y * Screen.height + healthHeight / 2;
		healthBackground = CreateGUIElement("HealthBackground", healthBackgroundMaterial);
		SetGUIElementGeometry(healthBackground, new Rect(healthHorisontalPosition, healthVerticalPosition, healthWidth, healthHeight), true, true, 0.009f);
		
		healthArrow = CreateGUIElement("HealthArrow", healthArrowMaterial);
		SetGUIElementGeometry(healthArrow, new Rect(healthHorisontalPosition, healthVerticalPosition, 
				healthWidth / 20, healthHeight / 1.5f), true, true, 0.008f);
		// The needle starts at -80 degrees. Update adds -(change in health)×200, so for health in
		// 0 to 1 the angle is -80 + (1 − health)×200, up to 120 at 0.
		healthArrow.transform.Rotate(0, 0, -80);
		
		healthForeground = CreateGUIElement("HealthForeground", healthForegroundMaterial);
		SetGUIElementGeometry(healthForeground, new Rect(healthHorisontalPosition, healthVerticalPosition, healthWidth, healthHeight), true, true, 0.007f);
		
		heartLive = CreateGUIElement("HeartLive", heartLiveMaterial);
		// The heart is a quarter of the gauge's width, with height from its texture's aspect
		// ratio.
		heartWidth = healthWidth / 4;
		heartHeight = heartWidth / ((float)heartLiveMaterial.mainTexture.width / (float)heartLiveMaterial.mainTexture.height);
		SetGUIElementGeometry(heartLive, new Rect(healthHorisontalPosition, healthVerticalPosition, heartWidth, heartHeight), true);
	
		heartDeath = CreateGUIElement("HeartDeath", heartDeathMaterial);
		SetGUIElementGeometry(heartDeath, new Rect(healthHorisontalPosition, healthVerticalPosition, heartWidth, heartHeight), true);
		heartDeath.renderer.enabled = false;
		
		
		money = CreateGUIElement("Money", moneyMaterial);
		// The offsets scale with the gauge's centre coordinates, not its size. A centre x of 256
		// with MoneyLocationX 0.65 gives 422.4.
		SetGUIElementGeometry(money, new Rect(healthHorisontalPosition + healthHorisontalPosition * MoneyLocationX, healthVerticalPosition + healthVerticalPosition * MoneyLocationY, 
			healthWidth + healthWidth * MoneyScaleX, healthHeight * MoneyScaleY),true, true, 0.007f);
		
		healthAddition = CreateGUIElement("AdditionHealth", additionMaterial);
		SetGUIElementGeometry(healthAddition, new Rect(healthHorisontalPosition + healthHorisontalPosition * AddHealthLocationX, healthVerticalPosition + healthVerticalPosition * AddHealthLocationY, 
			healthWidth * AddHealthScaleX, healthHeight * AddHealthScaleY),true, true, 0.007f);
		
		// Started by name, so StopCoroutine("HeartBeat") can stop it.
		StartCoroutine("HeartBeat");
	}
	
	IEnumerator HeartBeat()
	{
		while (true)
		{
			// Each cycle waits half a period, grows the heart 10% for a third of a period, then
			// restores it. While the car is dead, the loop only waits.
			yield return new WaitForSeconds(heartBeat / 2);
			if (!carSS.IsDead) {
				heartLive.transform.localScale = new Vector3(heartWidth * 1.1f, heartHeight * 1.1f, 0);
				yield return new WaitForSeconds(heartBeat / 3);
				heartLive.transform.localScale = new Vector3(heartWidth, heartHeight, 0);
			}
		}
	}
	
	void Update()
	{
		
		if(!carSS.IsDead)
		{
			// Swaps the images back after a revival. The check keeps renderers from being set
			// every frame.
			if (!heartLive.renderer.enabled ) 
			{
				heartLive.renderer.enabled = true;
				heartDeath.renderer.enabled = false;
			}
			
			float health_ = carSS.GetHealth();
			
			// Runs only when health changes. The rotation is relative to oldHealth, so the
			// needle's angle stays tied to current health. Health 0.5 gives a beat period of 0.65
			// seconds.
			if(oldHealth != health_)
			{
				heartBeat = 0.7f * health_ + 0.3f;
				healthArrow.transform.Rotate(0, 0,-(health_ - oldHealth) * 200);
				oldHealth = health_;
			}
		}
		else
		{
			// Shows the dead heart once. The coroutine stops pulsing while IsDead is true.
			if(heartLive.renderer.enabled)
			{
				heartLive.renderer.enabled = false;
				heartDeath.renderer.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Returns the money object.
	/// </summary>
	public GameObject GetObjectForTextM()
	{
		return money;
	}
}
