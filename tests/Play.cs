// Runs the game as the start does, on typed commands, from a clean state for each test.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	protected readonly StringWriter Output = new StringWriter();
	readonly string _prefs = Path.GetTempFileName();

	protected Play()
	{
		foreach (FieldInfo f in typeof(Config).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), ((Array)f.GetValue(null)).Length) : f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		Host.output = Output;
		Host.errors.Clear();
		UnityEngine.Random.InitState(1);
		PlayerPrefs.path = _prefs;
		Scenes.Register();
	}

	public void Dispose()
	{
		File.Delete(_prefs);
		Assert.Empty(Host.errors);
	}

	// A new run of the program on the same saved data.
	protected void Restart() { PlayerPrefs.path = _prefs; }

	protected static string Run(params string[] commands)
	{
		string reply = "";
		foreach (string c in commands) reply = Program.Run(c) ?? reply;
		return reply;
	}

	protected static string Screen() { return Program.Screen(); }

	protected static Transform Car(int i) { return GameObject.FindWithTag("TrainRoot").transform.Find("Train" + i); }
	protected static float Front { get { return Car(1).position.x + 5.5f; } }
	protected static float Speed { get { return GameObject.FindWithTag("TrainRoot").GetComponent<TrainMain>().Speed; } }

	// Stage1 until the train may leave the start station.
	protected static void Depart(string stage = "Stage1") { Run("load Menu", "wait 0.1", "load " + stage, "wait 14"); }

	// Drives (or backs, for an x behind) at about `speed` km/h and brakes so the train's front stops near x.
	protected static void DriveTo(float x, float speed = 40f)
	{
		bool back = x < Front;
		string lever = back ? "Back" : "Accelate";
		Run("tap GameController PointerDown" + lever);
		bool held = true;
		for (int frame = 0; frame < 30000; frame++)
		{
			float v = Speed / 3.6f, stop = v * v / (2f * 20f / 3.6f) + 1f;
			if (held && Speed >= speed) { Run("tap GameController PointerUp" + lever); held = false; }
			if (back ? Front - stop <= x : Front + stop >= x) break;
			Host.Step();
		}
		if (held) Run("tap GameController PointerUp" + lever);
		Run("tap GameController PointerDownBrake");
		while (Speed > 0f) Host.Step();
		Run("tap GameController PointerUpBrake");
	}

	// What is shown at the path, or null when it isn't shown.
	protected static string Shown(string path)
	{
		foreach (string line in Screen().Split('\n'))
			if (line.StartsWith(path + ": ")) return line.Substring(path.Length + 2);
		return null;
	}

	// A number shown at the path, or -1 when it isn't shown.
	protected static int Number(string path)
	{
		string shown = Shown(path);
		return shown == null ? -1 : int.Parse(shown);
	}

	// Waits at the end station for the result; the score shown last before it.
	protected static int ScoreBeforeTheResult()
	{
		int score = -1;
		while (Number("Canvas/Result/ScorePanel/TotalScore") < 0)
		{
			int shown = Number("Canvas/Display/Score");
			if (shown >= 0) score = shown;
			Host.Step();
		}
		return score;
	}

	// Up to the point, choosing the player's route (1).
	protected static void ThroughThePoint()
	{
		DriveTo(-902f);
		Run("tap GameController ClickPointChange 1");
	}
}
