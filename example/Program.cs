// Part of the example, which does the host's part of Unity: the start, which loads "Loader" and reads typed commands.
using System;
using UnityEngine;

/// <summary>
/// The start: builds the project, loads "Loader", then applies typed commands, one a line, until
/// quit, the end of input or the game's own Application.Quit.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Setup();
		Host.LoadScene("Loader");
		string scene = Host.CurrentScene;
		Console.WriteLine("Scene: " + scene);
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (!Commands.Run(line))
			{
				break;
			}
			if (Host.CurrentScene != scene)
			{
				scene = Host.CurrentScene;
				Console.WriteLine("Scene: " + scene);
			}
		}
	}
}
