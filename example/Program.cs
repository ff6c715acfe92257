// The start: registers the scenes, opens the menu and runs the game on a person's typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		// Only the exact pair --prefs PATH as the first two arguments picks the prefs file; a lone
		// --prefs or anything else falls back to game.prefs, and further arguments are ignored.
		PlayerPrefs.path = args.Length >= 2 && args[0] == "--prefs" ? args[1] : "game.prefs";
		Scenes.Register();
		SceneManager.LoadScene("Menu");
		// As after every load and input below, one Host.Step follows the menu load, so that step
		// has run before the first command is read.
		Host.Step();
		string line;
		// ReadLine returns null at end of input, which ends the loop; a null reply prints nothing.
		while ((line = Console.ReadLine()) != null)
		{
			string reply = Run(line);
			if (reply != null) Console.WriteLine(reply);
		}
	}

	// One typed command; what it has to say, or null.
	public static string Run(string line)
	{
		// Only spaces split, and runs of them count as one, so a blank or all-space line gives no
		// words and returns null.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return null;
		switch (w[0])
		{
			case "wait":
				// Seconds parse with the invariant culture, so 0.5 means half a second whatever
				// the machine's locale.
				Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
				return null;
			case "load":
				SceneManager.LoadScene(w[1]);
				Host.Step();
				return null;
			case "tap":
				GameObject target = GameObject.Find(w[1]);
				if (!target) return "no active object " + w[1];
				int number;
				// The optional fourth word becomes the message argument: absent gives null, digits
				// such as 3 give a boxed int, and any other word is sent as that string.
				target.SendMessage(w[2], w.Length < 4 ? null : int.TryParse(w[3], out number) ? (object)number : w[3]);
				Host.Step();
				return null;
			case "scroll":
				// The scroll axis holds the amount for exactly one step and is then zeroed, so
				// scroll 1 acts once rather than as a held value.
				Input.axes["Mouse ScrollWheel"] = float.Parse(w[1], CultureInfo.InvariantCulture);
				Host.Step();
				Input.axes["Mouse ScrollWheel"] = 0f;
				return null;
			case "screen":
				return Screen();
			default:
				return "commands: wait SECONDS, load SCENE, tap OBJECT METHOD [ARG], scroll AMOUNT, screen";
		}
	}

	public static void Wait(float seconds)
	{
		// The step count is seconds over Host.frameTime, rounded to the nearest whole number: with
		// a frame time of 0.02, wait 1 runs 50 steps, and a time under half a frame runs none.
		for (int i = 0; i < Math.Round(seconds / Host.frameTime); i++) Host.Step();
	}

	// What a person sees: each active image, number, text and camera, by path.
	public static string Screen()
	{
		StringWriter s = new StringWriter();
		s.WriteLine("scene " + SceneManager.GetActiveScene().name);
		// ToList iterates a snapshot list of Host.objects.
		foreach (GameObject go in Host.objects.ToList())
		{
			// Inactive objects are skipped, as are direct children of number and time displays,
			// whose digits already appear on their parent's line.
			if (!go.activeInHierarchy || (go.transform.parent && (go.transform.parent.GetComponent<SujiApp>() || go.transform.parent.GetComponent<TimeApp>()))) continue;
			// A time display joins the textures of digits 6 down to 1; of number, time or plain
			// image, only the first that matches is printed for an object.
			if (go.GetComponent<SujiApp>() is SujiApp suji) s.WriteLine(Path(go) + ": " + Number(suji));
			else if (go.GetComponent<TimeApp>() is TimeApp time) s.WriteLine(Path(go) + ": " + string.Concat(Enumerable.Range(1, 6).Reverse().Select(i => time.TimeArr[i].GetComponent<RawImage>().texture.name)));
			else if (go.GetComponent<RawImage>() is RawImage image) s.WriteLine(Path(go) + ": " + (image.texture ? image.texture.name : "-"));
			if (go.GetComponent<TextMesh>() is TextMesh text) s.WriteLine(Path(go) + ": " + text.text);
			if (go.GetComponent<TrainMain>() && go.transform.Find("Train1") is Transform car && car) s.WriteLine(Path(go) + ": train at " + car.position);
			if (go.GetComponent<Camera>()) s.WriteLine(Path(go) + ": camera at " + go.transform.position);
			// A signal prints its three lamp materials on one line; the else branch then skips
			// those lamps, since their parent holds the SignalStatus.
			if (go.GetComponent<SignalStatus>()) s.WriteLine(Path(go) + ": " + string.Join(" ", Enumerable.Range(1, 3).Select(i => go.transform.Find("SIGNAL" + i).GetComponent<Renderer>().material.name)));
			else if (go.GetComponent<Renderer>() is Renderer shape && !go.transform.parent.GetComponent<SignalStatus>()) s.WriteLine(Path(go) + ": " + shape.material.name);
		}
		return s.ToString().TrimEnd();
	}

	static string Number(SujiApp suji)
	{
		string digits = "";
		// The highest index is the leading digit and inactive digits are left out: with Counts 3,
		// digit 3 hidden and digits 2 and 1 showing 4 and 2, the result is 42.
		for (int i = suji.Counts; i >= 1; i--)
			if (suji.SUJI[i].activeSelf) digits += suji.SUJI[i].GetComponent<RawImage>().texture.name;
		return digits;
	}

	static string Path(GameObject go)
	{
		// Recurses up the parents, so Score under Display under Canvas prints as
		// Canvas/Display/Score.
		return go.transform.parent ? Path(go.transform.parent.gameObject) + "/" + go.name : go.name;
	}
}
