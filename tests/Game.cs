using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example does, in a fresh data folder, drives it with the
/// example's commands, and quits at the end.
/// </summary>
public abstract class Game : IDisposable
{
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "planegame-" + Guid.NewGuid());
	protected IxdalioPSGameController game;

	protected Game()
	{
		Program.Start(folder);
		game = IxdalioPSGameController.instance;
	}

	public void Dispose()
	{
		Application.Quit();
	}

	protected string Run(params string[] commands)
	{
		StringWriter output = new StringWriter();
		foreach (string command in commands)
		{
			Program.Run(command, output);
		}
		return output.ToString();
	}

	protected static GameObject Find(string name) { return Host.Find(name); }
	protected static string Text(string name) { return Find(name).GetComponent<UnityEngine.UI.Text>().text; }
}
