/*
 * Runs the round's countdown clock and draws it as a bitmap-font mesh. Awake sets the static Timer
 * to maxTime and builds the label, and Start launches a coroutine that lowers Timer once a second
 * and rebuilds the mesh text. The bonus methods, called from other scripts, add seconds to Timer,
 * and the zombie and race point bonuses also credit money through StatMoneyLbl. The countdown ends
 * either at zero, which ends the game through GameMenus, or after a win, which freezes time and
 * pauses audio.
 */
using UnityEngine;
using System.Collections;
using CommonConstants;


//Эта скрипт отвечает за показ бонусного времени.
public class TimerLbl : GuiPrimitive
{
	public GuiFont font;
	public GameObject IsActive;
	public int maxTime;
	public string text;
	/// <summary>
	/// Timer is static so that other scripts can read the remaining seconds. StatMoneyLbl turns it
	/// into the time bonus on a win.
	/// </summary>
	public static float Timer;
	public float CountTimeIfWin;
	
	public ViewStatisticGame statGame;
	
	private float _countTime;
	
	private int _counter;
	
	private int currentCharIndex;
	
	bool won;
	
	private PointForRace _currentPoint;
	private PointForRace[] points;
	
	public int zombieTime;
	public int carTime;
	public int racePointTime;
	
	private void Awake()
	{
		statGame = transform.root.GetComponent<ViewStatisticGame>();
		
		won = false;
		
		// Zero counts as unset. The defaults add 5 seconds per zombie, 25 per car and 5 per race
		// point.
		if(zombieTime == 0)
		{
			zombieTime = 5;
		}
		
		if(carTime == 0)
		{
			carTime = 25;
		}
		
		if(racePointTime == 0)
		{
			racePointTime = 5;
		}
		
		if(maxTime <= 0)
			maxTime = 60;
		// Formats seconds as mm:ss, so 60 gives 01:00 and 75 gives 01:15.
		text = string.Format ("{0:00}:{1:00}", Mathf.Floor(maxTime/60f), maxTime%60f);		
		Timer = maxTime;
		
		// Create must run after text is set, because the mesh is built from its characters.
		Create (new Vector2 (Screen.width/2f - 65, Screen.height/8 ));
	}
	
	// Use this for initialization
	private void Start () 
	{
		StartCoroutine(TimeCoroutine());
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// won stops the coroutine loop on its next tick after a win.
		if(GameMenus._ifWin && !won)
		{
			won = true;
		}
	}
	
	public void zombieBonus()
	{
		Timer += zombieTime;
		
		StatMoneyLbl.AddSomeMoney(StatMoneyLbl.bonusFrom.zombie);
	}
	
	public void carBonus()
	{
		Timer += carTime;
	}
	
	public void racePointBonus()
	{
		Timer += racePointTime;
		
		StatMoneyLbl.AddSomeMoney(StatMoneyLbl.bonusFrom.point);
	}
	
	public override void Create ()
	{
		font.LoadBMFont();
		
		CreateText();
		
		Name = string.Format("lbl_{0}", primitiveName);
	}
	
	public void Create(Vector2 startPosition)
	{
		Create ();
		
		SetPosition(startPosition);
	}
	
	public virtual void CreateText()
	{
		primitive  = new GameObject(primitiveName);
		
		CreateTextMesh();
		
		//Указываем на каком слое будем создавать объект
		string layerName = CC.LAYER_GUI;
		int layerNum = LayerMask.NameToLayer(layerName);
		if(layerNum > -1)
		        primitive.layer = layerNum;
        else DT.LogError(string.Format("'{0}' Layer not exists!", layerName));

        primitive.transform.localScale = Vector3.one;
        primitive.transform.Rotate(Vector3.zero);
        
		/// Шейдер для отображения текста
		mainMaterial = new Material(font.fontShader);
		mainMaterial.mainTexture = font.bmFont.font;
		mainMaterial.color = font.fontColor;
        primitive.renderer.materials = new Material[] { mainMaterial };
	}
	
