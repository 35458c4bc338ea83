/*
 * Builds the pause, game-over, time-up, victory and loading overlays and runs the flow between
 * them. Awake creates the backgrounds and the flags, creates a button for each allButtons entry,
 * stacks or places it by its menu group, and hides it. Update watches the static gameOver and
 * _ifWin flags and the car's death, starts the delayed game-over sequence, shows the victory
 * screen, and toggles pause on Escape. Showing any menu goes through SetMenuActive, which hides
 * other objects tagged GUIElement, sets Time.timeScale to 0, pauses audio and disables the Radar
 * and PlayerHealth components on this object. Hiding a menu reverses each of these.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameMenus : GUIBehaviour
{
	/// <summary>
	/// Per-button settings from the Inspector. Awake fills in gameObject and geometry, so they are
	/// hidden from the Inspector.
	/// </summary>
	[System.Serializable]
	public class Button
	{
		public Material			material;
		public Vector2			size;
		public bool				active;
		public float			marginBottom;
		public float			marginRight;
		public float			marginLeft;
		/// <summary>
		/// Chooses the layout rule in Awake and the SetMenuActive call that shows this button.
		/// </summary>
		public EMenu			menu;
		/// <summary>
		/// Only the name of this object is used. It is passed to CreateGUIButton.
		/// </summary>
		public Object			OnMouseScript;

		[HideInInspector]
		public GameObject		gameObject;
		[HideInInspector]
		public Rect				geometry;
	}
	
	public GuiFont				dbg_font;
	public Material				dbg_material;
	public Material				loadBackgroundMaterial;
	public Material				gameOverBackgroundMaterial;
	public Material				timeIsUpBackgroundMaterial;
	public Material				winBackgroundMaterial;
	public Material				flagsMaterial;
	public List<Button>			allButtons;
	public GameObject			player;
	public float 				offsetGameOverBackground = 0.1f;
	public float 				offsetVictoryBackground = 0.1f;
	public float				scaleHeigthGameOverBackground = 0.7f;
	public float				scaleHeigthVictoryBackground = 0.7f;
	public float				waitBeforeGameOver = 3.0f;
	public float				waitBeforeVictory=2.0f;
	/// <summary>
	/// Awake resets this to true. Update sets it to false the first time the victory screen is
	/// shown, so the screen is shown once.
	/// </summary>
	public bool					isFirstVictory = true;
	
	public enum EReaction { BREAK, MAINMENU }
	public enum EMenu { GAMEOVER, PAUSE, WIN }
	/// <summary>
	/// Only Load sets this. Once it is true, Update returns at once and OnGUI draws the load
	/// texture over the whole screen.
	/// </summary>
	private bool				isItTimeToShowLoadScreen;
	/// <summary>
	/// Indexed by (int)EMenu and sized from the enum's count. A new EMenu value gets a slot without
	/// further changes.
	/// </summary>
	private bool[]				statuses;
	/// <summary>
	/// Filled only when GUI elements are hidden. The later show call re-enables the same cached
	/// objects. It stays null until the first hide, so show calls in Awake skip the loop.
	/// </summary>
	private GameObject[]		elements;
	private GameObject			background_Load;
	private GameObject			background_GameOver;
	private GameObject			background_TimeIsUp;
	private GameObject			background_Victory;
	private GameObject 			flagsForVictory;
	/// <summary>
	/// Static fields outlive the scene, so Awake resets gameOver, isOver and _ifWin. isOver makes
	/// sure the OnDeath coroutine starts only once per scene.
	/// </summary>
	public static bool 			gameOver;
	public static bool 			isOver = true;
	public static bool 			_ifWin;
	public ViewStatisticGame 	statGame;
	private CarSS				carSS;
	
	void Awake()
	{
		statGame = transform.root.GetComponent<ViewStatisticGame>();
		isFirstVictory = true;
		// A value of 0 counts as unset and falls back to 2 seconds.
		if (waitBeforeVictory == 0f)
		{
			waitBeforeVictory = 2.0f;
		}
		
		isOver = true;
		_ifWin = false;
		gameOver = false;
		// One slot per EMenu value: GAMEOVER, PAUSE and WIN.
		int count = System.Enum.GetValues(typeof(EMenu)).Length;
		statuses = new bool[count];
		for (int i = 0; i < statuses.Length; i++) statuses[i] = false;
		
		carSS = player.GetComponent<CarSS>();
		
		// Per-menu layout totals. For PAUSE, width tracks the widest button and height tracks the
		// stacked height. The x and y fields are filled after the button loop and added to each
		// button as offsets.
		Rect[] geometryMenus = new Rect[count];
		// Holds half the height of the first PAUSE button. The pause stack is shifted down by this
		// amount.
		float[] addHeight = new float[count];
		for (int i = 0; i < count; i++)
		{
			geometryMenus[i].Set(0, 0, 0, 0);
			addHeight[i] = 0;
		}
		
		
		
		background_Load = CreateGUIElement("background_Load", loadBackgroundMaterial, false);
		// Setting the tag to Untagged keeps this object out of the GUIElement search in
		// SetAllGUIElementsActive, so hiding the HUD never hides the overlays or buttons
		// themselves.
		background_Load.tag = "Untagged";
		SetGUIElementGeometry(background_Load, new Rect(0, 0, Screen.width, Screen.height), false, false, 0f);
		background_Load.active = false;
		
	
		
	
		background_GameOver = CreateGUIElement("background_GameOver", gameOverBackgroundMaterial, true);
		background_GameOver.tag = "Untagged";
		// Height is a fraction of the screen, and width keeps the texture's aspect ratio. With a
		// 720-pixel screen and scale 0.7 the height is 504. A 1024×512 texture then gives a width
		// of 1008.
		float backgroundHeigh = Screen.height * scaleHeigthGameOverBackground;
		float backgroundWidth = backgroundHeigh * ((float)gameOverBackgroundMaterial.mainTexture.width / (float)gameOverBackgroundMaterial.mainTexture.height);
		
			SetGUIElementGeometry(background_GameOver, 
				new Rect(
					Screen.width / 2,
					offsetGameOverBackground + backgroundHeigh / 2,
					backgroundWidth, backgroundHeigh),
				false, true, 0.009f);
		
		background_GameOver.active = false;
		
		// Uses the same rect as the game-over background, so the two images take the same place on
		// screen.
		background_TimeIsUp = CreateGUIElement("background_TimeIsUp", timeIsUpBackgroundMaterial, true);
		background_TimeIsUp.tag = "Untagged";
			SetGUIElementGeometry(background_TimeIsUp, 
				new Rect(
					Screen.width / 2,
					offsetGameOverBackground + backgroundHeigh / 2,
					backgroundWidth, backgroundHeigh),
				false, true, 0.009f);
		
		background_TimeIsUp.active = false;
		
		background_Victory = CreateGUIElement("background_Victory", winBackgroundMaterial, true);
		background_Victory.tag = "Untagged";
		
		flagsForVictory = CreateGUIElement("Flags", flagsMaterial, true);
		flagsForVictory.tag = "Untagged";
		
		float backHeigh = Screen.height * scaleHeigthVictoryBackground;
		// Width keeps the aspect ratio of the _BackTex texture, widened by 10%.
		float backWidth = backHeigh * ((winBackgroundMaterial.GetTexture("_BackTex").width * 1.1f) / (winBackgroundMaterial.GetTexture("_BackTex").height));
		SetGUIElementGeometry(background_Victory, 
				new Rect(
					Screen.width * 0.505f,
					(offsetVictoryBackground + backHeigh / 2) * 2.7f,
					backWidth, backHeigh),
				false, true, 0.009f);
		
		
		// The flags take their width and height from the game-over background sizes computed
		// above, not from the victory sizes.
		SetGUIElementGeometry(flagsForVictory, 
				new Rect(
					Screen.width /2.03f,
					(offsetVictoryBackground + backHeigh / 2) * 1.248f,
					backgroundWidth * 1.031f, backgroundHeigh * 0.455f),
				false, true, 0.007f);
		
		background_Victory.active = false;
		flagsForVictory.active = false;
		
		
		foreach (Button button in allButtons) {
		    // The button is created by the GUIBehaviour on the object named "GUI", not by this
		    // component. Its name is "btn_" plus the material's name.
		    button.gameObject =  GameObject.Find("GUI").GetComponent<GUIBehaviour>().CreateGUIButton(
		            "btn_" + button.material.name, 
		            button.OnMouseScript.name,
		            button.material,
		            true,                                       /* startActive */
		            button.active                               /* active */
		        );
		    button.gameObject.tag = "Untagged";
		    switch (button.menu) {
		        case EMenu.PAUSE:
		            // Pause buttons stack downward, and y is the stack height before this button.
		            // At height 720, two buttons with size.y 0.1 and marginBottom 0.02 get y 0 and
		            // 86.4, because the first adds 72 + 14.4.
		            button.geometry = new Rect(
		                0,
		                geometryMenus[(int)button.menu].height,
		                Screen.width * button.size.x,
		                Screen.height * button.size.y
		                );
		            if (geometryMenus[(int)button.menu].width < button.geometry.width) {
		                geometryMenus[(int)button.menu].width = button.geometry.width;
		            }
		            geometryMenus[(int)button.menu].height += button.geometry.height + button.marginBottom * Screen.height;
		            // Records the half-height of the first pause button only. It is replaced only
		            // while the stored value is still 0.
		            if (addHeight[(int)button.menu] == 0) {
		                addHeight[(int)button.menu] = button.geometry.height/2;
		            }
		            break;
		        case EMenu.GAMEOVER: 
		            // Horizontally centred, then moved by the two margins as fractions of screen
		            // width. At width 1280 with marginRight 0.1 and marginLeft 0, x is 768.
		            button.geometry = new Rect(
		            		Screen.width/2 + Screen.width * button.marginRight - Screen.width * button.marginLeft, 
		                	0, /* Здесь всегда 0! Панель геймовера выше любых кнопок. */
		                	Screen.width * button.size.x * 1.0f,
		                	Screen.height * button.size.y * 1.0f
		                );
		            break;
		        case EMenu.WIN: 
		            button.geometry = new Rect(
		            		Screen.width/2 + Screen.width * button.marginRight - Screen.width * button.marginLeft, 
		                	Screen.height * 0.2f,
		                	Screen.width * button.size.x,
		                	Screen.height * button.size.y
		                );
		            break;
		        default:
		            break;
		    }
		    // SetAllGUIElementsActive(true) runs once per button. It sets timeScale to 1, unpauses
		    // audio and enables Radar and PlayerHealth.
		    button.gameObject.active = false;
			SetAllGUIElementsActive(true);
		    
		    
		}
		
		geometryMenus[(int)EMenu.PAUSE].x = Screen.width / 2; /* Так как панелька паузы расположена прям по середине */
		// With a pause stack 200 high on a 720-pixel screen and a first button 72 high, y is 260 +
		// 36 = 296.
		geometryMenus[(int)EMenu.PAUSE].y = (Screen.height - geometryMenus[(int)EMenu.PAUSE].height) / 2 + addHeight[(int)EMenu.PAUSE]; /* Так как панелька паузы расположена прям по середине */
		geometryMenus[(int)EMenu.GAMEOVER].y = Screen.height / 2;
		geometryMenus[(int)EMenu.GAMEOVER].x = 0;
		geometryMenus[(int)EMenu.WIN].y = Screen.height / 2f;
		geometryMenus[(int)EMenu.WIN].x = 2;
		// A second pass is needed because the pause offset depends on the total stack height,
		// which is known only after all buttons are measured.
		foreach (Button button in allButtons) {
		    button.geometry.x += geometryMenus[(int)button.menu].x; 
		    button.geometry.y += geometryMenus[(int)button.menu].y; 
		    SetGUIElementGeometry(button.gameObject, button.geometry);
		} 
		
	}
	
	
	void Update()
	{
		if(isItTimeToShowLoadScreen)
		{
			return;
		}
		
		// Runs when EndOfGame has fired or the car is dead, until the game-over menu is showing.
		// statuses[GAMEOVER] becomes true only after the coroutine's wait, so isOver blocks a
		// second start during that wait.
		if((gameOver || carSS.IsDead) && !statuses[(int)EMenu.GAMEOVER])
		{
			if(isOver)
			{
				StartCoroutine(OnDeath());
				print("OnDeath" + Statistics.GetStatistics().money);
			
				isOver = false;
 			}
		}
		else 
		{
			// Escape toggles pause only while no game-over, time-up or victory background is showing.
			if(Input.GetKeyDown(KeyCode.Escape) && !background_GameOver.active && !background_TimeIsUp.active && !background_Victory.active)
			{
				React(EReaction.BREAK);
			}
			
			// Victory waits while the game-over background is up. It does not check the time-up
			// background.
			if(_ifWin && !background_GameOver.active && isFirstVictory)
			{
  				background_Victory.active = true;
				flagsForVictory.active = true;
				statuses[(int)EMenu.WIN] = true;
				SetMenuActive(EMenu.WIN, true);
				isFirstVictory = false;
			}
		}
	}
	
	void OnGUI()
	{
		if(isItTimeToShowLoadScreen)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadBackgroundMaterial.mainTexture);
		}
	}
	
	/// <summary>
	/// Shows the load background and stops Update's menu logic before asking Unity to load the
	/// named scene.
	/// </summary>
	public void Load(string name)
	{
		background_Load.active = true;
		isItTimeToShowLoadScreen = true;
		Application.LoadLevel(name);
	}

	/// <summary>
	/// A menu button's reaction: BREAK toggles the pause menu, MAINMENU loads the garage.
	/// </summary>
	public void React(EReaction reaction)
	{
		if(reaction == EReaction.MAINMENU)
		{
			Load("Garage");
			return;
		}
		// Flips the pause status. SetMenuActive with true also freezes time and hides the HUD.
		statuses[(int)EMenu.PAUSE] = !statuses[(int)EMenu.PAUSE];
		SetMenuActive(EMenu.PAUSE,  statuses[(int)EMenu.PAUSE]);
	}

	public void EndOfGame()
	{
		// Once the win flag is set, this does nothing. Otherwise it sets the static flag that the
		// next Update reacts to and zeroes the zombie counter.
		if(!_ifWin)
		{
			gameOver = true;
			StatZombieLbl.ZeroCount();
		}
	}

	public static void IfWin()
	{
		_ifWin = true;
	}
	
	
	public void SetMenuActive(EMenu menu, bool flag)
	{
		// Showing a menu hides the HUD and freezes time. Hiding a menu restores both.
		SetAllGUIElementsActive(!flag);
		
		foreach (Button button in allButtons) {
			if (button.menu == menu && button.gameObject != null)
			{
				button.gameObject.active = flag;
				// While _ifWin is set, the flags follow the visibility of each button in the given
				// menu, including the pause menu.
				if(_ifWin)
				{
					flagsForVictory.active = flag;
				}
			}
		}
		
	}
	
	IEnumerator OnDeath()
	{
		// A timer above zero means the car died before time ran out, which shows the game-over
		// image. Otherwise the time-up image is shown.
		if(TimerLbl.Timer > 0f)
		{
			background_GameOver.active = true;
		}
		else
		{
			background_TimeIsUp.active = true;
		}
		
		// WaitForSeconds counts scaled game time. The delay runs because the menus have not frozen
		// time yet.
		yield return new WaitForSeconds(waitBeforeGameOver);
		statuses[(int)EMenu.GAMEOVER] = true;
		SetMenuActive(EMenu.GAMEOVER, true);
	}
	
	private void SetAllGUIElementsActive(bool flag)
	{
		if (flag) 
		{
	    	Time.timeScale = 1;
		}
		else 
		{
			// Refreshes the cache just before hiding. FindGameObjectsWithTag returns only active
			// objects, so the later show call re-enables exactly those objects.
			elements = GameObject.FindGameObjectsWithTag("GUIElement");
	    	Time.timeScale = 0;
		}
		if (elements != null)
		foreach (GameObject element in elements) {
		    element.active = flag;
		}
		AudioListener.pause = !flag;
		GetComponent<Radar>().enabled = flag;
		GetComponent<PlayerHealth>().enabled = flag;
	}
	
	/// <summary>
	/// Returns the victory background object.
	/// </summary>
	public GameObject GetObjectForTextWinMoney()
	{
		return background_Victory;
	}
	
	
}
