/*
 * Base for on-screen touch controls backed by a GameObject, treating its position as the centre
 * and its localScale as width and height in touch coordinates. MyFinger claims a finger, and
 * ending or cancelling that finger calls Reset. Create records the default transform that Restore
 * returns to and Scale measures its limits against, so subclasses assign gameObject before calling
 * base.Create. During layout editing, Setup with a touch array drags the control with one finger
 * and pinch-scales it with two. Save and Load store the transform through Config.
 */
using UnityEngine;
using System;


public abstract class ControlElement
{

  public Color activeColor = Color.black;
  public Color inactiveColor = Color.grey;
  public Color disableColor = Color.grey;
  public float minScale = 0.5f;
  public float maxScale = 3.0f;
  public float sensitivityScale = 0.05f;

  public string name;
  [HideInInspector]
  public GameObject gameObject;
  public bool active = true;
  [HideInInspector]
  public bool pressed;
  [HideInInspector]
  public bool touching = true;


  /// <summary>
  /// -1 means no finger is claimed.
  /// </summary>
  private int fingerId;
  /// <summary>
  /// -1 means no pinch baseline has been recorded yet.
  /// </summary>
  private float startDistance;
  /// <summary>
  /// Offset from the control's centre to the finger when a drag began, so the control keeps its
  /// grip point while moving.
  /// </summary>
  private Vector2 offsetPosition;
  private DataElement defaultState;
  private string joystickName;

  [Serializable]
  public class DataElement
  {
    public Vector3 position;
    public Vector3 scale;
    public Quaternion rotation;

    public DataElement()
    {
    }
  }
  public enum EPlace
  {
    LEFT_TOP,
    LEFT_BOTTOM,
    RIGHT_TOP,
    RIGHT_BOTTOM
  };

  public virtual void Update(Touch touch)
  {
  }

  public virtual void Update()
  {
  }

  public virtual void Setup(GUIBehaviour guiBehaviour)
  {
  }

  public virtual void DestroyAll()
  {
    if (gameObject != null)
      UnityEngine.Object.Destroy(gameObject);
  }

  protected virtual DataElement CurrentData()
  {
    if (gameObject != null)
      return new DataElement()
      {
        scale = gameObject.transform.localScale,
        position = gameObject.transform.position,
        rotation = gameObject.transform.rotation
      };
    return null;
  }

  protected virtual void SetData(DataElement data)
  {
    if (gameObject != null && data != null)
    {
      gameObject.transform.localScale = data.scale;
      gameObject.transform.position = data.position;
      gameObject.transform.rotation = data.rotation;
    }
  }

  public virtual void Save(Config config)
  {
    if (gameObject != null)
    {
      DataElement data = CurrentData();
      // Keyed as joystickName_name inside the Config's base key. For example, Config("Control"),
      // joystick "Pad" and name "Thumb" give Control_Pad_Thumb.
      config.Save(data, typeof(DataElement), joystickName + "_" + name);
    }
  }

  public virtual void Load(Config config)
  {
    if (gameObject != null)
    {
      // A missing key yields null, which SetData ignores, so the current transform stays.
      SetData(config.Load(typeof(DataElement), joystickName + "_" + name) as DataElement);
    }
  }

  public virtual void Restore()
  {
    if (gameObject != null)
    {
      SetData(defaultState);
    }
  }

  public virtual void Reset()
  {
    pressed = false;
    fingerId = -1;
    startDistance = -1;
    if (gameObject != null)
      gameObject.renderer.materials[0].color = inactiveColor;
  }

  public virtual void Create(GUIBehaviour guiBehaviour, string joystickName)
  {
    // Captured after the subclass has placed the object, so this is the baseline for Restore and
    // for Scale's limits.
    if (gameObject != null)
      defaultState = CurrentData();
    this.joystickName = joystickName;
  }

  public virtual void Translate(GUIBehaviour guiBehaviour, Vector2 position)
  {
    if (gameObject != null)
    {
      gameObject.transform.position = new Vector3(position.x, position.y, gameObject.transform.position.z);
    }
  }

