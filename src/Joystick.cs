/*
 * A Joystick keeps its controls in hashElements by name, passes Save, Load, Restore, Show, Hide,
 * Enable and Disable on to each one, and drives them all from Update every frame. Elements flagged
 * touching get one Update call per active touch and a Reset when no finger is down; the others get
 * the parameterless Update. In setup mode the same loop calls Setup instead, and the first element
 * that accepts a touch is held as setupElement, receiving every touch until all fingers lift. Each
 * subclass creates its controls in Start, registers them, and maps Vertical and Horizontal to
 * their axis fields.
 */
using UnityEngine;
using System.Collections.Generic;


public class Joystick : GUIBehaviour, IControl
{

	public string nameJoystick;

	/// <summary>
	/// setupMode is set between SetupEnable and SetupDisable; setupedElement with setupElement
	/// marks the element that accepted a setup touch and keeps it until every finger lifts.
	/// </summary>
	protected bool setupMode;
	protected bool setupedElement;
	protected ControlElement setupElement;
	/// <summary>
	/// Cleared by Disable, DestroyAll, SetupEnable and by an unsupported system in Start; Update
	/// does nothing while this flag and setupMode are both false.
	/// </summary>
	protected bool enabledJoystick = true;

	/// <summary>
	/// Keyed by element name; Dictionary.Add in the subclasses' Start throws on a repeated name, so
	/// names must be unique within one joystick.
	/// </summary>
	protected Dictionary<string, ControlElement> hashElements = new Dictionary<string, ControlElement>();
	protected List<ControlElement> disabledElements = new List<ControlElement>();

	/// <summary>
	/// Base values are 0; each subclass returns the axis field of one of its controls.
	/// </summary>
	public virtual float Vertical()
	{
		return 0.0f;
	}

	public virtual float Horizontal()
	{
		return 0.0f;
	}

	public virtual bool Enabled()
	{
		return this.enabledJoystick;
	}

	public virtual bool Setuped()
	{
		return this.setupMode;
	}

	/// <summary>
	/// Normal input is turned off while setup mode is on; Update still runs because its early
	/// return needs both flags false.
	/// </summary>
	public virtual void SetupEnable()
	{
		this.enabledJoystick = false;
		this.setupMode = true;
	}

	public virtual void SetupDisable()
	{
		this.enabledJoystick = true;
		this.setupMode = false;
	}

	public virtual void DestroyAll ()
	{

	}
	
	/// <summary>
	/// An unknown name is logged and gives false; SetStateElement and GetStateElement index the
	/// dictionary directly and throw KeyNotFoundException instead.
	/// </summary>
	public bool PressedElement(string name)
	{
		if(this.hashElements.ContainsKey(name))
		{
			return this.hashElements[name].pressed;	
		}
		
		DT.Log ("Not exists: " + name);
		
		return false;
	}
	
	
	public void Save(Config config)
	{
		foreach (ControlElement element in this.hashElements.Values)
		{
			element.Save(config);
		}
	}
	
	public void Load(Config config)
	{
		foreach (ControlElement element in this.hashElements.Values)
		{
			element.Load(config);
		}
	}
	
	public void Restore()
	{
		foreach (ControlElement element in this.hashElements.Values)
		{
			element.Restore();
		}
	}
	
	public void Show()
	{
		foreach (ControlElement element in this.hashElements.Values)
		{
			element.Show();
		}
	}
	
	public void Hide()
	{
		foreach (ControlElement element in this.hashElements.Values)
		{
			element.Hide();
		}
	}

	public void Enable()
	{
		foreach (ControlElement element in this.hashElements.Values)
		{
			element.Enable();
		}
		this.enabledJoystick = true;
	}
	
	public void Disable()
	{
		this.enabledJoystick = false;
		foreach (ControlElement element in this.hashElements.Values)
		{
			element.Disable();
		}
	}
	
	public virtual bool SystemSupported()
	{
		return true;
	}
	
	/// <summary>
	/// actived sets the element's active flag, which its Update checks; enabled shows or hides its
	/// game object, and elements without one, such as the standard input controls, only get the
	/// flag.
	/// </summary>
	public void SetStateElement(string name, bool actived, bool enabled)
	{
		this.hashElements[name].active = actived;
		if(null != this.hashElements[name].gameObject)
		{
			this.hashElements[name].gameObject.active = enabled;
		}
	}
	
