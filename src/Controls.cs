/*
 * Chooses the active control scheme at start. Awake instantiates the standard prefab as
 * standardControl, then tries the saved index from Config. If that fails or is unsupported, it
 * instantiates prefabs in order until one reports SystemSupported. The chosen control loads its
 * saved layout after a fixed-update step.
 */
using System.Collections;
using UnityEngine;


public class Controls : MonoBehaviour
{
  public GameObject standardControlPrefab;

  public IControl currentControl;
  public IControl standardControl;

  private GameObject currentJoystick;
  private Config config;
  private GameObject[] controlPrefabs;

  private void Awake()
  {
    controlPrefabs = GameCache.ControlPrefabs();
    config = new Config("Control");
    SupportedJoystick(standardControlPrefab);
    standardControl = currentControl;

    if (config.Exists("CurrentJoystick"))
    {
      try
      {
        // An exception from a bad index or stored value is logged and falls through to the scan.
        if (SupportedJoystick(controlPrefabs[(int)config.Load(typeof(int), "CurrentJoystick")]))
        {
          StartCoroutine(Wait());
          return;
        }
      }
      catch (System.Exception e)
      {
        DT.LogWarning("Some joystick problem. " + e.Message);
      }     
    }
    FindSupportedJoystick();
    StartCoroutine(Wait());
  }


  private IEnumerator Wait()
  {
    yield return new WaitForFixedUpdate();
    currentControl.Load(config);
  }

  private void FindSupportedJoystick()
  {
    if (controlPrefabs == null)
      return;
    foreach (GameObject controlObject in controlPrefabs)
      if (SupportedJoystick(controlObject))
        break;
  }

  private bool SupportedJoystick(GameObject controlObject)
  {
    currentJoystick = Instantiate(controlObject) as GameObject;
    // The component is looked up by the prefab's name, so each prefab needs a component of that
    // name implementing IControl.
    IControl control = currentJoystick.GetComponent(controlObject.name) as IControl;
    if (control.SystemSupported())
    {
      currentControl = control;
      return true;
    }
    Destroy(currentJoystick);
    return false;
  }
}
