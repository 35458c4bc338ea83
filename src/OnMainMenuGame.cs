using UnityEngine;

/// <summary>
/// The MAINMENU game menu button.
/// </summary>
public class OnMainMenuGame : MonoBehaviour
{
	void OnMouseUpAsButton()
	{
		GameObject.Find("GUI").GetComponent<GameMenus>().React(GameMenus.EReaction.MAINMENU);
	}
}
