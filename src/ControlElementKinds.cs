/*
 * Defines the concrete controls a Joystick holds. Two of them read Unity's input manager; two
 * combine ControlButton pairs or quartets into ramped axes; a slider and a steering wheel are
 * drawn as GUI elements and turn a touch position into an axis value. The button-based composites
 * create no game object of their own and forward each lifecycle call (Load, Save, Create, Scale,
 * Show, Reset and the rest) to their buttons. The slider calls the base method for its own element
 * before passing the call to its thumb. Axis fields are kept within -1..1 by clamping.
 */
using UnityEngine;
using System;



/// <summary>
/// A button read from the input manager by this element's name; it creates no on-screen object.
/// </summary>
[Serializable]
public class ControlStandardButton : ControlElement
{

	/// <summary>
	/// Clearing touching makes the Joystick loop drive this element through the parameterless
	/// Update (or Setup) instead of once per touch; with gameObject null, SetStateElement only sets
	/// the active flag.
	/// </summary>
	public override void Create(GUIBehaviour guiBehaviour, string joystickName)
	{
		base.Create(guiBehaviour, joystickName);

		this.gameObject = null;
		this.touching = false;
		this.Reset();
	}
	
	public override void Reset()
	{
		base.Reset();
	}

	public override void Update()
	{

		// When made inactive, a held press is cleared once through Reset; later inactive frames
		// just return.
		if (false == this.active)
		{
			if (true == this.pressed)
			{
				this.Reset();
			}
			return;
		}

		// Input.GetButton looks up a button configured in Unity's input manager under this
		// element's name, so the name must match that configuration or Unity throws an
		// ArgumentException.
		this.pressed = Input.GetButton(this.name);


	}

}


/// <summary>
/// Exposes Unity's Horizontal and Vertical input axes, each in -1..1, through the same vertical and
/// horizontal fields the touch controls use.
/// </summary>
[Serializable]
public class ControlStandardJoystick : ControlElement
{

	[HideInInspector]
	public float vertical;
	[HideInInspector]
	public float horizontal;

	public override void Create(GUIBehaviour guiBehaviour, string joystickName)
	{
		base.Create(guiBehaviour, joystickName);
		
		this.gameObject = null;
		this.touching = false;	
		this.Reset();
	}
	
	public override void Reset()
	{
		base.Reset();
		
		this.vertical = 0.0f;
		this.horizontal = 0.0f;
		
		// Input.ResetInputAxes zeroes every axis and button in Unity's input, not only these two,
		// so this Reset also clears input that other readers see for that frame.
		Input.ResetInputAxes();
	}

	public override void Update()
	{

		if(false == this.active)
		{
			// Reset runs only while a value is still nonzero, so the global input reset happens
			// once after deactivation rather than on every inactive frame.
			if(0.0f != this.vertical || 0.0f != this.horizontal)
			{
				this.Reset();
			}
			return;
		}

		this.horizontal = Input.GetAxis("Horizontal");
		this.vertical = Input.GetAxis("Vertical");
	}

}


/// <summary>
/// Four buttons that build two axes by ramping: while a direction is held, its axis moves by
/// sensitivity on each Update call and is clamped to -1..1.
/// </summary>
[Serializable]
public class ControlMovementButtons : ControlElement
{

	public ControlButton forward;
	public ControlButton backward;
	public ControlButton left;
	public ControlButton right;
	[HideInInspector]
	public float vertical;					// -1..1
	[HideInInspector]
	public float horizontal;				// -1..1
	/// <summary>
	/// Step per Update(Touch) call; with 0.1, ten calls in a row take an axis from 0 to 1.
	/// </summary>
	public float sensitivity = 0.1f;
	
	public override void Load(Config config)
	{
		this.forward.Load(config);
		this.backward.Load(config);
		this.left.Load(config);
		this.right.Load(config);
	}
	
	public override void Save(Config config)
	{
		this.forward.Save(config);
		this.backward.Save(config);
		this.left.Save(config);
		this.right.Save(config);
	}
	
	public override void Restore()
	{
		this.forward.Restore();
		this.backward.Restore();
		this.left.Restore();
		this.right.Restore();
	}
	
	public override void DestroyAll()
	{
		this.forward.DestroyAll();
		this.backward.DestroyAll();
		this.left.DestroyAll();
		this.right.DestroyAll();
	}
	
