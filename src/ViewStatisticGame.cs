/*
 * Draws the HUD counters for zombies, cars, money and laps as text on four transparent textures.
 * Each texture is assigned to the _TextTex slot of a field object supplied by Radar or
 * PlayerHealth. Awake loads the bitmap font, allocates and clears the textures and finds the
 * counter labels among its children. Update keeps retrying until the zombie and car fields exist,
 * then draws the starting values once. The counter labels call the Check methods whenever their
 * counts change, and each Check method rebuilds its text from the labels' static counts.
 * MoneyCheck_ draws the end-of-round money panel on a new texture for the GameMenus win field.
 */
using UnityEngine;

public class ViewStatisticGame: MonoBehaviour {

		public TextAsset fontDescription;
		public Texture2D font;
		
		public GameObject zombieField;
		public GameObject carField;
		public GameObject moneyField;
		public GameObject lapField;
		public GameObject winMoneyField;
		public GameObject expField;
		/// <summary>
		/// There is one 175x64 ARGB texture per counter, reused for every redraw. Each is cleared
		/// to transparent black before text is drawn on it.
		/// </summary>
		private Texture2D textTextureL;
		private Texture2D textTextureM;
		private Texture2D textTextureZ;
		private Texture2D textTextureC;
		private Color colorM;
		private Color colorL;
		private Color colorZ;
		private Color colorC;
		/// <summary>
		/// This is the shared bitmap-font renderer. Awake loads it from fontDescription and font
		/// before any drawing happens.
		/// </summary>
		private GUIDrawText painter = new GUIDrawText();
		private string textZ;
		private string textC;
		private string textM;
		private string textL;
		private int StatCount;
		
		public bool flag;
		
		
		public StatZombieLbl Zstat;
		public StatCarLbl Cstat;
		public StatMoneyLbl Mstat;
		public StatLapLbl Lstat;
		public TimerLbl timer_;
		
		private PlayerHealth pHealth_;
		private Radar radar_;
		
		/// <summary>
		/// initialized is set by Update or by any Check method once it has drawn. After that,
		/// Update stops fetching the fields and drawing the starting values.
		/// </summary>
		private bool initialized = false;

		
		private void Awake()
		{
				painter.LoadBMFont(fontDescription.text, font);
				textTextureL = new Texture2D(175, 64, TextureFormat.ARGB32, false);
				colorL = new Color(0, 0, 0, 0);
				textTextureM = new Texture2D(175, 64, TextureFormat.ARGB32, false);
				colorM = new Color(0, 0, 0, 0);
				textTextureZ = new Texture2D(175, 64, TextureFormat.ARGB32, false);
				colorZ = new Color(0, 0, 0, 0);
				textTextureC = new Texture2D(175, 64, TextureFormat.ARGB32, false);
				colorC = new Color(0, 0, 0, 0);
				
				// Update and the Check methods call PlayerHealth and Radar without a null test, so
				// both must be on this object.
				pHealth_ = GetComponent<PlayerHealth>();
				radar_ = GetComponent<Radar>();
				
				// The labels are looked up among this object's children, and each label finds this
				// component again through transform.root.
				timer_ = gameObject.GetComponentInChildren<TimerLbl>();
				Zstat = gameObject.GetComponentInChildren<StatZombieLbl>();
				Cstat = gameObject.GetComponentInChildren<StatCarLbl>();
				Mstat = gameObject.GetComponentInChildren<StatMoneyLbl>();
				Lstat = gameObject.GetComponentInChildren<StatLapLbl>();
				
				// Every pixel is cleared to transparent so that DrawTextLine writes onto an empty
				// background.
				for(int y = 0; y < textTextureL.height; y++)
				{
					for(int x = 0; x < textTextureL.width; x++)
					{
						textTextureL.SetPixel(x, y, colorL);
	
					}
				}
				
				for(int y = 0; y < textTextureM.height; y++)
				{
					for(int x = 0; x < textTextureM.width; x++)
					{
						textTextureM.SetPixel(x, y, colorM);
	
					}
				}
				
				for(int y = 0; y < textTextureZ.height; y++)
				{
					for(int x = 0; x < textTextureZ.width; x++)
					{
						textTextureZ.SetPixel(x, y, colorZ);
	
					}
				}
				
				for(int y = 0; y < textTextureC.height; y++)
				{
					for(int x = 0; x < textTextureC.width; x++)
					{
						textTextureC.SetPixel(x, y, colorC);
	
					}
				}
				
				flag = false;
		}
		
		// Use this for initialization
		private void Start ()
		{
			
		}
	
