using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Всегда присутствующий объект (никогда не уничтожается)
/// Используется для лучшего взаимодействия со сценами
/// </summary>
public class GameCache : MonoBehaviour
{
	/// <summary>
	/// Сцены,  которые не нужно уничтожать
	/// </summary>
	static List<string> scenesNames = new List<string>();

	/// <summary>
	/// GameObject с именем текущей сцены
	/// </summary>
	static string currentSceneName = "scene1";

	/// <summary>
	/// Сцены с объектами контроля, которые не нужно уничтожать
	/// </summary>
	public GameObject[] controlPrefabs;
	
	static GameObject[] controlPrefabs_;

	static string currentPlayerName = "New player"; //Имя игрока

	/// <summary>
	/// -1 means no load has been set yet.
	/// </summary>
	static int currentLoadVersion = -1;             //Имя загрузки

	/// <summary>
	/// Persists across scene loads; extra copies found by the "GameCache" tag destroy themselves.
	/// </summary>
	private void Awake()
	{
		// Set before the duplicate check, so a duplicate's prefabs overwrite the static list even
		// though that copy is destroyed.
		controlPrefabs_ = 	controlPrefabs;
		DontDestroyOnLoad(transform.gameObject);
		
		// Relies on the object carrying the "GameCache" tag; untagged copies are never removed.
		if(GameObject.FindGameObjectsWithTag("GameCache").Length > 1)
			Destroy(gameObject);
	}
	
	/// <summary>
	/// Получить список префабов которые не нужно уничтожать
	/// </summary>
	/// <returns>
	/// A <see cref="GameObject[]"/>
	/// </returns>
	public static GameObject[] ControlPrefabs()
	{
		return controlPrefabs_;
	}

	/// <summary>
	/// Добавить в историю название сцены
	/// </summary>
	/// <param name="name">
	/// A <see cref="System.String"/>
	/// </param>
	public static void AddSceneName(string name)
	{
		// Duplicates are not filtered, so the same name can appear more than once.
		scenesNames.Add(name);
	}

	/// <summary>
	/// Проверка сцены 
	/// </summary>
	/// <param name="name">
	/// A <see cref="System.String"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Boolean"/>
	/// </returns>
	public static bool ExistsSceneName(string name)
	{
		return scenesNames.Contains(name);
	}

	/// <summary>
	/// Получить историю сцен
	/// </summary>
	/// <returns>
	/// A <see cref="List<System.String>"/>
	/// </returns>
	public static List<string> GetSceneNames()
	{
		// Returns the live list; callers' changes alter the shared history.
		return scenesNames;
	}

	/// <summary>
	/// Return name current scene
	/// </summary>
	public static String GetCurrentSceneName()
	{
		return currentSceneName;
	}

	/// <summary>
	/// Set name current scene
	/// </summary>
	public static void SetCurrentSceneName(String name)
	{
		currentSceneName = name;
	}

	/// <summary>
	/// Return name current player
	/// </summary>
	public static String GetCurrentPlayerName()
	{
		return currentPlayerName;
	}

	/// <summary>
	/// Set name current player
	/// </summary>
	public static void SetCurrentPlayerName(String name)
	{
		currentPlayerName = name;
	}

	/// <summary>
	/// Return version load
	/// </summary>
	public static int GetCurrentLoadVersion()
	{
		return currentLoadVersion;
	}

	/// <summary>
	/// Set version load
	/// </summary>
	public static void SetCurrentLoadVersion(int loadVersion)
	{
		currentLoadVersion = loadVersion;
	}
}