	/// <summary>
	/// Shorthand that always makes the game object visible.
	/// </summary>
	public void SetStateElement(string name, bool actived)
	{
		SetStateElement(name, actived, true);
	}
	
	/// <summary>
	/// enabled reports false for an element with no game object.
	/// </summary>
	public void GetStateElement(string name, out bool actived, out bool enabled)
	{
		actived = this.hashElements[name].active;
		if(null != this.hashElements[name].gameObject)
		{	
			enabled = this.hashElements[name].gameObject.active;
		}
		else
		{
			enabled = false;
		}
	}
	
	/// <summary>
	/// The order follows Dictionary enumeration, which has no documented order.
	/// </summary>
	public string[] Elements()
	{
		string [] elements = new string[this.hashElements.Count];
				
		int iElement = 0;
		foreach (ControlElement element in this.hashElements.Values)
		{
			elements[iElement++] = element.name;	
		}
		
		return elements;
	}
	
	private void Update()
	{	
		

		if (false == this.enabledJoystick && false == this.setupMode)
		{
			return;
		}
		
		// While an element holds the setup lock, every touch goes to its Setup; once no finger is
		// down, it is reset and the lock is released.
		if(this.setupMode && this.setupedElement)
		{
			for (int i = 0; i < Input.touches.Length; i++)
			{
	
				this.setupElement.Setup(this, i, Input.touches);
	
			}

			if (0 == Input.touchCount)
			{
				this.setupElement.Reset();
				this.setupedElement = false;
				
			}
			
		}
		
		foreach (ControlElement element in this.hashElements.Values)
		{

			// With no finger down, touch-driven elements are reset, so their values return to rest
			// when all fingers lift.
			if (element.touching)
			{
	
				if (0 == Input.touchCount)
				{
					element.Reset();
				}
				else
				{
					// Outside setup mode, the element sees each touch in turn within the same
					// frame.
					for (int i = 0; i < Input.touches.Length; i++)
					{
						
						// In setup mode, the first element to accept a touch takes the lock and
						// the method returns at once, so the remaining elements are not processed
						// this frame.
						if (false == this.setupMode)
						{
							element.Update(Input.touches[i]);
						}
						else if(element.Setup(this, i, Input.touches))
						{
							this.setupElement = element;
							this.setupedElement = true;
							return;
						}
	
					}
	
				}
	
			}
			else
			{

					// Elements not driven by touch, such as the standard input controls, are
					// polled once per frame.
					if (false == this.setupMode)
					{
						element.Update();
					}
					else
					{
						element.Setup(this);
					}

			}

		}

	}

}


/// <summary>
/// Movement buttons plus extra buttons; both axes come from the movement buttons.
/// </summary>
public class VirtualMovementButtons : Joystick
{

	public ControlButton[]	buttons;
	public ControlMovementButtons	movementButtons;
	
	public override float Vertical()
	{
		return this.movementButtons.vertical;
	}
	
	public override float Horizontal()
	{
		return this.movementButtons.horizontal;
	}
	
	/// <summary>
	/// Clearing enabledJoystick first makes Update skip the elements afterwards, unless setup mode
	/// is on.
	/// </summary>
	public override void DestroyAll()
	{
		this.enabledJoystick = false;
		foreach (ControlButton button in this.buttons)
		{
			button.DestroyAll();
		}
		this.movementButtons.DestroyAll();
	}
	

	/// <summary>
	/// When the system is unsupported, nothing is created and hashElements stays empty, so the
	/// methods that pass calls to each element have nothing to act on.
	/// </summary>
	private void Start()
	{

		if (false == this.SystemSupported())
		{
			this.enabledJoystick = false;
			return;
		}

		foreach (ControlButton button in this.buttons)
		{
			button.Create(this, this.nameJoystick);
			this.hashElements.Add(button.name, button);
		}
		
		this.movementButtons.Create(this, this.nameJoystick);
		this.hashElements.Add(this.movementButtons.name, this.movementButtons);
		
	}

}