		// Update is called once per frame
		private void Update ()
		{
			if(!initialized)
			{
				// Until the first draw, the field objects are fetched again every frame.
				zombieField = radar_.GetObjectForTextZ();
				carField = radar_.GetObjectForTextC();
				moneyField = pHealth_.GetObjectForTextM();
				lapField = radar_.GetObjectForTextL();
			
				// The zombieField test requires a live object, and the carField test requires a
				// non-null reference. Until both hold, this block is retried on every frame.
				if(zombieField && carField != null)
				{
					initialized = true;
					textM = "0";
					// The starting text shows zero progress, for example 0/3 when NeedToRide is 3.
					textL = "0/" + Lstat.NeedToRide.ToString();
					textZ = "0/" + Zstat.NeedToKill.ToString();
					textC = "0/" + Cstat.NeedToKill.ToString();
					
					// Each counter follows the same steps: clear its texture, draw the text at x
					// 64 and y 16, call Apply to upload the pixels, and set the texture as
					// _TextTex on the field's first material.
					for(int y = 0; y < textTextureM.height; y++)
					{
						for(int x = 0; x < textTextureM.width; x++)
						{
							textTextureM.SetPixel(x, y, colorM);
		
						}
					}

					if(textL != null)
					{
						painter.DrawTextLine(textM, textTextureM, 64, 16);
					}
					if(moneyField != null)
					{
						moneyField = pHealth_.GetObjectForTextM();
						textTextureM.Apply();
						moneyField.renderer.materials[0].SetTexture ("_TextTex", textTextureM);
					}
					
//lap
					for(int y = 0; y < textTextureL.height; y++)
					{
						for(int x = 0; x < textTextureL.width; x++)
						{
							textTextureL.SetPixel(x, y, colorL);
		
						}
					}
					
					if(textL != null)
					{
						painter.DrawTextLine(textL, textTextureL, 64, 16);
					}

					if(lapField != null)
					{
						lapField = radar_.GetObjectForTextL();
						textTextureL.Apply();
						lapField.renderer.materials[0].SetTexture ("_TextTex", textTextureL);
					}
					
//zombies
					for(int y = 0; y < textTextureZ.height; y++)
					{
						for(int x = 0; x < textTextureZ.width; x++)
						{
							textTextureZ.SetPixel(x, y, colorZ);
		
						}
					}
				
					if(textZ != null)
					{
						painter.DrawTextLine(textZ, textTextureZ, 64, 16);
					}

					if(zombieField != null)
					{
						zombieField = radar_.GetObjectForTextZ();
						textTextureZ.Apply();
						zombieField.renderer.materials[0].SetTexture ("_TextTex", textTextureZ);
					}
					
					for(int y = 0; y < textTextureC.height; y++)
					{
						for(int x = 0; x < textTextureC.width; x++)
						{
							textTextureC.SetPixel(x, y, colorC);
		
						}
					}
				
					if(textC != null)
					{
						painter.DrawTextLine(textC, textTextureC, 64, 16);
					}
					if(carField != null)
					{
						carField = radar_.GetObjectForTextC();
						textTextureC.Apply();
						carField.renderer.materials[0].SetTexture ("_TextTex", textTextureC);
					}
				}
				
			}
		}
	
	/// <summary>
	/// Redraws the zombie counter as kills over target, then refreshes the money counter from
	/// StatMoneyLbl.StatCount. For example, Counter 2 and NeedToKill 5 give 2/5. Nothing is drawn
	/// when either field is missing.
	/// </summary>
	public void ZombieCheck_()
	{
			zombieField = radar_.GetObjectForTextZ();
			moneyField = pHealth_.GetObjectForTextM();
			if(zombieField && moneyField != null)
			{
				initialized = true;
				textZ = StatZombieLbl.Counter.ToString() + "/" + Zstat.NeedToKill.ToString();
				textM = StatMoneyLbl.StatCount.ToString();
				
				for(int y = 0; y < textTextureZ.height; y++)
				{
					for(int x = 0; x < textTextureZ.width; x++)
					{
						textTextureZ.SetPixel(x, y, colorZ);
	
					}
				}
			
				if(textZ != null)
				{
					painter.DrawTextLine(textZ, textTextureZ, 64, 16);
				}

				if(zombieField != null)
				{
					zombieField = radar_.GetObjectForTextZ();
					textTextureZ.Apply();
					zombieField.renderer.materials[0].SetTexture ("_TextTex", textTextureZ);
				}
				
				for(int y = 0; y < textTextureM.height; y++)
				{
					for(int x = 0; x < textTextureM.width; x++)
					{
						textTextureM.SetPixel(x, y, colorM);
	
					}
				}
	
				if(textM != null)
				{
					painter.DrawTextLine(textM, textTextureM, 64, 16);
				}
				if(moneyField != null)
				{
					moneyField = pHealth_.GetObjectForTextM();
					textTextureM.Apply();
					moneyField.renderer.materials[0].SetTexture ("_TextTex", textTextureM);
				}
			}
	}
	
	
	/// <summary>
	/// Works like ZombieCheck_ but for cars: it draws StatCarLbl.CCount over Cstat.NeedToKill, then
	/// the money total.
	/// </summary>
	public void CarCheck_()
	{
			carField = radar_.GetObjectForTextC();
			moneyField = pHealth_.GetObjectForTextM();
			if(carField && moneyField != null)
			{
				initialized = true;
				textC = StatCarLbl.CCount.ToString() + "/" + Cstat.NeedToKill.ToString();
				textM = StatMoneyLbl.StatCount.ToString();

				for(int y = 0; y < textTextureC.height; y++)
				{
					for(int x = 0; x < textTextureC.width; x++)
					{
						textTextureC.SetPixel(x, y, colorC);
	
					}
				}
			
				if(textC != null)
				{
					painter.DrawTextLine(textC, textTextureC, 64, 16);
				}
				if(carField != null)
				{
					carField = radar_.GetObjectForTextC();
					textTextureC.Apply();
					carField.renderer.materials[0].SetTexture ("_TextTex", textTextureC);
				}
				
				for(int y = 0; y < textTextureM.height; y++)
				{
					for(int x = 0; x < textTextureM.width; x++)
					{
						textTextureM.SetPixel(x, y, colorM);
	
					}
				}
	
				if(textM != null)
				{
					painter.DrawTextLine(textM, textTextureM, 64, 16);
				}
				if(moneyField != null)
				{
					moneyField = pHealth_.GetObjectForTextM();
					textTextureM.Apply();
					moneyField.renderer.materials[0].SetTexture ("_TextTex", textTextureM);
				}
			}
	}
	