	/// <summary>
	/// The || chain stops at the first button whose Setup returns true, so later buttons are not
	/// offered the touch in that call.
	/// </summary>
	public override bool Setup(GUIBehaviour guiBehaviour, int index, Touch [] touches)
	{
		if(	this.forward.Setup(guiBehaviour, index, touches) ||
			this.backward.Setup(guiBehaviour, index, touches) ||
			this.left.Setup(guiBehaviour, index, touches) ||
			this.right.Setup(guiBehaviour, index, touches))
		{
			return true;
		}
		
		return false;
		
	}
	
	public override void Scale(GUIBehaviour guiBehaviour, float scale)
	{
		this.forward.Scale(guiBehaviour, scale);
		this.backward.Scale(guiBehaviour, scale);
		this.left.Scale(guiBehaviour, scale);
		this.right.Scale(guiBehaviour, scale);
	}
	
	public override void Translate(GUIBehaviour guiBehaviour, Vector2 position)
	{
		this.forward.Translate(guiBehaviour, position);
		this.backward.Translate(guiBehaviour, position);
		this.left.Translate(guiBehaviour, position);
		this.right.Translate(guiBehaviour, position);
	}
	
	/// <summary>
	/// Only the four buttons are created; Update(Touch) reads their gameObject, so Create must run
	/// before any Update.
	/// </summary>
	public override void Create(GUIBehaviour guiBehaviour, string joystickName)
	{		
		this.forward.Create(guiBehaviour, joystickName);
		this.backward.Create(guiBehaviour, joystickName);
		this.left.Create(guiBehaviour, joystickName);
		this.right.Create(guiBehaviour, joystickName);
	}
	
	public override void Show()
	{
		this.forward.Show();
		this.backward.Show();
		this.left.Show();
		this.right.Show();
	}
	
	public override void Hide()
	{
		this.forward.Hide();
		this.backward.Hide();
		this.left.Hide();
		this.right.Hide();
	}
	
	public override void Disable()
	{
		this.forward.Disable();
		this.backward.Disable();
		this.left.Disable();
		this.right.Disable();
	}
	
	public override void Enable()
	{
		this.forward.Enable();
		this.backward.Enable();
		this.left.Enable();
		this.right.Enable();
	}
	
	/// <summary>
	/// Both halves call base.Reset, so a full Reset calls it twice.
	/// </summary>
	public override void Reset()
	{
		this.VerticalReset();
		this.HorizontalReset();
	}
	
	/// <summary>
	/// Resets only the forward and backward buttons and vertical; horizontal keeps its value.
	/// </summary>
	private void VerticalReset()
	{
		base.Reset();
		this.forward.Reset();
		this.backward.Reset();

		this.vertical = 0.0f;
	}
	
	private void HorizontalReset()
	{
		base.Reset();
		this.left.Reset();
		this.right.Reset();

		this.horizontal = 0.0f;
	}
	
	/// <summary>
	/// Leaves the button alone unless it is shown and still pressed.
	/// </summary>
	private void ButtonReset(ControlButton button)
	{
		if(button.gameObject.active && button.pressed)
		{
			base.Reset();
			button.Reset();
		}
	}
	
	/// <summary>
	/// Adds or subtracts sensitivity, clamps, and marks the composite pressed; e.g. 0.95 plus 0.1
	/// gives 1.05, which is clamped to 1.0.
	/// </summary>
	private void IncDec(ref float value_, bool increment)
	{
		if(true == increment)
		{
			value_ += this.sensitivity;
		}
		else
		{
			value_ -= this.sensitivity;
		}
		value_ = Mathf.Clamp(value_, -1.0f, 1.0f);
		this.pressed = true;	
	}

