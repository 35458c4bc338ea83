using UnityEngine;

/**
 * красивая абстракция, чтобы классно херачить объек при клее мышкой
 */

public abstract class OnClickElementGarage : MonoBehaviour {
	
	public abstract void OnSelect(GameObject[] gameObjects);
	public abstract void OnClick(RaycastHit hit, int index);
	public abstract bool OnEscape(int index);
	
	/// <summary>
	/// Returns the point as fractions of the mesh size, about -0.5..0.5 on each axis around the
	/// object's pivot.
	/// </summary>
	protected Vector2 Local2DPosition(Vector3 point)
	{
		Vector3 localPoint = transform.InverseTransformPoint(point);
		Vector3 size = GetComponent<MeshFilter>().sharedMesh.bounds.size;
		return new Vector2(localPoint.x/size.x, localPoint.y/size.y);
	}
	
	protected int CalculateIndex(int rows, int columns, Vector2 position)
	{
		// Row 0 is the top: with 2 rows and 3 columns, position (0.3, 0.3) gives x 2, y 0, index
		// 2.
		int x = (int)((0.5f + position.x)*columns);
		int y = (int)((1 - (0.5f + position.y))*rows);
		return x + y*columns;
	}
}
