/*
 * Drives the control setup screen. Preview(index) swaps in a prefab's control, then disables it
 * and loads its saved layout after a fixed-update step. Setup shows a full-screen background and
 * enters layout editing, and Save writes the index and the layout. Preview() leaves editing and
 * disables the control. currentIndex changes only when a previewed prefab is supported.
 */
using UnityEngine;
using System.Collections;

public class ControlsSetup : GUIBehaviour
{
  public Material setupBackgroundMaterial;
	
  
  public IControl currentControl;

  private GameObject currentJoystick;
  private int currentIndex;
  private Config config;
  private GameObject[] controlPrefabs;
  private GameObject setupBackground;



  public void Awake()
  {
    config = new Config("Control");
    controlPrefabs = GameCache.ControlPrefabs();
    setupBackground = CreateGUIElement("JoystickSetupBackground", setupBackgroundMaterial, false);
    // The background covers the whole screen at depth 0.007 and stays hidden until Setup.
    SetGUIElementGeometry(setupBackground, new Rect(0, 0, Screen.width, Screen.height), false, false, 0.007f);
    setupBackground.active = false;
  }

  
  public void Preview(int index)
  {
    // Out-of-range indices are ignored, keeping the current control.
    if (index > -1 && index < controlPrefabs.Length)
    {
      DestroyControl();
      if (SupportedJoystick(controlPrefabs[index]))
      {
        StartCoroutine(Wait());
        currentIndex = index;
      }
    }
  }

  private IEnumerator Wait()
  {
    yield return new WaitForFixedUpdate();
    currentControl.Disable();
    currentControl.Load(config);
  }

  public int LoadIndex()
  {
    // -1 when no index was ever saved.
    if (!config.Exists("CurrentJoystick"))
      return -1;
    return (int)config.Load(typeof(int), "CurrentJoystick");
  }

  public void SaveIndex(int index)
  {
    config.Save(index, typeof(int), "CurrentJoystick");
  }

  public void Setup()
  {
    setupBackground.active = true;
    currentControl.SetupEnable();
  }

  public void Save()
  {
    config.Save(currentIndex, typeof(int), "CurrentJoystick");
    currentControl.Save(config);
  }

  public void Restore()
  {
    currentControl.Restore();
  }
  
  public void Preview()
  {
    setupBackground.active = false;
    currentControl.SetupDisable();
    currentControl.Disable();
  }

  public bool Setuped()
  {
    // Either being enabled or being set up counts as configured.
    if (!currentControl.Enabled() && !currentControl.Setuped())
      return false;
    return true;
  }

  public void DestroyControl()
  {
    if (currentJoystick != null)
    {
      if (currentControl != null)
        currentControl.DestroyAll();
      Destroy(currentJoystick);
      currentControl = null;
    }
  }

  private bool SupportedJoystick(GameObject controlObject)
  {
    currentJoystick = Instantiate(controlObject) as GameObject;
    IControl control = currentJoystick.GetComponent(controlObject.name) as IControl;
    if (control.SystemSupported())
    {
      currentControl = control;
      return true;
    }
    // On the Preview path currentControl was already cleared, so this removes only the new
    // instance.
    DestroyControl();
    return false;
  }
}
