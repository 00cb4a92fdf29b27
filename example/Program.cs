// The start: does the Unity player's part on the stand-in engine. It loads scene 0, runs the frames,
// passes the player's typed commands to the scripts and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// The five traffic tags Show names objects by; they match the tags Scenes gives the traffic
	/// prefabs.
	/// </summary>
	static readonly string[] trafficTags = { "ObstacleCar", "MovingCarTag", "FuelCarTag", "RoadBlockTag", "OilDumpTag" };

	public static void Main()
	{
		Start("PlayerPrefs.txt");
		Console.Write(Show());
		string line;
		// The loop ends once a script calls Application.Quit or input runs out.
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			Console.Write(Do(line));
		}
	}

	public static void Start(string prefsFile)
	{
		// Set before any scene is built, because Scenes.UI turns screen fractions into pixels with
		// these, and OnScreen tests against the width.
		Screen.width = 540;
		Screen.height = 960;
		Application.platform = RuntimePlatform.Android;
		Application.hasQuit = false;
		Input.horizontal = 0f;
		// Empties the sound, vibration and animation records so the first Show reports nothing
		// left over from before.
		ClearRecords();
		PlayerPrefs.Load(prefsFile);
		Application.levels = Scenes.levels;
		// LoadLevel only marks scene 0 as pending; the Frame after it destroys the old objects,
		// builds the scene and starts its scripts. Without that frame, Show would find no scene.
		Application.LoadLevel(0);
		Application.Frame();
	}

	public static string Do(string line)
	{
		// The appended empty word keeps words[1] in range for one-word commands, as in "show"
		// giving ["show", ""]. A blank line gives [""] and so falls to the help text.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
		switch (words[0])
		{
			case "tap":
				return Tap(words[1]);
			case "wait":
				// The frame count is seconds times 60, rounded, to match the 1/60 s frame, so
				// "wait 1.5" runs 90 frames. It stops early if the game quits.
				for (int frame = 0; frame < Math.Round(Number(words[1]) * 60) && !Application.hasQuit; frame++)
				{
					Application.Frame();
				}
				return "";
			case "axis":
				// The axis value stays in place for every later frame until the next axis command.
				Input.horizontal = Number(words[1]);
				return "";
			case "key":
				// The key is held for exactly one frame and then released, so GetKey sees it only
				// in that frame.
				Input.keys.Add(Enum.Parse<KeyCode>(words[1]));
				Application.Frame();
				Input.keys.Clear();
				return "";
			case "show":
				return Show();
			default:
				return "commands: tap NAME, wait SECONDS, axis VALUE, key Escape, show\n";
		}
	}

	/// <summary>
	/// Invariant culture, so "0.5" parses the same under any system locale.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	// As a button's click or pointer event does: calls the handler on the scene's behaviour that has it, then a frame runs.
	static string Tap(string handler)
	{
		// Scans behaviours in scene order and calls the first match, so only one handler runs even
		// if several objects declare it.
		foreach (var behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			var method = behaviour.GetType().GetMethod(handler, Type.EmptyTypes);
			// GetMethod's default lookup finds public methods only, and the DeclaringType test
			// turns away inherited ones, so "tap ToString" does not hit object's method.
			if (method != null && method.DeclaringType == behaviour.GetType())
			{
				method.Invoke(behaviour, null);
				// A frame runs after the handler, so a level load it asked for, or objects it
				// made, take effect before the next command.
				Application.Frame();
				return "";
			}
		}
		return "nothing on this screen answers " + handler + "\n";
	}

	public static string Show()
	{
		var screen = new StringBuilder($"-- scene {Application.loadedLevel}\n");
		// Only enabled, non-empty texts whose x lies on screen are listed, which leaves out
		// anything parked far to the right.
		foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(text => text.enabled && OnScreen(text) && text.text != ""))
		{
			screen.AppendLine($"{text.gameObject.name}: {text.text}");
		}
		foreach (var image in UnityEngine.Object.FindObjectsOfType<Image>().Where(image => image.enabled && OnScreen(image)))
		{
			// The fill is shown only when below 1, so a full image prints just its sprite name.
			var fill = image.fillAmount < 1f ? $", filled {image.fillAmount:0.00}" : "";
			// overrideSprite wins over sprite. An image whose object also has a Button is labelled
			// "button".
			screen.AppendLine($"{(image.GetComponent<Button>() != null ? "button" : "image")} {image.gameObject.name}: {(image.overrideSprite ?? image.sprite).name}{fill}");
		}
		// Sliders are listed with no enabled or on-screen test.
		foreach (var slider in UnityEngine.Object.FindObjectsOfType<Slider>())
		{
			screen.AppendLine($"{slider.gameObject.name}: {slider.value:0.00}");
		}
		// "Car" exists only in the race scenes, so the menu and about screens skip this block.
		var car = GameObject.Find("Car");
		if (car != null)
		{
			var place = car.transform.position;
			// Child 2 is Body, since Scenes adds CubeCollider, Shadow and Body to the car in that
			// order. Changing that order changes what this reads.
			var hidden = car.transform.GetChild(2).GetComponent<Renderer>().enabled ? "" : ", hidden";
			screen.AppendLine($"car at x {place.x:0.00}, y {place.y:0.00}, speed {car.GetComponent<Rigidbody2D>().velocity.y:0.0}{hidden}");
			var view = Camera.main;
			// Keeps transforms within the camera's half-height plus one unit of its y. For
			// example, a camera at y 10 with size 5 takes y from 4 to 16.
			foreach (var other in UnityEngine.Object.FindObjectsOfType<Transform>().Where(other => Math.Abs(other.position.y - view.transform.position.y) <= view.orthographicSize + 1f))
			{
				// A traffic tag names the object. Otherwise an object with a ParticleSystem counts
				// as an explosion, and all else is skipped.
				var what = trafficTags.Contains(other.gameObject.tag) ? other.gameObject.tag : other.GetComponent<ParticleSystem>() != null ? "explosion" : null;
				if (what != null)
				{
					// The format always prints a sign, so something 3.2 above the car shows
					// "+3.20".
					screen.AppendLine($"  {what} at x {other.position.x:0.00}, {other.position.y - place.y:+0.00;-0.00} from the car");
				}
			}
			screen.AppendLine($"background offset {GameObject.Find("Background").GetComponent<Renderer>().material.mainTextureOffset.y:0.00}");
		}
		var playing = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(source => source.isPlaying).Select(source => source.gameObject.name);
		screen.AppendLine($"sound playing: {string.Join(", ", playing)}; clips: {string.Join(", ", AudioSource.clipsPlayed)}; vibrations: {Handheld.vibrations}; animations: {string.Join(", ", Animation.played)}");
		// Records are cleared after each Show, so every report covers only what happened since the
		// last one.
		ClearRecords();
		return screen.ToString();
	}

	static void ClearRecords()
	{
		AudioSource.clipsPlayed.Clear();
		Handheld.vibrations = 0;
		Animation.played.Clear();
	}

	/// <summary>
	/// Only x is tested, from 0 to the screen width.
	/// </summary>
	static bool OnScreen(Component ui) => ui.transform.position.x >= 0f && ui.transform.position.x <= Screen.width;
}
