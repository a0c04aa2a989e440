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

	/// <summary>Runs the commands and gives what they and the game printed.</summary>
	protected string Printed(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			return Run(commands) + printed;
		}
		finally
		{
			Console.SetOut(console);
		}
	}

	/// <summary>From the start screen through the menus into level 1.</summary>
	protected void PlayLevel1()
	{
		Run("click GameController Mode Main", "click GameController Mode Select", "wait 0.1", "click Level1Button Click", "wait 2");
	}

	/// <summary>The README's steady rhythm of short taps until the plane passes x.</summary>
	protected void FlyTo(float x)
	{
		for (int i = 0; i < 100 && Plane.position.x < x; i++)
		{
			Run("tap 0.1", "wait 0.2");
		}
	}

	/// <summary>Flies past the goal and waits for the complete screen.</summary>
	protected void FinishLevel()
	{
		FlyTo(61f);
		Run("wait 3.5");
	}

	protected static Transform Plane { get { return IxdalioPSPlayer.instance.transform; } }
	protected static Rigidbody2D Body { get { return IxdalioPSPlayer.instance.cacheRB; } }
	protected static GameObject Find(string name) { return Host.Find(name); }
	protected static int Particles(string effect) { return Find(effect).GetComponent<ParticleSystem>().particleCount; }
	protected static string Text(string name) { return Find(name).GetComponent<UnityEngine.UI.Text>().text; }
}
