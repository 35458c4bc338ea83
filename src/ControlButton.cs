/*
 * An on-screen button sized to keep its texture's proportions. Create places it and records its
 * default layout. Update marks it pressed when its claimed finger touches it, while release and
 * layout editing come from the base class.
 */
using UnityEngine;
using System;


[Serializable]
public class ControlButton : ControlElement
{
  public Material material;
  public Vector2 size;
  public Vector2 margin;
  public EPlace place;
  public bool boundToHeight;

  public override void Create(GUIBehaviour guiBehaviour, string joystickName)
  {

    this.gameObject = guiBehaviour.CreateGUIElement(name, material, true);
    bool[] reverses = Revers(place);
    // Texture width over height, so the base box keeps the texture's proportions.
    float aspect = (float)material.mainTexture.width / (float)material.mainTexture.height;
    float width, height;

    // One side is the full screen and the other comes from the aspect. For example, height 480
    // with a 256x128 texture gives width 960, so size (0.1, 0.2) yields a 96x96 box.
    if (boundToHeight)
    {
      height = Screen.height;
      width = height * aspect;
    }
    else
    {
      width = Screen.width;
      height = width / aspect;
    }

    guiBehaviour.SetGUIElementGeometry(this.gameObject, new Rect(margin.x * width, margin.y * height, size.x * width, size.y * height), reverses[0], reverses[1]);
    base.Create(guiBehaviour, joystickName);
    this.touching = true;
  }

  public override void Update(Touch touch)
  {
    if (!this.gameObject.active || !this.active)
    {
      if (pressed)
        Reset();
      return;
    }

    // MyFinger is evaluated first on every touch, even while pressed, so an ending touch still
    // reaches Reset.
    if (MyFinger(touch) && ! pressed)
    {
      pressed = true;
      gameObject.renderer.materials[0].color = activeColor;
    }
  }

}