	/// <summary>
	/// When any button is hidden or the element is inactive, only buttons that are shown and still
	/// pressed are released; vertical and horizontal keep their values.
	/// </summary>
	public override void Update(Touch touch)
	{
	
		if(	false == this.forward.gameObject.active || false == this.backward.gameObject.active ||
					false == this.left.gameObject.active  || false == this.right.gameObject.active ||
					false == this.active)
		{
			this.ButtonReset(this.forward);
			this.ButtonReset(this.backward);
			this.ButtonReset(this.left);
			this.ButtonReset(this.right);
			
			return;
		}
		
		// Each button sees the same touch before pressed is read; the Joystick calls this once per
		// touch each frame, so with two fingers down a held direction can step twice in one frame.
		this.forward.Update(touch);
		this.backward.Update(touch);
		this.left.Update(touch);
		this.right.Update(touch);
		
		// Forward wins when both are held; with neither, VerticalReset zeroes vertical and resets
		// both buttons on every call.
		if(this.forward.pressed)
		{
			this.IncDec(ref this.vertical, true);
		}
		else if(this.backward.pressed)
		{
			this.IncDec(ref this.vertical, false);
		}
		else
		{
			this.VerticalReset();
		}
		
		// Right wins over left; unlike vertical, horizontal is reset only while it is nonzero, so
		// the button resets stop once it is back at 0.
		if(this.right.pressed)
		{
			this.IncDec(ref this.horizontal, true);
		}
		else if(this.left.pressed)
		{
			this.IncDec(ref this.horizontal, false);
		}
		else if(0.0f != this.horizontal)
		{
			this.HorizontalReset();
		}
		
	}	
	
}


/// <summary>
/// Forward and backward buttons that ramp one vertical axis, like the vertical half of
/// ControlMovementButtons.
/// </summary>
[Serializable]
public class ControlPedals : ControlElement
{

	public ControlButton forward;
	public ControlButton backward;
	[HideInInspector]
	public float vertical;					// -1..1
	public float sensitivity = 0.1f;
	
	public override void Load(Config config)
	{
		this.forward.Load(config);
		this.backward.Load(config);
	}
	
	public override void Save(Config config)
	{
		this.forward.Save(config);
		this.backward.Save(config);
	}
	
	public override void Restore()
	{
		this.forward.Restore();
		this.backward.Restore();
	}	

	public override void Create(GUIBehaviour guiBehaviour, string joystickName)
	{		
		this.forward.Create(guiBehaviour, joystickName);
		this.backward.Create(guiBehaviour, joystickName);
	}

	
	public override bool Setup(GUIBehaviour guiBehaviour, int index, Touch [] touches)
	{
		if(this.forward.Setup(guiBehaviour, index, touches) ||
			this.backward.Setup(guiBehaviour, index, touches))
		{
			return true;
		}

		return false;
	}

	public override void Scale(GUIBehaviour guiBehaviour, float scale)
	{
		this.forward.Scale(guiBehaviour, scale);
		this.backward.Scale(guiBehaviour, scale);
	}
	
	public override void Translate(GUIBehaviour guiBehaviour, Vector2 position)
	{
		this.forward.Translate(guiBehaviour, position);
		this.backward.Translate(guiBehaviour, position);
	}

	public override void Show()
	{
		this.forward.Show();
		this.backward.Show();
	}

	public override void Hide()
	{
		this.forward.Hide();
		this.backward.Hide();
	}
	
	public override void DestroyAll()
	{
		this.forward.DestroyAll();
		this.backward.DestroyAll();
	}

	
	public override void Disable()
	{
		this.forward.Disable();
		this.backward.Disable();
	}
	
	public override void Enable()
	{
		this.forward.Enable();
		this.backward.Enable();
	}
		
	public override void Reset()
	{
		base.Reset();
		this.forward.Reset();
		this.backward.Reset();

		this.vertical = 0.0f;
	}

	public override void Update(Touch touch)
	{
	
		// When hidden or inactive, the backward button is reset if it is shown and pressed, and
		// the forward button if it is shown and this element's pressed flag is set; vertical is
		// left as it is.
		if(false == this.forward.gameObject.active || false == this.backward.gameObject.active || false == this.active)
		{
			if(this.forward.gameObject.active && this.pressed)
			{
				base.Reset();
				this.forward.Reset();
			}
		
			if(this.backward.gameObject.active && this.backward.pressed)
			{
				base.Reset();
				this.backward.Reset();
			}
		
			return;
		}


		this.forward.Update(touch);
		this.backward.Update(touch);

		// With sensitivity 0.1, holding backward from 0.3 gives about 0.2, 0.1 and 0, then
		// continues down to the clamp at -1.
		if(this.forward.pressed)
		{
			this.vertical += this.sensitivity;
			this.vertical = Mathf.Clamp(this.vertical, -1.0f, 1.0f);
			this.pressed = true;
		}
		else if(this.backward.pressed)
		{
			this.vertical -= this.sensitivity;
			this.vertical = Mathf.Clamp(this.vertical, -1.0f, 1.0f);
			this.pressed = true;			
		}
		else if(true == this.pressed)
		{
			// Once neither button is held, the full Reset runs only if pressed was set, so
			// vertical returns to 0 at once rather than ramping back.
			this.Reset();
		}
		
	}	
	
}