/// <summary>
/// The pedals give vertical and the steering wheel gives horizontal.
/// </summary>
public class SteerPedals : Joystick
{

	public ControlButton[]	buttons;
	public ControlPedals	pedals;
	public ControlSteer		steer;

	public override float Vertical()
	{
		return this.pedals.vertical;
	}
	
	public override float Horizontal()
	{
		return this.steer.horizontal;
	}
	
	public override void DestroyAll()
	{
		this.enabledJoystick = false;
		foreach (ControlButton button in this.buttons)
		{
			button.DestroyAll();
		}
		this.pedals.DestroyAll();
		this.steer.DestroyAll();
	}

	/// <summary>
	/// Same order as the other layouts: the extra buttons first, then the axis controls, each
	/// created before it is registered.
	/// </summary>
	private void Start()
	{

		if (false == this.SystemSupported())
		{
			this.enabledJoystick = false;
			return;
		}

		foreach (ControlButton button in this.buttons)
		{
			button.Create(this, this.nameJoystick);
			this.hashElements.Add(button.name, button);
		}
	
		this.pedals.Create(this, this.nameJoystick);
		this.hashElements.Add(this.pedals.name, this.pedals);
	
		this.steer.Create(this, this.nameJoystick);
		this.hashElements.Add(this.steer.name, this.steer);
		
	}

	
}

/// <summary>
/// The pedals give vertical; horizontal comes from motion.
/// </summary>
public class MotionPedals : Joystick
{

	public ControlButton[]	buttons;
	public ControlPedals	pedals;
	public ControlMotion	motion;

	public override float Vertical()
	{
		return this.pedals.vertical;
	}
	
	public override float Horizontal()
	{
		return this.motion.horizontal;
	}
	
	public override void DestroyAll()
	{
		this.enabledJoystick = false;
		foreach (ControlButton button in this.buttons)
		{
			button.DestroyAll();
		}
		this.pedals.DestroyAll();
	}
	

	private void Start()
	{

		if (false == this.SystemSupported())
		{
			this.enabledJoystick = false;
			return;
		}

		foreach (ControlButton button in this.buttons)
		{
			button.Create(this, this.nameJoystick);
			this.hashElements.Add(button.name, button);
		}
		
		this.pedals.Create(this, this.nameJoystick);
		this.hashElements.Add(this.pedals.name, this.pedals);

		this.motion.Create(this, this.nameJoystick);
		this.hashElements.Add(this.motion.name, this.motion);
		
	}

}


/// <summary>
/// A vertical slider gives vertical and the steering wheel gives horizontal.
/// </summary>
public class SteerSlider : Joystick
{

	public ControlButton[] 	buttons;
	public ControlSlider 	verticalSlider;
	public ControlSteer 	steer;

	public override float Vertical()
	{
		return this.verticalSlider.vertical;
	}
	
	public override float Horizontal()
	{
		return this.steer.horizontal;
	}
	
	public override void DestroyAll()
	{
		this.enabledJoystick = false;
		foreach (ControlButton button in this.buttons)
		{
			button.DestroyAll();
		}
		this.verticalSlider.DestroyAll();
		this.steer.DestroyAll();
	}

	private void Start()
	{

		if (false == this.SystemSupported())
		{
			this.enabledJoystick = false;
			return;
		}

		foreach (ControlButton button in this.buttons)
		{
			button.Create(this, this.nameJoystick);
			this.hashElements.Add(button.name, button);
		}
		
		this.verticalSlider.Create(this, this.nameJoystick);
		this.hashElements.Add(this.verticalSlider.name, this.verticalSlider);
	
		this.steer.Create(this, this.nameJoystick);
		this.hashElements.Add(this.steer.name, this.steer);
		
	}
}

/// <summary>
/// A vertical slider gives vertical; horizontal comes from motion.
/// </summary>
public class MotionSlider : Joystick
{

	public ControlButton[]	buttons;
	public ControlSlider	verticalSlider;
	public ControlMotion	motion;

	public override float Vertical()
	{
		return this.verticalSlider.vertical;
	}
	
	public override float Horizontal()
	{
		return this.motion.horizontal;
	}
	
