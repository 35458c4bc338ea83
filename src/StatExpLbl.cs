/*
 * Places a bitmap-font label 20 pixels left of the horizontal centre, at nine twelfths of the
 * screen height, and loads its font on Create.
 */
using UnityEngine;

public class StatExpLbl : GuiPrimitive 
{
	public int NeedToKill =1;

	public GuiFont font;

	private Vector2 textFieldSize;
	
	private int Counter;
	
	private bool IsFirst;
	private int currentCharIndex;
	
	private int StatCount;
	private int StatExp;
	
	private void Awake()
	{

		SetPosition(new Vector2 (Screen.width/2-20, Screen.height*9/12));
	}
	
	// Use this for initialization
	private void Start () 
	{
	
	}
	
	// Update is called once per frame
	private void Update () 
	{
		if(GameMenus._ifWin)
		{
		}
	}
	
	public void ExpFromRace()
	{
	}
	
	public override void Create ()
	{
		font.LoadBMFont();

		// IsFirst sets the label name only once, while the font is reloaded on every Create call.
		if(IsFirst == false)
		{
			IsFirst = true;
			Name = string.Format("lbl_{0}", primitiveName);
		}
	}
}