  public virtual void Scale(GUIBehaviour guiBehaviour, float scale)
  {
    if (gameObject != null)
    {
      // A step is refused when it would take either axis, relative to the default scale, to or
      // past a limit. For example, default width 100, current 290 and step 1.05 give 3.045, at or
      // above maxScale 3, so nothing changes.
      if ((scale < 1.0f && gameObject.transform.localScale.x * scale / defaultState.scale.x <= minScale) ||
          (scale > 1.0f && gameObject.transform.localScale.x * scale / defaultState.scale.x >= maxScale) ||
          (scale < 1.0f && gameObject.transform.localScale.y * scale / defaultState.scale.y <= minScale) ||
          (scale > 1.0f && gameObject.transform.localScale.y * scale / defaultState.scale.y >= maxScale))
        return;
      gameObject.transform.localScale *= scale;
    }
  }

  public virtual bool Setup(GUIBehaviour guiBehaviour, int index, Touch[] touches)
  {
    if (! touching || gameObject == null)
      return false;

    if (MyFinger(touches[index]))
    {

      // With one finger, Began records the grip offset and Moved puts the centre at the finger
      // minus that offset.
      if (touches.Length == 1)
      {
        if (touches[index].phase == TouchPhase.Moved)
          Translate(guiBehaviour, touches[index].position - offsetPosition);
        if (touches[index].phase == TouchPhase.Began)
          offsetPosition = touches[index].position - new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
      }
      // Any touch count other than two clears the pinch baseline.
      if (touches.Length == 2)
      {
        int otherIndex = (index == 0 ? 1 : 0);
        float distance = Vector2.Distance(touches[index].position, touches[otherIndex].position);
        // The baseline is taken on the first two-finger frame and kept while two fingers stay.
        // Each moving frame therefore multiplies the scale again by (distance / baseline) raised
        // to sensitivityScale. For example, 100 to 200 with 0.05 gives about 1.035 per frame.
        if (startDistance == -1)
          startDistance = distance;

        if (touches[otherIndex].phase == TouchPhase.Moved && startDistance > 0)
        {
          float scale = Mathf.Pow(distance / startDistance, sensitivityScale);
          Scale(guiBehaviour, scale);
        }
      }
      else
        startDistance = -1;

      return true;
    }

    return false;
  }

  public virtual void Hide()
  {
    active = false;
    if (gameObject != null)
      gameObject.active = false;
  }

  public virtual void Show()
  {
    active = true;
    if (gameObject != null)
      gameObject.active = true;
  }

  public virtual void Disable()
  {
    // Reset runs first so the disabled colour overrides the inactive colour that Reset applies.
    Reset();
    active = false;
    if (gameObject != null)
      gameObject.renderer.materials[0].color = disableColor;
  }

  public virtual void Enable()
  {
    Reset();
    active = true;
  }

  protected bool MyFinger(Touch touch)
  {
    // A touch beginning inside the bounds claims the control, replacing any earlier claim.
    if (touch.phase == TouchPhase.Began && Contains(touch.position))
    {
      fingerId = touch.fingerId;
      return true;
    }
    if (fingerId > -1 && fingerId == touch.fingerId)
    {
      // Releasing goes through the virtual Reset, so subclasses clear their own values too.
      if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
      {
        Reset();
        return false;
      }
      return true;
    }
    return false;
  }

  public bool Contains(Vector2 position)
  {
    if (null == gameObject)
      return false;
    // The rect's corner is the centre minus half the scale on each axis.
    float x = -gameObject.transform.localScale.x / 2f;
    float y = -gameObject.transform.localScale.y / 2f;
    Rect rect = new Rect(x + gameObject.transform.position.x, y + gameObject.transform.position.y, gameObject.transform.localScale.x, gameObject.transform.localScale.y);
    return rect.Contains(position);
  }

  protected bool[] Revers(EPlace place)
  {
    // Index 0 is true for right-side places and index 1 for top places; both are passed on to
    // SetGUIElementGeometry.
    bool[] reverses = new bool[2];

    switch (place)
    {
      case ControlElement.EPlace.LEFT_BOTTOM:
        reverses[0] = false;
        reverses[1] = false;
        break;
      case ControlElement.EPlace.LEFT_TOP:
        reverses[0] = false;
        reverses[1] = true;
        break;
      case ControlElement.EPlace.RIGHT_BOTTOM:
        reverses[0] = true;
        reverses[1] = false;
        break;
      case ControlElement.EPlace.RIGHT_TOP:
        reverses[0] = true;
        reverses[1] = true;
        break;
    }

    return reverses;
  }
}