	public override void DestroyAll()
	{
		this.enabledJoystick = false;
		foreach (ControlButton button in this.buttons)
		{
			button.DestroyAll();
		}
		this.verticalSlider.DestroyAll();
	}
	

	private void Start()
	{

		if (false == this.SystemSupported())
		{
			this.enabledJoystick = false;
			return;
		}

		foreach (ControlButton button in this.buttons)
		{
			button.Create(this, this.nameJoystick);
			this.hashElements.Add(button.name, button);
		}
		
		this.verticalSlider.Create(this, this.nameJoystick);
		this.hashElements.Add(this.verticalSlider.name, this.verticalSlider);

		this.motion.Create(this, this.nameJoystick);
		this.hashElements.Add(this.motion.name, this.motion);
		
	}
}

/// <summary>
/// Each axis reads the field that only a slider of the matching type fills, so a slider set to the
/// other type leaves that axis at 0.
/// </summary>
public class Sliders : Joystick
{

	public ControlButton[]	buttons;
	public ControlSlider	verticalSlider;
	public ControlSlider	horizontalSlider;

	public override float Vertical()
	{
		return this.verticalSlider.vertical;
	}
	
	public override float Horizontal()
	{
		return this.horizontalSlider.horizontal;
	}
	
	public override void DestroyAll()
	{
		this.enabledJoystick = false;
		foreach (ControlButton button in this.buttons)
		{
			button.DestroyAll();
		}
		this.verticalSlider.DestroyAll();
		this.horizontalSlider.DestroyAll();
	}
	

	private void Start()
	{

		if (false == this.SystemSupported())
		{
			this.enabledJoystick = false;
			return;
		}

		foreach (ControlButton button in this.buttons)
		{
			button.Create(this, this.nameJoystick);
			this.hashElements.Add(button.name, button);
		}
		
		this.verticalSlider.Create(this, this.nameJoystick);
		this.hashElements.Add(this.verticalSlider.name, this.verticalSlider);
	
		this.horizontalSlider.Create(this, this.nameJoystick);
		this.hashElements.Add(this.horizontalSlider.name, this.horizontalSlider);

	}	
}

/// <summary>
/// Both axes come from joystickRegion.
/// </summary>
public class VirtualJoystick : Joystick
{

	public ControlButton[]			buttons;
	public ControlJoystickRegion	joystickRegion;

	public override float Vertical()
	{
		return this.joystickRegion.vertical;
	}
	
	public override float Horizontal()
	{
		return this.joystickRegion.horizontal;
	}
	
	public override void DestroyAll()
	{
		this.enabledJoystick = false;
		foreach (ControlButton button in this.buttons)
		{
			button.DestroyAll();
		}
		this.joystickRegion.DestroyAll();
	}
	
	private void Start()
	{

		if (false == this.SystemSupported())
		{
			this.enabledJoystick = false;
			return;
		}

		foreach (ControlButton button in this.buttons)
		{
			button.Create(this, this.nameJoystick);
			this.hashElements.Add(button.name, button);
		}
		
		this.joystickRegion.Create(this, this.nameJoystick);
		this.hashElements.Add(this.joystickRegion.name, this.joystickRegion);

	}	
}

/// <summary>
/// Reads Unity's input manager instead of touches; its controls are polled through the
/// parameterless Update.
/// </summary>
public class StandardInput : Joystick
{

	public ControlStandardButton[]	buttons;
	public ControlStandardJoystick	standardJoystick;

	public override float Vertical()
	{
		return this.standardJoystick.vertical;
	}
	
	public override float Horizontal()
	{
		return this.standardJoystick.horizontal;
	}

	/// <summary>
	/// Always true, so Start always creates the controls.
	/// </summary>
	public override bool SystemSupported()
	{
		return true;
	}

	private void Start()
	{

		if (false == this.SystemSupported())
		{
			this.enabledJoystick = false;
			return;
		}

		foreach (ControlStandardButton button in this.buttons)
		{
			button.Create(this, this.nameJoystick);
			this.hashElements.Add(button.name, button);
		}
		
		this.standardJoystick.Create(this, this.nameJoystick);
		this.hashElements.Add(this.standardJoystick.name, this.standardJoystick);

	}	
}
