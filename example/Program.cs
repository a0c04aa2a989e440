/*
 * Drives the game from a console. Start sets the save folder, registers the scene builders, loads
 * GameScene and runs one frame. Main then passes each typed line to Run until Host reports a quit,
 * input ends or the line is quit. Run turns a command into simulated frames of 0.02 s, an input
 * press or a method called by reflection. Show prints the active screens' widgets, the player and
 * the camera by walking the Canvas hierarchy.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads GameScene, then runs the typed commands until quit.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Console.WriteLine("Commands: wait S, tap S, key Escape, click OBJECT METHOD [ARG], show, quit");
		// Without an argument, the save folder is a folder named save beside the executable.
		Start(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "save"));
		string line;
		while (!Host.HasQuit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Run(line, Console.Out);
		}
	}

	public static void Start(string dataFolder)
	{
		Scenes.Register();
		Application.persistentDataPath = dataFolder;
		SceneManager.LoadScene("GameScene");
		// One frame right after loading lets the new behaviours get Start before any command runs.
		Host.Frame();
	}

	public static void Frames(float seconds)
	{
		// The frame count is the time divided by 0.02 s and rounded, and it is checked again on
		// each pass. For example, wait 0.5 runs 25 frames, and a quit stops the loop early.
		for (int i = 0; i < Math.Round(seconds / 0.02f) && !Host.HasQuit; i++)
		{
			Host.Frame();
		}
	}

	public static void Run(string line, TextWriter output)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds = 0f;
		// A second word must parse as a number unless the command is click or key, so wait 1.5 is
		// accepted and wait x prints ?. A bare wait leaves seconds at 0 and runs no frames.
		if (words.Length == 0 || words.Length > 1 && words[0] != "click" && words[0] != "key" && !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			output.WriteLine("?");
		}
		else if (words[0] == "wait")
		{
			Frames(seconds);
		}
		else if (words[0] == "tap")
		{
			// The input stays held for the whole span and is released afterwards.
			Input.Hold(true);
			Frames(seconds);
			Input.Hold(false);
		}
		else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
		{
			Input.Press(key);
			Host.Frame();
		}
		else if (words[0] == "click" && words.Length >= 3)
		{
			Click(words[1], words[2], words.Length > 3 ? words[3] : null, output);
			// 0.02 s is one frame, so the effects of the clicked call are simulated once before
			// the next command.
			Frames(0.02f);
		}
		else if (words[0] == "show")
		{
			Show(output);
		}
		else
		{
			output.WriteLine("?");
		}
	}

	/// <summary>What a UI button does: calls the method on the named active object's behaviours.</summary>
	static void Click(string objectName, string method, string arg, TextWriter output)
	{
		// Only behaviours on the first active object with that name count. A method is called when
		// its public name matches and it takes no parameter, or one parameter when an argument is
		// given. That argument is passed as an int when the text parses and the parameter is int,
		// and as the text otherwise.
		GameObject go = Host.Find(objectName);
		bool called = false;
		foreach (MonoBehaviour b in go == null ? new MonoBehaviour[0] : UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			MethodInfo m = b.gameObject == go ? b.GetType().GetMethod(method) : null;
			if (m != null && m.GetParameters().Length == (arg == null ? 0 : 1))
			{
				object value = arg == null ? null : int.TryParse(arg, out int i) && m.GetParameters()[0].ParameterType == typeof(int) ? i : (object)arg;
				m.Invoke(b, value == null ? null : new[] { value });
				called = true;
			}
		}
		if (!called)
		{
			output.WriteLine("No active " + objectName + " with " + method);
		}
	}

	static void Show(TextWriter output)
	{
		IxdalioPSGameController game = IxdalioPSGameController.instance;
		output.WriteLine("Mode: " + (game == null ? "-" : game.mode) + "   Scene: " + Application.loadedLevelName);
		Transform canvas = Host.Find("Canvas").transform;
		for (int i = 0; i < canvas.childCount; i++)
		{
			GameObject screen = canvas.GetChild(i).gameObject;
			if (screen.activeSelf)
			{
				output.WriteLine("[" + screen.name + "]");
				Widgets(screen.transform, output);
			}
		}
		// Host.Find skips inactive objects, so a deactivated player is reported as hidden.
		Transform player = Host.Find("Player")?.transform;
		output.WriteLine("Player: " + (player == null ? "hidden" : player.position.ToString() + " angle " + player.GetComponent<Rigidbody2D>().rotation.ToString("0", CultureInfo.InvariantCulture)));
		output.WriteLine("Camera: " + Camera.main.transform.position);
	}

	static void Widgets(Transform t, TextWriter output)
	{
		// Inactive subtrees are skipped entirely. A node with none of the three widgets and no
		// children is still printed in parentheses, so bare buttons appear.
		if (!t.gameObject.activeSelf)
		{
			return;
		}
		Text text = t.GetComponent<Text>();
		Image image = t.GetComponent<Image>();
		Slider slider = t.GetComponent<Slider>();
		if (text != null)
		{
			output.WriteLine("  " + t.name + ": " + text.text);
		}
		if (image != null && image.enabled)
		{
			output.WriteLine("  " + t.name + ": " + (image.sprite == null ? "image" : image.sprite.name) + (image.color.a < 1f ? " alpha " + image.color.a.ToString("0.00", CultureInfo.InvariantCulture) : ""));
		}
		if (slider != null)
		{
			output.WriteLine("  " + t.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
		}
		if (text == null && image == null && slider == null && t.childCount == 0)
		{
			output.WriteLine("  (" + t.name + ")");
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Widgets(t.GetChild(i), output);
		}
	}
}