	private void CreateTextMesh()
	{
		if( primitive.GetComponent<MeshRenderer>() == null)
		{
			primitive.AddComponent(typeof(MeshFilter));
			primitive.AddComponent(typeof(MeshRenderer));
		}
		
		// The previous mesh is destroyed before a new one is built, because this method runs every
		// second from the coroutine.
		if(primitive.GetComponent<MeshFilter>().sharedMesh != null)
			Destroy(primitive.GetComponent<MeshFilter>().sharedMesh);
		
		Mesh textMesh = new Mesh();
		
		// Each character becomes a quad: four vertices, four UVs and six indices forming two
		// triangles, 0-1-2 and 0-2-3.
		Vector3[] vertices = new Vector3[text.Length * 4];
		Vector2[] uvs = new Vector2[text.Length * 4];
		int[] triangles = new int[text.Length * 6];
				
		float z = 0;
	
		float texWidth = font.fontTexture.width;
		float texHeight = font.fontTexture.height;
		
		float top = 0;
		float baseZero = 0;
		
		currentCharIndex = 0;
		
		//Запускаем заполнения текста
		foreach (char c in text)
		{
			GuiFont.BMChar ch = font.bmFont.chars[c];
			triangles[currentCharIndex * 6 + 0] = currentCharIndex * 4 + 0;
			triangles[currentCharIndex * 6 + 1] = currentCharIndex * 4 + 1;
	        triangles[currentCharIndex * 6 + 2] = currentCharIndex * 4 + 2;
	        triangles[currentCharIndex * 6 + 3] = currentCharIndex * 4 + 0;
	        triangles[currentCharIndex * 6 + 4] = currentCharIndex * 4 + 2;
	        triangles[currentCharIndex * 6 + 5] = currentCharIndex * 4 + 3;
	 		   
			// top is the running x position. It accumulates each glyph's xOffset and xAdvance, so
			// characters are laid out from left to right.
			top += ch.xOffset;
			//NB: Надо постоянно думать о направление отсчета у осей координат
			baseZero =  font.bmFont.lineHeight - ch.height - ch.yOffset;
			
			float ch_x = top;
			float ch_y = baseZero;
			float ch_w = top + ch.width;
			float ch_h = baseZero + ch.height;
			vertices[currentCharIndex * 4 + 0] = new Vector3(ch_x, ch_y, z);
			vertices[currentCharIndex * 4 + 1] = new Vector3(ch_x, ch_h, z);
			vertices[currentCharIndex * 4 + 2] = new Vector3(ch_w, ch_h, z);
			vertices[currentCharIndex * 4 + 3] = new Vector3(ch_w, ch_y, z);
						
			// UVs are divided by the texture size. The v coordinate is measured from texHeight
			// down, because the font's y axis runs opposite to texture v.
			float ch_width = ch.x / texWidth;
			float ch_height = (texHeight - ch.y - ch.height - 1) / texHeight;
			float ch_width2 = (ch.x + ch.width) / texWidth;
			float ch_height2 = (texHeight - ch.y - 1) / texHeight;
			uvs[currentCharIndex * 4 + 0] = new Vector2(ch_width, ch_height);
			uvs[currentCharIndex * 4 + 1] = new Vector2(ch_width, ch_height2);
			uvs[currentCharIndex * 4 + 2] = new Vector2(ch_width2, ch_height2);
			uvs[currentCharIndex * 4 + 3] = new Vector2(ch_width2, ch_height);
			
			top += ch.xAdvance;
			
			currentCharIndex++;
		}
		
		//Применяем настройки
		textMesh.vertices = vertices;
		textMesh.triangles = triangles;
		textMesh.uv = uvs;
		textMesh.RecalculateNormals();
		
		primitive.GetComponent<MeshFilter>().mesh = textMesh;
		primitive.GetComponent<MeshRenderer>().castShadows = false;
		primitive.GetComponent<MeshRenderer>().receiveShadows = false;
	}
	
	IEnumerator TimeCoroutine()
	{
		while(Timer > 0 && !won)
		{
			// WaitForSeconds uses scaled game time, so while Time.timeScale is 0 the countdown
			// does not advance.
			yield return new WaitForSeconds(1);
			Timer--;
			
			double minutes = Mathf.Floor(Timer/60);
			float seconds = Timer%60;
			
			text = string.Format ("{0:00}:{1:00}", minutes, seconds);
			
			CreateTextMesh();
			
		}
		
		// Timer reaching zero ends the game. Otherwise the loop stopped on a win, so game time
		// freezes and audio pauses.
		if(Timer <= 0)
			GameObject.Find("GUI").GetComponent<GameMenus>().EndOfGame();
		
		else
		{
			Time.timeScale = 0;
			// Пауза для AudioObject
			AudioListener.pause = true;
		}
		
	}
}
