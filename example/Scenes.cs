// The game's scenes, built in code where Unity would load its scene files, by build index:
// 0 main menu, 1 about, 2 to 6 race levels 1 to 5. Art and sounds are blank placeholders with names.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Indexed by build index. Each race's argument is the index stored as the car controller's
	/// nextLevel: the race at index 2 gets 3, and the last race, at index 6, gets 0, the menu.
	/// </summary>
	public static readonly Action[] levels = { Menu, About, () => Race(3), () => Race(4), () => Race(5), () => Race(6), () => Race(0) };

	// Off screen, where the scripts park a popup: 4.5 screen widths to the right.
	const float Parked = 4.5f;

	static void Menu()
	{
		MainCamera(0f);
		// AddComponent calls Awake at once, before the fields below are set. Start runs only after
		// this builder returns, because Frame calls StartNew after building, so the fields are in
		// place by then.
		var menu = Make("Menu").AddComponent<MenuScript>();
		menu.gameObject.AddComponent<AudioSource>();
		menu.buttonTapSound = new AudioClip { name = "ButtonTap" };
		menu.Test = new Material();
		menu.onImg = Art("on");
		menu.offImg = Art("off");
		var canvas = Make("Canvas").transform;
		// Each button is named for the public handler that "tap NAME" invokes, here "tap
		// playGameBtnTapped".
		Button("playGameBtnTapped", canvas, 0.5f, 0.5f);
		Button("aboutBtnTapped", canvas, 0.5f, 0.35f);
		menu.soundBtn = Button("SoundBtnTapped", canvas, 0.5f, 0.2f);
		// The disable image and mode popup start parked off screen, so Show omits them until their
		// x is brought on screen.
		menu.disableImg = Picture("disableImg", canvas, Parked, 0.5f);
		menu.modePopupImg = Picture("modePopupImg", canvas, Parked, 0.5f);
		var popup = menu.modePopupImg.transform;
		// Positions under the popup are relative to its centre, so -0.2 is 108 pixels left of it.
		menu.BeginnerBtn = Button("beginnerBtnTapped", popup, -0.2f, 0.1f);
		menu.expertBtn = Button("expertBtnTapped", popup, 0.2f, 0.1f);
		Button("playBtnTapped", popup, 0f, -0.05f);
		Button("homeBtnTapped", popup, 0f, -0.2f);
		menu.loadingImg = Picture("loadingImg", canvas, Parked, 0.5f);
		// The loading text sits at the centre of the loading image and is parked with it.
		menu.loadingText = Label("loadingText", menu.loadingImg.transform, 0f, 0f);
	}

	static void About()
	{
		MainCamera(0f);
		var about = Make("About").AddComponent<AboutScript>();
		about.gameObject.AddComponent<AudioSource>();
		about.buttonTapSound = new AudioClip { name = "ButtonTap" };
		var canvas = Make("Canvas").transform;
		// The About screen's only text, which Show prints whenever it is on screen.
		Label("aboutText", canvas, 0.5f, 0.6f, "Car Racing: drive five levels, pass the traffic, pick up fuel.");
		Button("HomeBtnTapped", canvas, 0.5f, 0.2f);
	}

	static void Race(int nextLevel)
	{
		var camera = MainCamera(2.5f);
		// 9/16 = 0.5625, the same as the host's 540 × 960 screen.
		camera.AddComponent<AspectScript>().targetAspect = 9f / 16f;
		var distance = camera.AddComponent<DistanceCalculatorScript>();
		distance.speed = 0.5f;
		distance.totalDistance = 30f;
		var follow = camera.AddComponent<CameraFollow>();
		var path = camera.AddComponent<PathGeneratorScript>();
		path.availableTracks = new[] { Track("Track1"), Track("Track2"), Track("Track3") };
		// The three track prefabs stay outside the scene. Only this copy of the first one is
		// placed, and Instantiate calls Awake on its scripts.
		path.currentTrack = new List<GameObject> { UnityEngine.Object.Instantiate(path.availableTracks[0]) };
		// As a child of the camera, the bottom cube keeps 6 units below it as the camera moves.
		// Its trigger box is 8 by 0.5.
		var bottomCube = Make("BottomCube", camera.transform, 0f, -6f);
		bottomCube.tag = "BottomCubeTag";
		bottomCube.AddComponent<Collider2D>().size = new Vector2(8f, 0.5f);
		// Show reads this renderer's texture offset, found through the "Background" name.
		var background = Make("Background", camera.transform, 0f, 0f);
		background.AddComponent<ParallaxScroll>().background = background.AddComponent<Renderer>();

		// The car's children must stay in the order CubeCollider, Shadow, Body, because Show reads
		// child 2 as the body.
		var car = Make("Car");
		car.tag = "Player";
		var control = car.AddComponent<CarControllerScript>();
		car.AddComponent<Rigidbody2D>();
		car.AddComponent<Collider2D>().size = new Vector2(0.6f, 1.2f);
		car.AddComponent<AudioSource>();
		car.AddComponent<Animation>();
		// As a child, the CubeCollider box travels 7.5 units ahead of the car.
		control.CubeCollider = Make("CubeCollider", car.transform, 0f, 7.5f).transform;
		Make("Shadow", car.transform, 0f, 0f);
		Make("Body", car.transform, 0f, 0f).AddComponent<SpriteRenderer>().sprite = Art("car");
		follow.targetObject = car;
		control.nextLevel = nextLevel;
		control.enemyCars = new List<GameObject>();
		// The order here is obstacle, moving, fuel, road block, oil. Only the first three get a
		// Rigidbody2D, which is what the frame step moves by velocity.
		control.otherCars = new[] { Traffic<ObstacleCarScript>("ObstacleCar", true), Traffic<MovingCarScript>("MovingCarTag", true), Traffic<FuelCarScript>("FuelCarTag", true), Traffic<RoadBlockScript>("RoadBlockTag", false), Traffic<OilDumpScript>("OilDumpTag", false) };
		// One weight per otherCars entry, in the same order. prob sums to 10 and probHard to 12.
		control.prob = new[] { 4f, 3f, 1f, 1f, 1f };
		control.probHard = new[] { 3f, 4f, 1f, 2f, 2f };
		// Index 2 is the FuelCarTag prefab.
		var fuelCar = control.otherCars[2].GetComponent<FuelCarScript>();
		fuelCar.normal = Art("fuelCar");
		fuelCar.withGlow = Art("fuelCarGlow");
		// Its ParticleSystem is what makes Show list a copy near the camera as an explosion.
		control.carExplosion = GameObject.Prefab("CarExplosion");
		control.carExplosion.AddComponent<ParticleSystem>();
		control.carExplosion.AddComponent<Renderer>();
		control.carExplosion.AddComponent<ParticleSortingLayerFix>();
		control.BonusTextPrefab = GameObject.Prefab("BonusText");
		control.BonusTextPrefab.AddComponent<Text>().text = "+1000";
		control.BonusTextPrefab.AddComponent<moveScript>();
		control.buttonTapSound = new AudioClip { name = "ButtonTap" };
		control.fuelCarCollectSound = new AudioClip { name = "FuelCarCollect" };
		control.CarCrashSound = new AudioClip { name = "CarCrash" };
		control.TrackFinishSound = new AudioClip { name = "TrackFinish" };
		control.GameOverSound = new AudioClip { name = "GameOver" };
		control.pauseImg = Art("pause");
		control.playImage = Art("play");
		control.SoundOnImg = Art("soundOn");
		control.SoundOffImage = Art("soundOff");
		control.FuelBlinkOnImage = Art("fuelBlinkOn");
		control.FuelBlinkOffImage = Art("fuelBlinkOff");
		control.FuelTankOnImage = Art("fuelTankOn");
		control.FuelTankOffImage = Art("fuelTankOff");

		// The canvas sits at the origin, so its children's positions are screen pixels.
		var canvas = Make("Canvas").transform;
		control.prefabCanvas = canvas;
		control.scoreTxt = Label("scoreTxt", canvas, 0.15f, 0.95f);
		control.speedTxt = Label("speedTxt", canvas, 0.5f, 0.95f);
		control.GameHighScoreTxt = Label("GameHighScoreTxt", canvas, 0.85f, 0.95f);
		control.remainingFuelTxt = Label("remainingFuelTxt", canvas, 0.1f, 0.05f, "Fuel");
		control.countDownTextLbl = Label("countDownTextLbl", canvas, 0.5f, 0.6f);
		control.FuelImg = Picture("FuelImg", canvas, 0.3f, 0.05f);
		// The fuel tank and blink images start with their "on" sprites rather than sprites named
		// after them.
		control.fuelTankImg = Picture("fuelTankImg", canvas, 0.55f, 0.05f, control.FuelTankOnImage);
		control.fuelBlinkImg = Picture("fuelBlinkImg", canvas, 0.65f, 0.05f, control.FuelBlinkOnImage);
		control.pauseBtn = Button("pauseBtnTapped", canvas, 0.9f, 0.88f, control.pauseImg);
		control.SoundBtn = Button("SoundBtnTapped", canvas, 0.1f, 0.88f);
		// Left and right steering buttons, named for the parameterless handlers that Tap calls.
		Button("OnPointerDown", canvas, 0.15f, 0.12f);
		Button("OnPointerDownRight", canvas, 0.85f, 0.12f);
		distance.trackDistanceIndicator = UI("trackDistanceIndicator", canvas, 0.5f, 0.9f).AddComponent<Slider>();
		control.CheckPointImg = Picture("CheckPointImg", canvas, Parked, 0.5f);
		// The checkpoint image is both parked and disabled, so Show leaves it out for both reasons
		// until each is changed.
		control.CheckPointImg.enabled = false;
		control.GameOverDisableImg = Picture("GameOverDisableImg", canvas, Parked, 0.5f);
		// LevelTxt is centred on the game-over dimming image and moves with it.
		control.LevelTxt = Label("LevelTxt", control.GameOverDisableImg.transform, 0f, 0f);
		control.GameOverPopup = Picture("GameOverPopup", canvas, Parked, 0.5f);
		var popup = control.GameOverPopup.transform;
		control.CurrentScoreTxt = Label("CurrentScoreTxt", popup, 0f, 0.1f);
		control.HighScoreTxt = Label("HighScoreTxt", popup, 0f, 0.05f);
		control.RestartBtn = Button("RestartGame", popup, 0f, -0.1f);
		// The restart label is a child of its button.
		control.RestartBtnText = Label("RestartBtnText", control.RestartBtn.transform, 0f, 0f, "Restart");
		control.GamePausedPopup = Picture("GamePausedPopup", canvas, Parked, 0.5f);
		popup = control.GamePausedPopup.transform;
		control.GPCurrentScoreTxt = Label("GPCurrentScoreTxt", popup, 0f, 0.1f);
		control.GPHighScoreTxt = Label("GPHighScoreTxt", popup, 0f, 0.05f);
		Button("ResumeGame", popup, 0f, -0.05f);
		Button("BackToMenuScreen", popup, 0f, -0.15f);

		var gameControl = Make("GameControl");
		// The countdown gets the car, a maximum of 3 and its own AudioSource on the GameControl
		// object.
		var countdown = gameControl.AddComponent<CountdownScript>();
		countdown.car = car;
		countdown.countMax = 3;
		countdown.countdownSound = gameControl.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Every scene builder calls this first. The MainCamera tag is what Camera.main looks for, and
	/// each scene's camera carries the back-button script.
	/// </summary>
	static GameObject MainCamera(float y)
	{
		var camera = Make("Main Camera", null, 0f, y);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<BackButtonScript>();
		return camera;
	}

	// A track piece: its "wall" is as long as the piece, with a side wall on each edge.
	static GameObject Track(string name)
	{
		var track = GameObject.Prefab(name);
		// The wall is scaled to 4 by 10, the same 10-unit height as the side boxes.
		Make("wall", track.transform, 0f, 0f).transform.localScale = new Vector3(4f, 10f, 1f);
		// Each side object is named and tagged alike. Its inner edge is at x ±2.0, since 2.15
		// minus half its 0.3 width is 2.0.
		foreach (var (tag, x) in new[] { ("Collider", -2.15f), ("ColliderRight", 2.15f) })
		{
			var side = Make(tag, track.transform, x, 0f);
			side.tag = tag;
			side.AddComponent<Collider2D>().size = new Vector2(0.3f, 10f);
		}
		return track;
	}

	/// <summary>
	/// A prefab, kept out of the scene until instantiated. Its sprite is named after the tag, and
	/// its 0.6 by 1.2 box matches the car's.
	/// </summary>
	static GameObject Traffic<T>(string tag, bool moves) where T : MonoBehaviour, new()
	{
		var traffic = GameObject.Prefab(tag);
		traffic.tag = tag;
		traffic.AddComponent<T>();
		traffic.AddComponent<SpriteRenderer>().sprite = Art(tag);
		traffic.AddComponent<Collider2D>().size = new Vector2(0.6f, 1.2f);
		if (moves)
		{
			traffic.AddComponent<Rigidbody2D>();
		}
		return traffic;
	}

	/// <summary>
	/// x and y are relative to the parent, or world coordinates when there is none. Objects made
	/// without a parent stay scene roots.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f)
	{
		var go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent, false);
		}
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	/// <summary>
	/// Each call makes a new sprite. Only its name matters, since Show prints it.
	/// </summary>
	static Sprite Art(string name) => new Sprite { name = name };

	// UI places are given in screen widths and heights.
	static GameObject UI(string name, Transform parent, float x, float y)
	{
		return Make(name, parent, x * Screen.width, y * Screen.height);
	}

	static Text Label(string name, Transform parent, float x, float y, string text = "")
	{
		var label = UI(name, parent, x, y).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// With no sprite given, the image gets one named after the object.
	/// </summary>
	static Image Picture(string name, Transform parent, float x, float y, Sprite sprite = null)
	{
		var image = UI(name, parent, x, y).AddComponent<Image>();
		image.sprite = sprite ?? Art(name);
		return image;
	}

	// A button is named after the handler that tapping it calls.
	static Button Button(string handler, Transform parent, float x, float y, Sprite sprite = null)
	{
		return Picture(handler, parent, x, y, sprite).gameObject.AddComponent<Button>();
	}
}
