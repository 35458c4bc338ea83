/*
 * Debug helpers: thin wrappers over Unity's log methods, a recursive text dump of values, and a
 * gizmo outline of a rectangle.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class DT
{
  public DT()
  {
  }


  public static void Log(System.Object msg)
  {
    Debug.Log(msg);
  }

  public static void LogWarning(System.Object msg)
  {
    Debug.LogWarning(msg);
  }

  public static void LogError(System.Object msg)
  {
    Debug.LogError(msg);
  }

  public static string vard(string title, System.Object obj, string preSpaces)
  {

    if (obj == null) return preSpaces + title + " (null)" + "\n";

    // Each line reads as [type] title=>value<. A GameObject whose tag is not Untagged replaces
    // that prefix, indentation included, with *tag*.
    string res = preSpaces + "[" + obj.GetType() + "] ";
    var goTmp = obj as GameObject;
    if (goTmp != null && !goTmp.CompareTag(CommonConstants.CC.TAG_NOTAG))
    {
      res = "*" + goTmp.tag + "* ";
    }
    res += title;


    string resTmp = String.Format("{0}=>{1}<", res, obj);

    // Strings are enumerable but excluded here. Other collections add Count and Length when
    // present, then dump each item on its own line, two spaces deeper per level.
    if (obj is IEnumerable && obj.GetType() != typeof(String))
    {
      resTmp += " " + GetPropertyValue(obj, "Count");
      resTmp += " " + GetPropertyValue(obj, "Length");
    
      resTmp += "\n";
      foreach (var item in (obj as IEnumerable))
        resTmp += "" + vard(String.Empty, item, preSpaces + "  ");
    }
    else
      resTmp += "\n";

    return resTmp;
  }

  public static string vard(string title, System.Object obj)
  {
    return vard(title, obj, String.Empty);
  }

  public static void msg(string title, System.Object obj)
  {
    Debug.Log(vard(title, obj));
  }

  public static void err(string title, System.Object obj)
  {
    Debug.LogError(vard(title, obj));
  }

  public static void warn(string title, System.Object obj)
  {
    Debug.LogWarning(vard(title, obj));
  }



  /// <summary>
  /// Draws the four edges at z 0 with Gizmos, so it shows only when called from a gizmo drawing
  /// callback.
  /// </summary>
  public static void ShowGizmoRect(Rect r)
  {

    Vector3 lt = new Vector3(r.x, r.y, 0);
    Vector3 lb = new Vector3(r.x, r.y + r.height, 0);
    Vector3 rt = new Vector3(r.x + r.width, r.y, 0);
    Vector3 rb = new Vector3(r.x + r.width, r.y + r.height, 0);
    Gizmos.DrawLine(lt, rt);
    Gizmos.DrawLine(rt, rb);
    Gizmos.DrawLine(rb, lb);
    Gizmos.DrawLine(lb, lt);
  }


  static private string GetPropertyValue(System.Object obj, string propName)
  {
    string propValue = string.Empty;
    // Looks up a public property by name; a missing property gives an empty string.
    PropertyInfo info = obj.GetType().GetProperty(propName);
    if (info != null)
      propValue = propName + "=" + info.GetValue(obj, null);

    return propValue;

  }


}
