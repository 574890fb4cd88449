// The start: plays the host's part of the Unity engine. Unity loads the game from its scenes; they are not
// written here, so Host builds the objects each scene holds (the intro with PreGame, then "MainGame" with
// GameManager), steps frames through the engine stand-in and plays an input script, one command a line.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Crossfire;

/// <summary>The host: the scenes, the frame loop and the script player. The tests drive the game through it too.</summary>
public class Host
{
	static readonly FieldInfo game_field = typeof(GameManager).GetField("game", BindingFlags.NonPublic | BindingFlags.Instance);

	readonly TextWriter output;
	public bool quit;

	public Host(string save_folder, TextWriter output = null)
	{
		this.output = output ?? Console.Out;
		FrameDriver.Reset();
		Application.persistentDataPath = save_folder;
		PreviewLabs.PlayerPrefs.Reset();
		FrameDriver.level_builder = BuildLevel;
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("PreGame").AddComponent<PreGame>().current_texture = new Texture2D(1024, 768);
	}

	public GameManager manager { get { return GameObject.Find("GameManager")?.GetComponent<GameManager>(); } }
	public CrossfireGame game { get { return manager == null ? null : (CrossfireGame)game_field.GetValue(manager); } }

	/// <summary>The main scene as GameManager finds it.</summary>
	static void BuildLevel(string level)
	{
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("Overlay Camera").AddComponent<Camera>();
		new GameObject("AudioLayer").AddComponent<AudioLayer>();
		new GameObject("RenderLayerBase").AddComponent<RenderLayer>();
		new GameObject("RenderLayerUI").AddComponent<RenderLayer>();
		GameObject go = new GameObject("GameManager");
		go.AddComponent<BoxCollider>();
		go.AddComponent<MouseTabController>();
		go.AddComponent<GameManager>().tiltTutMat = new Material();
	}

	public void Step(int frames = 1)
	{
		for (int i = 0; i < frames; i++)
			FrameDriver.Step();
	}

	/// <summary>A finger (and the mouse that Unity simulates from it) at a screen point for one frame.</summary>
	void Finger(float x, float y, TouchPhase phase)
	{
		Input.AddTouch(new Touch { position = new Vector2(x, y), phase = phase, tapCount = 1 });
		Input.mousePosition = new Vector3(x, y, 0f);
		Input.SetMouseButton(0, phase != TouchPhase.Ended);
		Step();
		Input.SetMouseButton(0, false);
	}

	void Press(string name, int frames)
	{
		KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		Input.SetKey(key, true);
		Step(frames);
		Input.SetKey(key, false);
		Step();
	}

	/// <summary>Plays one command of a script; coordinates are screen pixels from the bottom left.</summary>
	public void Play(string line)
	{
		string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#"))
			return;
		output.WriteLine("> " + line.Trim());
		Func<int, float> f = i => float.Parse(a[i], System.Globalization.CultureInfo.InvariantCulture);
		switch (a[0])
		{
			case "wait": Step((int)f(1)); break;
			case "tap": Finger(f(1), f(2), TouchPhase.Began); Finger(f(1), f(2), TouchPhase.Ended); break;
			case "touch":
				Finger(f(1), f(2), TouchPhase.Began);
				for (int i = 1; i < f(3); i++)
					Finger(f(1), f(2), TouchPhase.Stationary);
				Finger(f(1), f(2), TouchPhase.Ended);
				break;
			case "drag":
				int n = Math.Max(1, (int)f(5));
				Finger(f(1), f(2), TouchPhase.Began);
				for (int i = 1; i <= n; i++)
					Finger(f(1) + (f(3) - f(1)) * i / n, f(2) + (f(4) - f(2)) * i / n, TouchPhase.Moved);
				Finger(f(3), f(4), TouchPhase.Ended);
				break;
			case "key": Press(a[1], 1); break;
			case "hold": Press(a[1], (int)f(2)); break;
			case "alert":
				if (a[1] == "cancel")
					EtceteraAndroid.CancelAlert();
				else
					EtceteraAndroid.AnswerAlert(line.Trim().Substring(6));
				Step();
				break;
			case "tilt": Input.acceleration = new Vector3(f(1), f(2), f(3)); Step(); break;
			case "pause": FrameDriver.SendToAll("OnApplicationPause", true); Step(); break;
			case "resume": FrameDriver.SendToAll("OnApplicationPause", false); Step(); break;
			case "focus": FrameDriver.SendToAll("OnApplicationFocus", bool.Parse(a[1])); Step(); break;
			case "quit": Quit(); break;
			default: throw new ArgumentException("unknown command: " + line);
		}
		if (game != null)
			output.WriteLine("  frame " + Time.frameCount + ": " + game.game_state);
	}

	public void Quit()
	{
		if (!quit)
			FrameDriver.SendToAll("OnApplicationQuit");
		quit = true;
	}

	public void PlayScript(TextReader script)
	{
		string line;
		while (!quit && !Application.quit_requested && (line = script.ReadLine()) != null)
			Play(line);
		Quit();
	}
}

public static class Program
{
	/// <summary>dotnet run --project example -- [SCRIPT] [SAVE_FOLDER]: the script from a file, else standard input.</summary>
	public static int Main(string[] args)
	{
		Host host = new Host(args.Length > 1 ? args[1] : "save");
		using (TextReader script = args.Length > 0 ? new StreamReader(args[0]) : Console.In)
			host.PlayScript(script);
		return 0;
	}
}
