/*
 * Drives a garage element that picks a control scheme through the ControlsSetup on the "GUI"
 * object, tinting the chosen object white. OnSelect reloads the stored index, OnClick previews or
 * toggles setup, and OnEscape saves and leaves.
 */
using UnityEngine;

public class OnRullsGarage : OnClickElementGarage
{
	private ControlsSetup controlsSetup;
	/// <summary>
	/// Original material colors of oldObject, by material order, put back before another object is
	/// tinted.
	/// </summary>
	private Color[] oldColors;
	private GameObject oldObject;
	public int currentIndex = -1;

	private void Awake()
	{
		controlsSetup = GameObject.Find("GUI").GetComponent<ControlsSetup>();
	}

	/// <summary>
	/// Restores the previously tinted object, then records each material color of the new one
	/// before painting it lightColor.
	/// </summary>
	private void Select(GameObject gameObject, Color lightColor)
	{
		if (oldObject != null)
		{
			for (int i = 0; i < oldObject.renderer.materials.Length; i++)
			{
				oldObject.renderer.materials[i].color = oldColors[i];
			}
		}
		oldObject = gameObject;
		oldColors = new Color[oldObject.renderer.materials.Length];
		for (int j = 0; j < oldObject.renderer.materials.Length; j++)
		{
			oldColors[j] = oldObject.renderer.materials[j].color;
			oldObject.renderer.materials[j].color = lightColor;
		}
	}

	public override void OnSelect(GameObject[] gameObjects)
	{
		currentIndex = controlsSetup.LoadIndex();
		controlsSetup.Preview(currentIndex);
		// The stored index is previewed even when it is out of range; only the tint needs a valid
		// index.
		if (gameObjects != null && currentIndex > -1 && currentIndex < gameObjects.Length)
		{
			Select(gameObjects[currentIndex], Color.white);
		}
	}

	public override void OnClick(RaycastHit hit, int index)
	{
		if (index < 0)
		{
			return;
		}
		if (controlsSetup.currentControl == null)
		{
			controlsSetup.Preview(index);
			currentIndex = index;
			Select(hit.transform.gameObject, Color.white);
		}
		else if (currentIndex > -1)
		{
			// Clicking the previewed item again toggles Setup and Restore; another item is taken
			// only while not set up.
			if (index == currentIndex)
			{
				if (!controlsSetup.Setuped())
				{
					controlsSetup.Setup();
				}
				else
				{
					controlsSetup.Restore();
				}
			}
			else if (!controlsSetup.Setuped())
			{
				controlsSetup.Preview(index);
				currentIndex = index;
				Select(hit.transform.gameObject, Color.white);
			}
		}
	}

	public override bool OnEscape(int index)
	{
		if (controlsSetup.currentControl != null)
		{
			// While set up, escape saves and returns true; otherwise the index is stored, the
			// control destroyed, and false returned.
			if (controlsSetup.Setuped())
			{
				controlsSetup.Preview();
				controlsSetup.Save();
				return true;
			}
			controlsSetup.SaveIndex(currentIndex);
			controlsSetup.DestroyControl();
		}
		return false;
	}
}
