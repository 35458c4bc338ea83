using UnityEngine;
using CommonConstants;

/// <summary>
/// Base of the text labels: a primitive object that shows the text, placed in screen pixels.
/// </summary>
public class GuiPrimitive : MonoBehaviour
{
	public string primitiveName;

	protected GameObject primitive;
	protected Material mainMaterial;

	private string primitiveLabel;
	private Vector2 position;

	/// <summary>
	/// The primitive's name, kept until a primitive exists to carry it.
	/// </summary>
	public string Name
	{
		get { return primitiveLabel; }
		set
		{
			primitiveLabel = value;
			if (primitive != null)
				primitive.name = value;
		}
	}

	public virtual void Create()
	{
	}

	/// <summary>
	/// The position is kept, so a label may set it before its primitive exists.
	/// </summary>
	public void SetPosition(Vector2 newPosition)
	{
		position = newPosition;
		if (primitive != null)
			primitive.transform.position = new Vector3(position.x, position.y, CC.Z_DEPTH);
	}
}