/// <summary>
/// A bar with a movable thumb; the touch position along one direction sets vertical or horizontal,
/// and the other field stays 0.
/// </summary>
[Serializable]
public class ControlSlider : ControlElement
{
		
	public enum EType
	{
		VERTICAL,
		HORIZONTAL
	}

	public EType 		type;
	public EPlace  		place;
	public Vector2		size;
	public Vector2		margin;
	public Material		material;

	public ControlButton thumb;

	[HideInInspector]
	public float vertical;					// -1..1
	[HideInInspector]
	public float horizontal;				// -1..1
		
		
	/// <summary>
	/// Places the thumb at the slider's center, shifted by the value times half the slider's scale,
	/// so -1 and 1 put it at the two ends; e.g. center y 300, scale.y 200 and vertical 0.5 give
	/// thumb y 350.
	/// </summary>
	private void ThumbPosition()
	{

		Vector3 oldPosition = this.gameObject.transform.position;
		Vector3 scale = this.gameObject.transform.localScale;


		switch (this.type)
		{

			case EType.VERTICAL:
	
				this.thumb.gameObject.transform.position = new Vector3(oldPosition.x, oldPosition.y + this.vertical * scale.y / 2.0f, 0.004f); 

				break;
	
			case EType.HORIZONTAL:

				this.thumb.gameObject.transform.position = new Vector3(oldPosition.x + this.horizontal * scale.x / 2.0f, oldPosition.y, 0.004f);

				break;

			default:

				break;
		}
		
	}

	public override void Save(Config config)
	{
		base.Save(config);
		this.thumb.Save(config);
	}	
			
	public override void Load(Config config)
	{
		base.Load(config);
		this.thumb.Load(config);
	}

	public override void Restore()
	{
		base.Restore();
		this.thumb.Restore();
	}
	
	
	public override void DestroyAll()
	{
		base.DestroyAll();
		this.thumb.DestroyAll();
	}
	
	public override void Scale(GUIBehaviour guiBehaviour, float scale)
	{
		base.Scale(guiBehaviour, scale);
		this.thumb.Scale(guiBehaviour, scale);
	}
	
	public override void Translate(GUIBehaviour guiBehaviour, Vector2 position)
	{
		base.Translate(guiBehaviour, position);
		this.thumb.Translate(guiBehaviour, position);
	}

	public override void Hide()
	{
		base.Hide();
		this.thumb.Hide();
	}
	
	public override void Show()
	{
		base.Show();
		this.thumb.Show();
	}
	
	public override void Disable()
	{
		base.Disable();
		this.thumb.Disable();
	}
	
	public override void Enable()
	{
		base.Enable();
		this.thumb.Enable();
	}

	
	/// <summary>
	/// Size and margin are screen-relative. A vertical slider scales by screen height and keeps the
	/// texture aspect when size.x equals size.y; a horizontal one scales by screen width. On
	/// 1280x720 with size (0.1, 0.5) and a 64x256 texture (aspect 0.25), a vertical slider is 18 by
	/// 360 pixels.
	/// </summary>
	public override void Create(GUIBehaviour guiBehaviour, string joystickName)
	{
		this.gameObject = guiBehaviour.CreateGUIElement(this.name, this.material, true);
		
		bool[] revers = Revers(this.place);
		
		// Needs material with a main texture; aspect is width over height.
		float aspect = (float)this.material.mainTexture.width / (float)this.material.mainTexture.height;
		
		switch (type) 
		{
			case EType.VERTICAL:
		
			guiBehaviour.SetGUIElementGeometry(this.gameObject,
				new Rect(this.margin.x * Screen.width, this.margin.y * Screen.height, 
				this.size.x * Screen.height * aspect, this.size.y * Screen.height), 
				revers[0], revers[1]);

			break;

			case EType.HORIZONTAL:
			
			guiBehaviour.SetGUIElementGeometry(this.gameObject, 
				new Rect(this.margin.x * Screen.width, this.margin.y * Screen.height, 
				this.size.x * Screen.width, this.size.y * Screen.width / aspect), 
				revers[0], revers[1]);

			break;
			
			default:
			
			break;
		}

		// Reset positions the thumb from the slider's own game object, so it comes last, after
		// both objects exist.
		base.Create(guiBehaviour, joystickName);
		this.thumb.Create(guiBehaviour, joystickName);
		
		this.thumb.touching = false;
		
		this.Reset();
	
	}

	
	public override void Reset()
	{
		base.Reset();

		this.vertical = 0.0f;
		this.horizontal = 0.0f;
		
		// Positioning and colouring are skipped while the thumb has no game object yet.
		if(null != this.thumb.gameObject)
		{
			this.ThumbPosition();
			this.thumb.gameObject.renderer.materials[0].color = this.thumb.inactiveColor;
		}

	}
	
