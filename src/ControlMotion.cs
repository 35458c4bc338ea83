/*
 * A tilt control with no GameObject. Update reads Input.acceleration on the chosen axes into
 * horizontal and vertical values, applies the inversion flags, and zeroes the values once when the
 * control becomes inactive.
 */
using UnityEngine;
using System;

[Serializable]
public class ControlMotion : ControlElement
{
  public enum EAxis
  {
    X,
    Y,
    Z
  };

  public EAxis verticalAxis;
  public bool inverseVertical;
  [HideInInspector]
  public float vertical;
  [HideInInspector]
  public float horizontal;
  public EAxis horizontalAxis = EAxis.Y;
  public bool inverseHorizontal = true;
  public float sensitivity = 10.0f;
  public float threshold = 0.2f;

  public override void Create(GUIBehaviour guiBehaviour, string joystickName)
  {
    base.Create(guiBehaviour, joystickName);
    // The object is cleared after base.Create, so the transform-based methods do nothing and
    // Contains returns false.
    this.gameObject = null;
    this.touching = false;
    Reset();
  }

  public override void Reset()
  {
    base.Reset();
    this.vertical = 0;
    this.horizontal = 0;
  }

  private float GetValue(EAxis axis)
  {
    float value = 0;

    switch (axis)
    {
      case EAxis.X:
        value = Input.acceleration.x;
        break;
      case EAxis.Y:
        value = Input.acceleration.y;
        break;
      case EAxis.Z:
        value = Input.acceleration.z;
        break;
    }

    // Readings within the threshold count as zero. With the defaults 0.2 and 10, any reading past
    // the threshold becomes at least 2 before clamping, so the result is -1, 0 or 1.
    if (Mathf.Abs(value) > threshold)
      return Mathf.Clamp(value * sensitivity, -1.0f, 1.0f);
    return 0;
  }

  public override void Update()
  {
    if (!this.active)
    {
      if (this.vertical != 0 || this.horizontal != 0)
        Reset();
      return;
    }
    this.horizontal = GetValue(this.horizontalAxis) * (inverseHorizontal ? -1.0f : 1.0f);
    this.vertical = GetValue(this.verticalAxis) * (inverseVertical ? -1.0f : 1.0f);
  }
}
