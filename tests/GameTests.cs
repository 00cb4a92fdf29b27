// Plays the game through the scenes that the example builds, as a player does.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine classes keep their state in statics, such as the scene, time, prefs, input and
/// recorded sounds, so every test shares it. The assembly attribute above turns off parallel runs
/// so that one test's frames cannot interleave with another's.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own new temp file for the
	/// saved settings, and that file starts empty.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();

	/// <summary>
	/// Each test begins from Game.Start on that file. A test that writes settings into the file
	/// first calls Game.Start again so that they are read back.
	/// </summary>
	public GameTests() => Game.Start(prefs);

	/// <summary>
	/// Runs the commands in order and joins the text each one returns, so the caller can search the
	/// screen printed by any show among them.
	/// </summary>
	static string Do(params string[] commands) => string.Concat(commands.Select(Game.Do));

	/// <summary>
	/// The car is looked up on each use rather than kept, because a level load destroys every root
	/// object and an earlier reference would point at a destroyed car.
	/// </summary>
	static CarControllerScript Car => GameObject.Find("Car").GetComponent<CarControllerScript>();

	static DistanceCalculatorScript Distance => Camera.main.GetComponent<DistanceCalculatorScript>();

	static Vector3 At(string name) => GameObject.Find(name).transform.position;

	// From the menu into level 1, past the countdown; without traffic, a test places what it needs.
	static CarControllerScript Race(bool traffic = false)
	{
		// The loading test shows the level arriving 0.2 s after the tap, so 0.3 s lands in level 1
		// before the countdown has run.
		Do("tap playBtnTapped", "wait 0.3");
		if (!traffic)
		{
			// A 1000 s spawn delay keeps random traffic away for the whole test.
			Car.objectSpawnDelay = 1000f;
		}
		// The countdown test finds the car enabled 5.1 s after its own 0.3 s wait, so 5.2 s leaves
		// a little to spare.
		Do("wait 5.2");
		return Car;
	}

	static GameObject Place(string tag, float x, float ahead)
	{
		// Copies the prototype with that tag from the car's otherCars and puts it ahead units
		// above the car. It is also added to enemyCars so the car counts it like spawned traffic.
		// First throws if no prototype has the tag.
		var placed = UnityEngine.Object.Instantiate(Car.otherCars.First(other => other.CompareTag(tag)));
		placed.transform.position = new Vector3(x, Car.transform.position.y + ahead, 0f);
		Car.enemyCars.Add(placed);
		return placed;
	}

	static void Until(Func<bool> condition, float seconds = 10f)
	{
		// Steps 0.01 s at a time for at most seconds * 60 steps, which is 600 for the default of
		// 10, and stops early once the condition holds. The final assert fails the test if the
		// condition never held.
		for (int frame = 0; frame < seconds * 60f && !condition(); frame++)
		{
			Do("wait 0.01");
		}
		Assert.True(condition());
	}

	/// <summary>
	/// The saved file sets difficulty 2 and a score of 700. After a restart, the menu shows expert
	/// selected, plays its music and zeroes the score carried between levels. Next, isSoundOn=2
	/// means sound is off, and with no difficulty key GetInt returns 0, which the menu shows as
	/// beginner.
	/// </summary>
	[Fact]
	public void MenuPlaysMusicShowsSavedDifficultyAndResetsTheCarriedScore()
	{
		File.WriteAllText(prefs, "difficultyLevel=2\nGameScore=700\n");
		Game.Start(prefs);
		var screen = Do("tap playGameBtnTapped", "show");
		Assert.Contains("button beginnerBtnTapped: off", screen);
		Assert.Contains("button expertBtnTapped: on", screen);
		Assert.Contains("sound playing: Menu;", screen);
		Assert.Equal(0, PlayerPrefs.GetInt("GameScore"));

		File.WriteAllText(prefs, "isSoundOn=2\n");
		Game.Start(prefs);
		screen = Do("tap playGameBtnTapped", "show");
		Assert.Contains("button beginnerBtnTapped: on", screen);
		Assert.Contains("sound playing: ;", screen);
	}

	/// <summary>
	/// Each difficulty tap is written to the file at once. In the expert race the spawn delay is 1
	/// s, against 2 s for beginner further down. The two weight tables favour different entries, so
	/// a fuel car appearing shows which table was used. Top speed reaches 400 km/h, against 350 for
	/// beginner.
	/// </summary>
	[Fact]
	public void DifficultyIsSavedAndGivesExpertRacesTopSpeedSpawnDelayAndWeights()
	{
		var screen = Do("tap playGameBtnTapped", "tap expertBtnTapped", "show");
		Assert.Contains("button beginnerBtnTapped: off", screen);
		Assert.Contains("button expertBtnTapped: on", screen);
		Assert.Contains("difficultyLevel=2", File.ReadAllText(prefs));
		Assert.Contains("button beginnerBtnTapped: on", Do("tap beginnerBtnTapped", "show"));
		Assert.Contains("difficultyLevel=1", File.ReadAllText(prefs));

		Do("tap expertBtnTapped");
		var car = Race(traffic: true);
		Assert.Equal(1f, car.objectSpawnDelay);
		car.prob = new[] { 1f, 0f, 0f, 0f, 0f };
		car.probHard = new[] { 0f, 0f, 1f, 0f, 0f };
		Until(() => car.enemyCars.Count > 0);
		Assert.True(car.enemyCars[0].CompareTag("FuelCarTag"));
		Assert.Contains("speedTxt: 400 km/h", Do("wait 3", "show"));
	}

	/// <summary>
	/// With sound off, a crash still vibrates the phone but plays no clip and no music. Switching
	/// sound back on stores 1, shows the soundOn sprite and restarts the race music.
	/// </summary>
	[Fact]
	public void SoundSwitchStopsTheMusicAndEverySound()
	{
		Assert.Contains("sound playing: ;", Do("tap SoundBtnTapped", "show"));
		Assert.Equal(2, PlayerPrefs.GetInt("isSoundOn"));
		var car = Race();
		Do("wait 2.5");
		Place("ObstacleCar", 0f, 2f);
		Assert.Contains("sound playing: ; clips: ; vibrations: 1", Do("wait 1", "show"));

		var screen = Do("tap SoundBtnTapped", "show");
		Assert.Contains("button SoundBtnTapped: soundOn", screen);
		Assert.Contains("sound playing: Car;", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("isSoundOn"));
	}

	/// <summary>
	/// 270 and 2430 are the x positions expected for the shown popup and the parked one, and the
	/// dimming image moves with the popup.
	/// </summary>
	[Fact]
	public void ModePopupComesToTheCentreAndIsParkedAgain()
	{
		Do("tap playGameBtnTapped");
		Assert.Equal(270f, At("modePopupImg").x);
		Assert.Equal(270f, At("disableImg").x);
		Do("tap homeBtnTapped");
		Assert.Equal(2430f, At("modePopupImg").x);
		Assert.Equal(2430f, At("disableImg").x);
	}

	/// <summary>
	/// The level arrives between 0.15 s and 0.2 s after the tap, and the loading text and image
	/// show in the meantime. Build index 2 is level 1.
	/// </summary>
	[Fact]
	public void PlayShowsLoadingAndLoadsLevelOneAfterAFifthOfASecond()
	{
		var screen = Do("tap playBtnTapped", "show");
		Assert.Contains("loadingText: Loading...", screen);
		Assert.Contains("image loadingImg", screen);
		Assert.Contains("-- scene 0", Do("wait 0.15", "show"));
		Assert.Contains("-- scene 2", Do("wait 0.05", "show"));
	}

	/// <summary>
	/// The About scene is build index 1. Its music is skipped once sound has been switched off.
	/// </summary>
	[Fact]
	public void AboutPlaysItsMusicUnlessSoundIsOffAndGoesHome()
	{
		var screen = Do("tap aboutBtnTapped", "wait 0.3", "show");
		Assert.Contains("-- scene 1", screen);
		Assert.Contains("sound playing: About;", screen);
		Assert.Contains("-- scene 0", Do("tap HomeBtnTapped", "wait 0.3", "show"));
		Assert.Contains("sound playing: ;", Do("tap SoundBtnTapped", "tap aboutBtnTapped", "wait 0.3", "show"));
	}

	/// <summary>
	/// Level 1 is build index 2, and the screen lists a hidden object while the car stays disabled.
	/// The countdown shows 3 at 2 s, then a new figure every 0.7 s, and GO at 4.1 s, with both
	/// scripts enabled 1 s later. Loading index 6 shows Level 5, so the level number is the build
	/// index minus one.
	/// </summary>
	[Fact]
	public void CountdownShowsTheLevelCountsToGoThenStartsTheCar()
	{
		var screen = Do("tap playBtnTapped", "wait 0.3", "show");
		Assert.Contains("LevelTxt: Level 1", screen);
		Assert.Contains(", hidden", screen);
		Assert.False(Car.enabled);
		Assert.Contains("countDownTextLbl: 3", Do("wait 2", "show"));
		Assert.Contains("countDownTextLbl: 2", Do("wait 0.7", "show"));
		Assert.Contains("countDownTextLbl: 1", Do("wait 0.7", "show"));
		Assert.Contains("countDownTextLbl: GO !!", Do("wait 0.7", "show"));
		Assert.False(Car.enabled || Distance.enabled);
		screen = Do("wait 1", "show");
		Assert.DoesNotContain("countDownTextLbl", screen);
		Assert.DoesNotContain(", hidden", screen);
		Assert.True(Car.enabled && Distance.enabled);

		Application.LoadLevel(6);
		Assert.Contains("LevelTxt: Level 5", Do("wait 0.1", "show"));
	}

	/// <summary>
	/// After 3 s the beginner car shows 350 km/h, the camera sits 2.5 units above it, and the road
	/// texture has scrolled up. Holding left for 0.5 s reaches x -1.55, and holding right for 0.5 s
	/// brings it back to 0. An axis of 0.1 held for 0.5 s reaches about 0.5, checked to one
	/// decimal.
	/// </summary>
	[Fact]
	public void CarSpeedsUpAndSteersWhileCameraAndBackgroundFollow()
	{
		var car = Race();
		var background = GameObject.Find("Background").GetComponent<Renderer>().material;
		float offset = background.mainTextureOffset.y;
		Assert.Contains("speedTxt: 350 km/h", Do("wait 3", "show"));
		Assert.Equal(car.transform.position.y + 2.5f, Camera.main.transform.position.y, 3);
		Assert.True(background.mainTextureOffset.y > offset);
		Do("tap OnPointerDown", "wait 0.5", "tap OnPointerUp");
		Assert.Equal(-1.55f, car.transform.position.x, 2);
		Do("tap OnPointerDownRight", "wait 0.5", "tap OnPointerUpRight");
		Assert.Equal(0f, car.transform.position.x, 2);
		Do("axis 0.1", "wait 0.5", "axis 0");
		Assert.Equal(0.5f, car.transform.position.x, 1);
	}

	/// <summary>
	/// Pieces sit 10 units apart. The k-th piece added is centred near y = 10(k + 1) and named
	/// after availableTracks[k % 3]; for example, a piece at y 40 gives k = 3 and the first track.
	/// After 5 s the first piece is gone, and the last lies above the camera and matches
	/// currentTrackNo.
	/// </summary>
	[Fact]
	public void RoadPiecesAreLaidEndToEndInTurnAndRemovedBehind()
	{
		var car = Race();
		var path = Camera.main.GetComponent<PathGeneratorScript>();
		var first = path.currentTrack[0];
		Do("wait 5");
		var pieces = path.currentTrack;
		Assert.DoesNotContain(first, pieces);
		Assert.True(pieces.Last().transform.position.y > Camera.main.transform.position.y);
		for (int i = 0; i < pieces.Count; i++)
		{
			int added = (int)Math.Round(pieces[i].transform.position.y / 10f) - 1;
			Assert.Equal(path.availableTracks[added % 3].name, pieces[i].name);
			Assert.True(i == 0 || pieces[i].transform.position.y == pieces[i - 1].transform.position.y + 10f);
		}
		Assert.Equal(path.availableTracks[car.currentTrackNo].name, pieces.Last().name);
	}

	/// <summary>
	/// Only the moving car has weight, so the first spawn within 3 s is one, placed at
	/// CubeCollider's point; the delay is then raised so it stays alone. It drives up at 10 units/s
	/// and freezes while paused. Once the player is within 4 units, it gets its sideways speed. An
	/// obstacle at x -1.9 is at -1.8 one wait later, and a road block beside the path is dropped
	/// and destroyed once left behind.
	/// </summary>
	[Fact]
	public void TrafficComesAtTheSpawnPointDrivesUpAndLeavesBehind()
	{
		var car = Race(traffic: true);
		Assert.Equal(2f, car.objectSpawnDelay);
		car.prob = new[] { 0f, 1f, 0f, 0f, 0f };
		Until(() => car.enemyCars.Count > 0, 3f);
		car.objectSpawnDelay = 1000f;
		var moving = car.enemyCars.Single();
		Assert.True(moving.CompareTag("MovingCarTag"));
		Assert.Equal(car.CubeCollider.position.x, moving.transform.position.x, 3);
		Assert.Equal(car.CubeCollider.position.y, moving.transform.position.y, 3);
		Do("wait 0.1");
		Assert.Equal(10f, moving.GetComponent<Rigidbody2D>().velocity.y);

		Do("tap pauseBtnTapped");
		float y = moving.transform.position.y;
		Do("wait 0.5", "tap ResumeGame");
		Assert.Equal(y, moving.transform.position.y);

		Until(() => moving.transform.position.y - car.transform.position.y < 4f);
		Do("wait 0.1");
		Assert.Equal(moving.GetComponent<MovingCarScript>().movementSpeedH, moving.GetComponent<Rigidbody2D>().velocity.x);

		var pushed = Place("ObstacleCar", -1.9f, 5f);
		Do("wait 0.01");
		Assert.Equal(-1.8f, pushed.transform.position.x, 3);
		var block = Place("RoadBlockTag", 1.3f, 3f);
		Until(() => !car.enemyCars.Contains(block));
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<RoadBlockScript>());
	}

	/// <summary>
	/// Each case loads the level directly and waits for the first spawn, with only weight 0 set. On
	/// build index 2, a car at x 1.5 gets traffic at 1.0, and a car at x -1 gets traffic at -0.7.
	/// On index 4, x 0.5 gives -0.2 and x -1 gives -0.8.
	/// </summary>
	[Fact]
	public void SpawnPointShiftsNearTheEdgesAndOtherwiseOnTheLevelWhoseNextLevelIsFive()
	{
		foreach (var (scene, x, spawnX) in new[] { (2, 1.5f, 1.0f), (2, -1f, -0.7f), (4, 0.5f, -0.2f), (4, -1f, -0.8f) })
		{
			Application.LoadLevel(scene);
			Do("wait 0.1");
			var car = Car;
			car.prob = new[] { 1f, 0f, 0f, 0f, 0f };
			car.transform.position = new Vector3(x, 0f, 0f);
			Until(() => car.enemyCars.Count > 0);
			Assert.Equal(spawnX, car.enemyCars[0].transform.position.x, 3);
		}
	}

	/// <summary>
	/// Four road blocks are parked 60 units ahead. After 3 s, which is longer than the 2 s beginner
	/// delay, the list still holds only those four.
	/// </summary>
	[Fact]
	public void NoTrafficComesWhileFourAreOnTheRoad()
	{
		var car = Race(traffic: true);
		foreach (var x in new[] { -1.5f, -0.9f, 0.9f, 1.5f })
		{
			Place("RoadBlockTag", x, 60f);
		}
		Do("wait 3");
		Assert.Equal(4, car.enemyCars.Count);
	}

	/// <summary>
	/// Passing one obstacle and one moving car gives 100, so each is worth 50 and is counted once
	/// over the 3 s. The high score shows as 100 and is saved as 100.
	/// </summary>
	[Fact]
	public void OvertakingObstaclesAndMovingCarsScoresFiftyEachOnce()
	{
		var car = Race();
		Do("wait 2.5");
		Place("ObstacleCar", 1.2f, 3f);
		Place("MovingCarTag", -1.2f, 3f);
		var screen = Do("wait 3", "show");
		Assert.Contains("scoreTxt: 100", screen);
		Assert.Contains("GameHighScoreTxt: 100", screen);
		Assert.Contains("HighScore=100", File.ReadAllText(prefs));
	}

	/// <summary>
	/// The tank starts at 40 and drops one unit per unit of currentPos. For example, at currentPos
	/// 3 the fuel is 37, the gauge is filled 0.37 (fuel / 100), and the track indicator reads 0.10
	/// (currentPos / 30). With fuel set to 21 the tank icon is still on; from 20, both the tank and
	/// blink icons are off 0.4 s later.
	/// </summary>
	[Fact]
	public void DrivingFastBurnsFuelByDistanceAndLowFuelBlinks()
	{
		Race();
		var distance = Distance;
		Assert.Equal(0f, distance.currentPos);
		Do("wait 4");
		Assert.True(distance.currentPos > 0f);
		Assert.Equal(40f - distance.currentPos, distance.remainingFuel);
		var screen = Do("show");
		Assert.Contains($"FuelImg: FuelImg, filled {distance.remainingFuel / 100f:0.00}", screen);
		Assert.Contains($"trackDistanceIndicator: {distance.currentPos / 30f:0.00}", screen);

		distance.speed = 1000f;
		distance.remainingFuel = 21f;
		Assert.Contains("image fuelTankImg: fuelTankOn", Do("wait 0.4", "show"));
		distance.remainingFuel = 20f;
		screen = Do("wait 0.4", "show");
		Assert.Contains("image fuelTankImg: fuelTankOff", screen);
		Assert.Contains("image fuelBlinkImg: fuelBlinkOff", screen);
	}

	/// <summary>
	/// The fuel car is worth 1000 points and 5 fuel, and it is removed from enemyCars and
	/// destroyed. Its +1000 text rises and fades within 0.2 s and is gone by 0.7 s.
	/// </summary>
	[Fact]
	public void FuelCarAddsPointsAndFuelWithARisingFadingBonusText()
	{
		var car = Race();
		Distance.speed = 1000f;
		Do("wait 2.5");
		float fuel = Distance.remainingFuel;
		var fuelCar = Place("FuelCarTag", 0f, 2f);
		Until(() => car.score > 0);
		Assert.Equal(1000, car.score);
		Assert.Equal(fuel + 5f, Distance.remainingFuel);
		Assert.DoesNotContain(fuelCar, car.enemyCars);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<FuelCarScript>());
		Assert.Contains("BonusText: +1000", Do("show"));
		var bonus = GameObject.Find("BonusText").GetComponent<Text>();
		float y = bonus.transform.position.y;
		Do("wait 0.2");
		Assert.True(bonus.transform.position.y > y && bonus.color.a < 1f);
		Do("wait 0.5");
		Assert.Null(GameObject.Find("BonusText"));
	}

	/// <summary>
	/// Hitting the obstacle at x 0 hides the car, shows an explosion there, plays CarCrash,
	/// vibrates once and costs 5 fuel. The explosion draws on CarLayer at order -1. A second later
	/// the car is back at x 0.8, restarting below speed 1.
	/// </summary>
	[Fact]
	public void CrashCostsFuelExplodesVibratesAndPutsTheCarBack()
	{
		var car = Race();
		Distance.speed = 1000f;
		Do("wait 2.5");
		float fuel = Distance.remainingFuel;
		var obstacle = Place("ObstacleCar", 0f, 2f);
		Until(() => car.isCarCrashed);
		var screen = Do("wait 0.01", "show");
		Assert.Contains(", hidden", screen);
		Assert.Contains("explosion at x 0.00", screen);
		Assert.Contains("CarCrash; vibrations: 1", screen);
		Assert.Equal(fuel - 5f, Distance.remainingFuel);
		Assert.DoesNotContain(obstacle, car.enemyCars);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<ObstacleCarScript>());
		var explosion = UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Single().GetComponent<Renderer>();
		Assert.Equal(("CarLayer", -1), (explosion.sortingLayerName, explosion.sortingOrder));

		screen = Do("wait 1", "show");
		Assert.DoesNotContain(", hidden", screen);
		Assert.Equal(0.8f, car.transform.position.x, 3);
		Assert.True(car.forwardMovementSpeed < 1f);
	}

	/// <summary>
	/// Each round waits 3.5 s, which outlasts the 1 s a crash takes to put the car back. It then
	/// puts the hazard 2 units ahead in the car's lane, or, for Collider, steers full left into the
	/// side. Only oil and the fuel car leave no vibration.
	/// </summary>
	[Fact]
	public void SideWallsRoadBlocksAndMovingCarsCrashButOilAndFuelCarsDoNot()
	{
		var car = Race();
		Distance.speed = 1000f;
		foreach (var tag in new[] { "OilDumpTag", "FuelCarTag", "RoadBlockTag", "MovingCarTag", "Collider" })
		{
			Do("show", "wait 3.5");
			if (tag == "Collider")
			{
				Do("axis -1");
			}
			else
			{
				Place(tag, car.transform.position.x, 2f);
			}
			var screen = Do("wait 1", "axis 0", "show");
			Assert.Equal(tag != "OilDumpTag" && tag != "FuelCarTag", screen.Contains("vibrations: 1"));
		}
	}

	/// <summary>
	/// Oil placed 1.5 units ahead starts a spin with the Drift or DriftLeft animation. An axis of
	/// 0.1 moves nothing for 0.4 s, but by 0.7 s it has moved the car right.
	/// </summary>
	[Fact]
	public void OilDumpSpinsTheCarAndTheAxisCannotSteerForHalfASecond()
	{
		var car = Race();
		Do("wait 2.5");
		Place("OilDumpTag", 0f, 1.5f);
		Until(() => car.isCarSpining);
		Assert.Matches("animations: Drift(Left)?\n", Do("show"));
		Do("axis 0.1", "wait 0.4");
		Assert.Equal(0f, car.transform.position.x);
		Do("wait 0.3", "axis 0");
		Assert.True(car.transform.position.x > 0f);
	}

	/// <summary>
	/// Overtaking one obstacle gives 50, and setting totalDistance to currentPos ends the track at
	/// once. The checkpoint shows and 50 is saved as GameScore. The camera stops while the car
	/// drives past its top edge, camera y plus orthographicSize. At 3.1 s, build index 3 opens with
	/// the score carried over, and RestartGame at the next finish goes on to index 4.
	/// </summary>
	[Fact]
	public void TrackFinishSavesTheScoreDrivesOnAndLoadsTheNextLevel()
	{
		var car = Race();
		Do("wait 2.5");
		Place("ObstacleCar", 1.2f, 1f);
		Do("wait 1");
		Distance.totalDistance = Distance.currentPos;
		Until(() => car.isTrackFinished);
		var screen = Do("show");
		Assert.Contains("image CheckPointImg", screen);
		Assert.Contains("speed 0.0", screen);
		Assert.Contains("GameScore=50", File.ReadAllText(prefs));
		float cameraY = Camera.main.transform.position.y;
		Do("wait 2.8");
		Assert.Equal(cameraY, Camera.main.transform.position.y);
		Assert.True(car.transform.position.y > cameraY + Camera.main.orthographicSize);
		screen = Do("wait 0.3", "show");
		Assert.Contains("-- scene 3", screen);
		Assert.Contains("scoreTxt: 50", screen);

		Do("wait 5.2");
		Distance.totalDistance = 0f;
		Until(() => Car.isTrackFinished);
		Assert.Contains("-- scene 4", Do("tap RestartGame", "show"));
	}

	/// <summary>
	/// With fuel at 1 the tank runs dry. The game-over popup shows 0 and the saved 900, GameOver
	/// plays, and GameScore is saved as 0. After that the axis and the pause button do nothing, and
	/// RestartGame goes back to level 1.
	/// </summary>
	[Fact]
	public void EmptyTankEndsTheGameIgnoresInputAndRestartLoadsLevelOne()
	{
		File.WriteAllText(prefs, "HighScore=900\n");
		Game.Start(prefs);
		var car = Race();
		Distance.remainingFuel = 1f;
		Until(() => car.isGameOver);
		var screen = Do("wait 0.1", "show");
		Assert.Contains("image GameOverPopup", screen);
		Assert.Contains("CurrentScoreTxt: 0", screen);
		Assert.Contains("HighScoreTxt: 900", screen);
		Assert.Contains("GameOver;", screen);
		Assert.Contains("speed 0.0", screen);
		Assert.Contains("GameScore=0", File.ReadAllText(prefs));

		var place = car.transform.position;
		screen = Do("axis 1", "tap pauseBtnTapped", "wait 0.5", "axis 0", "show");
		Assert.Equal(place, car.transform.position);
		Assert.DoesNotContain("GamePausedPopup", screen);
		Assert.Contains("LevelTxt: Level 1", Do("tap RestartGame", "show"));
	}

	/// <summary>
	/// While paused, the popup shows both scores, the button shows play and the race music stops.
	/// Axis and pointer input held for 1 s move neither the car, the traffic nor the distance.
	/// Resuming restarts the music and the driving, two pause taps cancel out, and BackToMenuScreen
	/// returns to the menu.
	/// </summary>
	[Fact]
	public void PauseHoldsMusicTrafficDistanceAndInputUntilResumed()
	{
		var car = Race();
		Do("wait 2.5");
		var traffic = Place("MovingCarTag", -1.2f, 6f);
		var screen = Do("wait 0.1", "tap pauseBtnTapped", "show");
		Assert.Contains("image GamePausedPopup", screen);
		Assert.Contains("GPCurrentScoreTxt: 0", screen);
		Assert.Contains("GPHighScoreTxt: 0", screen);
		Assert.Contains("button pauseBtnTapped: play", screen);
		Assert.DoesNotContain("sound playing: Car", screen);
		var (place, trafficY, travelled) = (car.transform.position, traffic.transform.position.y, Distance.currentPos);
		Do("axis 1", "tap OnPointerDown", "wait 1", "axis 0", "tap OnPointerUp");
		Assert.Equal(place, car.transform.position);
		Assert.Equal(trafficY, traffic.transform.position.y);
		Assert.Equal(travelled, Distance.currentPos);

		screen = Do("tap ResumeGame", "wait 0.5", "show");
		Assert.DoesNotContain("GamePausedPopup", screen);
		Assert.Contains("sound playing: Car", screen);
		Assert.True(car.transform.position.y > place.y);
		Do("tap pauseBtnTapped", "tap pauseBtnTapped");
		Assert.False(car.isGamePaused);
		Assert.Contains("-- scene 0", Do("tap pauseBtnTapped", "tap BackToMenuScreen", "wait 0.3", "show"));
	}

	/// <summary>
	/// Escape in a race goes back to the menu without quitting, and a second Escape on the menu
	/// sets Application.hasQuit.
	/// </summary>
	[Fact]
	public void BackKeyQuitsFromTheMenuAndReturnsToItFromARace()
	{
		Assert.Contains("-- scene 0", Do("tap playBtnTapped", "wait 0.3", "key Escape", "show"));
		Assert.False(Application.hasQuit);
		Do("key Escape");
		Assert.True(Application.hasQuit);
	}

	/// <summary>
	/// The level is loaded again so its scripts start under the new width. The expected 5 × 0.5625
	/// / 0.5 = 5.625 is the size of 5 scaled by 0.5625 over the narrower aspect, taken here as 0.5.
	/// </summary>
	[Fact]
	public void NarrowScreenGrowsTheCameraByTheAspectRatio()
	{
		Do("tap playBtnTapped", "wait 0.3");
		Assert.Equal(5f, Camera.main.orthographicSize);
		Screen.width = 480;
		Application.LoadLevel(2);
		Do("wait 0.1");
		Assert.Equal(5f * 0.5625f / 0.5f, Camera.main.orthographicSize, 3);
	}
}