	public override void Update(Touch touch)
	{
	
		// While hidden or inactive, a held slider returns to 0 with its thumb at the center.
		if(	false == this.gameObject.active || false == this.active)
		{
			if(true == this.pressed)
			{
				this.Reset();
			}

			return;
		}
	
		if(true == this.MyFinger(touch))
		{
			switch (this.type)
			{
	
				case EType.VERTICAL:
		
					// Touch pixel coordinates are compared directly with the transform position
					// and scale, so the element is expected to sit in screen pixels. E.g. center y
					// 200 and height 100: touch y 225 gives 2*25/100 = 0.5, and touch y 260 gives
					// 1.2, clamped to 1.
					this.vertical = Mathf.Clamp(2.0f * (touch.position.y - this.gameObject.transform.position.y) / this.gameObject.transform.localScale.y, -1.0f, 1.0f);

				break;
	
				case EType.HORIZONTAL:

					this.horizontal = Mathf.Clamp(2.0f * (touch.position.x - this.gameObject.transform.position.x) / this.gameObject.transform.localScale.x, -1.0f, 1.0f);


 				break;

				default:

				break;
			}
			
			this.pressed = true;
				
			this.ThumbPosition();
				
			this.gameObject.renderer.materials[0].color = this.activeColor;
			this.thumb.gameObject.renderer.materials[0].color = this.thumb.activeColor;
	
		}
		
	}
	
}

/// <summary>
/// A wheel image turned by touch: the horizontal offset of the touch from its center sets
/// horizontal, and the image is rotated to match.
/// </summary>
[Serializable]
public class ControlSteer : ControlElement
{

	public EPlace place;
	public Vector2 size;
	public Vector2 margin;
	public Material material;
	/// <summary>
	/// Scales horizontal into the z component of the rotation quaternion.
	/// </summary>
	public float angleRotate = 0.45f;
	[HideInInspector]
	public float horizontal;			// -1..1 	


	public override void Create(GUIBehaviour guiBehaviour, string joystickName)
	{	

		this.gameObject = guiBehaviour.CreateGUIElement(this.name, this.material, true);
	
		bool[] revers = Revers(this.place);
		
		float aspect = (float)this.material.mainTexture.width / (float)this.material.mainTexture.height;

		// Width follows screen width and height follows the texture aspect, as for a horizontal
		// slider.
		guiBehaviour.SetGUIElementGeometry(this.gameObject, 
			new Rect(this.margin.x * Screen.width, this.margin.y * Screen.height, 
			this.size.x * Screen.width, this.size.y * Screen.width / aspect), revers[0], revers[1]);
		
		base.Create(guiBehaviour, joystickName);
		
	}

	public override void Reset()
	{
		base.Reset();

		this.horizontal = 0.0f;
		
		if(null != this.gameObject)
		{
			// Identity rotation, so the wheel shows upright again.
			this.gameObject.transform.rotation = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);
		}

	}	
	
	public override void Update(Touch touch)
	{
	
		if(	false == this.gameObject.active || false == this.active)
		{
			if(true == this.pressed)
			{
				this.Reset();
			}

			return;
		}
	
		if(true == this.MyFinger(touch))
		{
			// Same mapping as the horizontal slider: 2 * offset / width, clamped to -1..1.
			this.horizontal = Mathf.Clamp(2.0f * (touch.position.x - this.gameObject.transform.position.x) / this.gameObject.transform.localScale.x, -1.0f, 1.0f);
			this.pressed = true;
			
			// With angleRotate 0.45 and horizontal 1 the quaternion is (0, 0, -0.45, 1), a turn
			// about the view axis that grows with horizontal and is opposite to it in sign.
			this.gameObject.transform.rotation = new Quaternion(0.0f, 0.0f, -this.horizontal * this.angleRotate, 1.0f);
			
			this.gameObject.renderer.materials[0].color = this.activeColor;
			
		}
		
	}	
	
}