	/// <summary>
	/// Redraws only the money counter, so it needs only the money field.
	/// </summary>
	public void RacePointsCheck_()
	{
			moneyField = pHealth_.GetObjectForTextM();
			if(moneyField != null)
			{
				initialized = true;
				textM = StatMoneyLbl.StatCount.ToString();
				for(int y = 0; y < textTextureM.height; y++)
				{
					for(int x = 0; x < textTextureM.width; x++)
					{
						textTextureM.SetPixel(x, y, colorM);
	
					}
				}
	
				if(textM != null)
				{
					painter.DrawTextLine(textM, textTextureM, 64, 16);
				}
				if(moneyField != null)
				{
					moneyField = pHealth_.GetObjectForTextM();
					textTextureM.Apply();
					moneyField.renderer.materials[0].SetTexture ("_TextTex", textTextureM);
				}
			}
	}
	
	/// <summary>
	/// Redraws the lap counter from StatLapLbl.CCount over NeedToRide, for example 2/3. The money
	/// counter is left as it is.
	/// </summary>
	public void LapsCheck_()
	{
			lapField = radar_.GetObjectForTextL();
			
			if(lapField != null)
			{
				initialized = true;
				textL = StatLapLbl.CCount.ToString() + "/" + Lstat.NeedToRide.ToString();
				for(int y = 0; y < textTextureL.height; y++)
				{
					for(int x = 0; x < textTextureL.width; x++)
					{
						textTextureL.SetPixel(x, y, colorL);
	
					}
				}

				if(textL != null)
				{
					painter.DrawTextLine(textL, textTextureL, 64, 16);
				}

				if(lapField != null)
				{
					lapField = radar_.GetObjectForTextL();
					textTextureL.Apply();
					lapField.renderer.materials[0].SetTexture ("_TextTex", textTextureL);
				}
			}
	}
	
	/// <summary>
	/// Builds the win panel on a new 341x200 texture at fixed pixel positions: the money total next
	/// to a literal 0, and a Bonus label with the time bonus.
	/// </summary>
	public void MoneyCheck_(float time)
	{
			// GameMenus must sit on this same object; otherwise gameMenus is null and the call throws.
			GameMenus gameMenus = GetComponent<GameMenus>();
			gameMenus.GetObjectForTextWinMoney();
			// StatMoneyLbl calls this method before adding Timer times timeMoney. The total shown
			// here therefore excludes the bonus on the line below it.
			textM = StatMoneyLbl.StatCount.ToString();
			
			// The bonus shown is time times 10, so 42 seconds shows +420.
			float Bonus = 10;
			
			Texture2D textTextureMoney = new Texture2D(341, 200, TextureFormat.ARGB32, false);
			Color colorMoney = new Color(0, 0, 0, 0);
			
			for(int y = 0; y < textTextureMoney.height; y++)
			{
				for(int x = 0; x < textTextureMoney.width; x++)
				{
					textTextureMoney.SetPixel(x, y, colorMoney);

				}
			}

			if(textM != null)
			{
				painter.DrawTextLine(textM, textTextureMoney, 225, 100);
				painter.DrawTextLine("0", textTextureMoney, 70, 100);
				painter.DrawTextLine("+"+(time*Bonus).ToString(), textTextureMoney, 225, 135);
				painter.DrawTextLine("Bonus", textTextureMoney, 20, 135);
			}
			else
			{
				painter.DrawTextLine("0", textTextureMoney, 225, 100);
				painter.DrawTextLine("0", textTextureMoney, 70, 100);
			}

			winMoneyField = gameMenus.GetObjectForTextWinMoney();
			textTextureMoney.Apply();
			// Every call creates a new texture and sets it on the first material of the win field.
			winMoneyField.renderer.materials[0].SetTexture ("_TextTex", textTextureMoney);
			
			textTextureMoney = null;
	}
}
