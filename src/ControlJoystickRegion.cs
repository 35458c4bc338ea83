/*
 * A virtual stick made of a region and a thumb button that follows the finger. Update turns the
 * claimed finger's offset from the region centre into horizontal and vertical values in -1..1 and
 * moves the thumb to match. Reset zeroes both values and recentres the thumb. Layout, visibility,
 * enable state and persistence calls are forwarded to the thumb, so both move and save together.
 */
using UnityEngine;
using System;


[Serializable]
public class ControlJoystickRegion : ControlElement
{
  public Material material;

  public ControlButton thumb;

  [HideInInspector]
  public float vertical;
  [HideInInspector]
  public float horizontal;

  public EPlace place;
  public Vector2 size;
  public Vector2 margin;


  private void ThumbPosition()
  {
    Vector3 pos = this.gameObject.transform.position;
    Vector3 scale = this.gameObject.transform.localScale;
    // The thumb sits at the centre plus each value times half the region size, at a fixed z of
    // 0.004.
    this.thumb.gameObject.transform.position = new Vector3(pos.x + horizontal * scale.x / 2, pos.y + vertical * scale.y / 2, 0.004f);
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
    // The thumb gets the same centre position, so a drag recentres it on the region.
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

  public override void Create(GUIBehaviour guiBehaviour, string joystickName)
  {
    this.gameObject = guiBehaviour.CreateGUIElement(name, material, true);
    bool[] reverses = Revers(place);
    float aspect = (float)material.mainTexture.width / (float)material.mainTexture.height;
    // Margin is a fraction of screen width and height. Size is a fraction of screen height, with
    // width scaled by the texture's aspect.
    guiBehaviour.SetGUIElementGeometry(this.gameObject, new Rect(margin.x * Screen.width, margin.y * Screen.height, size.x * Screen.height * aspect, size.y * Screen.height), reverses[0], reverses[1]);
    base.Create(guiBehaviour, joystickName);
    this.thumb.Create(guiBehaviour, joystickName);
    // The thumb is not dragged on its own during layout editing; it follows the region through
    // Translate and Scale.
    this.thumb.touching = false;
    // Reset runs after the thumb exists so the thumb starts centred.
    Reset();
  }

  public override void Reset()
  {
    base.Reset();
    this.vertical = 0;
    this.horizontal = 0;
    if (this.thumb.gameObject != null)
    {
      this.ThumbPosition();
      this.thumb.gameObject.renderer.materials[0].color = this.thumb.inactiveColor;
    }
  }

  public override void Update(Touch touch)
  {
    if (!this.gameObject.active || ! this.active)
    {
      if (pressed)
        Reset();
      return;
    }
    if (MyFinger(touch))
    {
      // For example, a region 200 wide with the finger 50 right of centre gives 2*50/200 = 0.5. A
      // finger past the edge clamps to 1.
      this.vertical = Mathf.Clamp(2 * (touch.position.y - this.gameObject.transform.position.y) / this.gameObject.transform.localScale.y, -1, 1);
      this.horizontal = Mathf.Clamp(2 * (touch.position.x - this.gameObject.transform.position.x) / this.gameObject.transform.localScale.x, -1, 1);
      pressed = true;
      this.gameObject.renderer.materials[0].color = activeColor;
      this.thumb.gameObject.renderer.materials[0].color = this.thumb.activeColor;

      this.ThumbPosition();
    }
  }
}
