using UnityEngine;

/// <summary>
/// The BREAK game menu button.
/// </summary>
public class OnBreakGame : MonoBehaviour
{
	void OnMouseUpAsButton()
	{
		GameObject.Find("GUI").GetComponent<GameMenus>().React(GameMenus.EReaction.BREAK);
	}
}
