using UnityEngine;
using CommonConstants;

/// <summary>
/// Base for scripts that draw GUI elements: flat quads in screen pixels, origin at the bottom left,
/// on the GUI layer that a pixel camera shows.
/// </summary>
public class GUIBehaviour : MonoBehaviour
{
	/// <summary>
	/// A root quad tagged "GUIElement" (GameMenus pauses every element by that tag). Its pivot is the
	/// quad's centre, or its lower left corner when centered is false.
	/// </summary>
	public GameObject CreateGUIElement(string name, Material material, bool centered = true)
	{
		GameObject element = new GameObject(name);
		element.layer = LayerMask.NameToLayer(CC.LAYER_GUI);
		element.tag = "GUIElement";

		float min = centered ? -0.5f : 0.0f;
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[] {
			new Vector3(min, min, 0), new Vector3(min, min + 1, 0),
			new Vector3(min + 1, min + 1, 0), new Vector3(min + 1, min, 0) };
		mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };
		mesh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
		mesh.RecalculateNormals();

		element.AddComponent<MeshFilter>().mesh = mesh;
		element.AddComponent<MeshRenderer>().material = material;
		return element;
	}

	/// <summary>
	/// Places the element at rect's position and gives it rect's size as localScale, which
	/// ControlElement.Contains reads as the pixel size.
	/// </summary>
	public void SetGUIElementGeometry(GameObject element, Rect rect, bool reverseX = false, bool reverseY = false, float z = CC.Z_DEPTH)
	{
		element.transform.position = new Vector3(element.transform.position.x, element.transform.position.y, z);
		SetGUIElementPosition(element, new Vector2(rect.x, rect.y), reverseX, reverseY);
		element.transform.localScale = new Vector3(rect.width, rect.height, 1);
	}

	/// <summary>
	/// Each coordinate counts from the right or top edge when its flag is set; z stays.
	/// </summary>
	public void SetGUIElementPosition(GameObject element, Vector2 position, bool reverseX, bool reverseY)
	{
		float x = reverseX ? Screen.width - position.x : position.x;
		float y = reverseY ? Screen.height - position.y : position.y;
		element.transform.position = new Vector3(x, y, element.transform.position.z);
	}

	/// <summary>
	/// A centred element that also carries the script named scriptName and a box collider, enabled
	/// when active, so that a click reaches the script.
	/// </summary>
	public GameObject CreateGUIButton(string name, string scriptName, Material material, bool startActive, bool active)
	{
		GameObject button = CreateGUIElement(name, material);
		button.AddComponent(scriptName);
		button.AddComponent<BoxCollider>().enabled = active;
		button.active = startActive;
		return button;
	}
}
