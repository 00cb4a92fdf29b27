/*
 * Drives the player car for one level. Each frame it reads steering input and the on-screen button
 * flags, raises forward speed toward a cap set by difficulty, spawns enemy cars ahead from
 * weighted tables, scores points for passing them, and reacts to trigger collisions. It shares
 * state with DistanceCalculatorScript on the main camera. It reads remainingFuel to start the fuel
 * warning and to end the game, and it writes isCarRunning, isPaused and fuel changes. That script
 * sets isTrackFinished and calls createEndStrip when the distance runs out. Score and high score
 * are kept in PlayerPrefs, and a stored sound value of 2 means muted.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CarControllerScript : MonoBehaviour {

	/// <summary>
	/// Set by DistanceCalculatorScript when the track distance is used up; it switches Update into
	/// the finishing branches.
	/// </summary>
	public bool isTrackFinished;
	public bool isGameOver;
	public bool isGamePaused;
	public bool isCarCrashed;
	/// <summary>
	/// Becomes true on the first finishing frame, so FinalMoveFunction is started only once.
	/// </summary>
	public bool isFinalMove;
	public bool isLeftMove;
	public bool isRightMove;
	public bool isAccelerating;
	bool startFuelBlink;
	bool isFuelBlinking;
	/// <summary>
	/// True for 0.5 s after hitting an oil patch; while it is set, steering input does not
	/// overwrite the x velocity, so the drift animation plays out.
	/// </summary>
	public bool isCarSpining;

	/// <summary>
	/// Seconds counted toward the next spawn attempt; it goes back to zero whenever it reaches
	/// objectSpawnDelay, even if no car is spawned.
	/// </summary>
	public float sec;
	public float forwardMovementSpeed;
	/// <summary>
	/// Forward speed cap set in Start: 16 on difficulty 2, otherwise 14.
	/// </summary>
	float MaxSpeed;
	public int speed;
	public int score;
	int driftDir;
	/// <summary>
	/// Scene index loaded when the track is finished; the level label shows this value minus 2.
	/// </summary>
	public int nextLevel;
	int counter;

	public int currentTrackNo;
	int isSoundOn;
	int difficultyLevel;

	/// <summary>
	/// Position at Start; after a crash the car is put back at this x plus 0.8.
	/// </summary>
	public Vector3 carStartPos;
	/// <summary>
	/// Position at the last spawn; another car spawns only once the player is more than 2 units
	/// further up.
	/// </summary>
	Vector3 carPrevPos;
	GameObject EndObj;

	public GameObject carExplosion;

	public GameObject EndStripPrefab;
	public GameObject BonusTextPrefab;
	public GameObject[] otherCars;
	/// <summary>
	/// Spawned cars that are still tracked; spawning stops at 4 entries, and collisions remove
	/// entries before destroying them.
	/// </summary>
	public List <GameObject> enemyCars;

	public Text remainingFuelTxt;
	public Text scoreTxt;
	public Text speedTxt;
	public Text countDownTextLbl;
	public Text RestartBtnText;
	public Text CurrentScoreTxt;
	public Text HighScoreTxt;
	public Text GameHighScoreTxt;
	public Text GPCurrentScoreTxt;
	public Text GPHighScoreTxt;
	public Text LevelTxt;

	public Image FuelImg;
	public Image CheckPointImg;
	public Image GameOverPopup;
	public Image GamePausedPopup;
	public Image GameOverDisableImg;
	public Image fuelBlinkImg;
	public Image fuelTankImg;

	public Sprite pauseImg;
	public Sprite playImage;
	public Sprite SoundOnImg;
	public Sprite SoundOffImage;
	public Sprite FuelBlinkOnImage;
	public Sprite FuelBlinkOffImage;
	public Sprite FuelTankOnImage;
	public Sprite FuelTankOffImage;

	public Button pauseBtn;
	public Button RestartBtn;
	public Button SoundBtn;
	/// <summary>
	/// Spawn point; new enemy cars appear at its position, shifted sideways when the player is near
	/// an edge.
	/// </summary>
	public Transform CubeCollider;
	public Transform prefabCanvas;

	/// <summary>
	/// Keeps BlinkText looping until StopBlinking clears it after 4.5 s.
	/// </summary>
	bool isBlinking = true;

	/// <summary>
	/// Turns forwardMovementSpeed into the km/h shown on screen; for example, a speed of 14 shows
	/// 350 km/h.
	/// </summary>
	float speedMultiplier = 25f;

	public AudioClip buttonTapSound;
	public AudioClip fuelCarCollectSound;
	public AudioClip CarCrashSound;
	public AudioClip TrackFinishSound;
	public AudioClip GameOverSound;

	public float objectCarMinX = -1.2f;
	public float objectCarMaxX = 1.2f;
	public float objectSpawnDelay = 2f;		// How long it takes for an enemy car to spawn.

	/// <summary>
	/// Relative weights for each otherCars index, used by Choose on normal difficulty; probHard is
	/// used on difficulty 2. Choose returns indices up to the array length minus 1, so these arrays
	/// must not be longer than otherCars.
	/// </summary>
	public float[] prob;
	public float[] probHard;

	Rigidbody2D rigidbody2D;
	DistanceCalculatorScript distanceScript;

	private void Awake()
	{
	}

	// Use this for initialization.
	void Start () 
	{
		// Make app keep running.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Set Vsync here.
		QualitySettings.vSyncCount = 0;
		
		// Set frame rate to targetd 30 / 60 fps.
		Application.targetFrameRate = 60;

		isTrackFinished = false;
		isGameOver = false;
		isGamePaused = false;
		isFinalMove = false;
		isCarCrashed = false;
		// The score carries over from the previous level, where createEndStrip stored it; game
		// over resets the stored value to 0.
		score = PlayerPrefs.GetInt("GameScore");
		isSoundOn = PlayerPrefs.GetInt("isSoundOn");
		// Only the value 2 mutes; any other value, including 0 when nothing was ever stored,
		// starts the background music.
		if (isSoundOn == 2)
		{
			SoundBtn.image.overrideSprite = SoundOffImage;
		}
		else
		{
			gameObject.GetComponent<AudioSource>().Play();
			SoundBtn.image.overrideSprite = SoundOnImg;
		}
		CurrentScoreTxt.text = score.ToString ();
		scoreTxt.text = score.ToString ();
		GameHighScoreTxt.text = PlayerPrefs.GetInt("HighScore").ToString();
		carStartPos = transform.position;
		carPrevPos = transform.position;
		rigidbody2D = GetComponent<Rigidbody2D>();
		distanceScript = Camera.main.GetComponent<DistanceCalculatorScript>();
		// The scene index minus 2 gives the level number; for example, nextLevel 4 shows "Level
		// 2". Scene 6 gets its label set directly.
		LevelTxt.text = "Level " + (nextLevel-2);
		if (Application.loadedLevel == 6)
		{
			LevelTxt.text = "Level 5";
		}
		// Blinks child 2's renderer for the first 4.5 s; StopBlinking ends the loop and leaves the
		// renderer visible.
		StartCoroutine(BlinkText());
		StartCoroutine(StopBlinking());

		difficultyLevel = PlayerPrefs.GetInt("difficultyLevel");
		if (difficultyLevel == 2)
		{
			MaxSpeed = 16;
			objectSpawnDelay = 1f;

		}else
		{
			objectSpawnDelay = 2f;
			MaxSpeed = 14;			
		}
	}
	
	// Update is called once per frame.
	void Update () 
	{
		// Normal driving runs only while there is no finish, game over, pause or crash; each of
		// those states falls through to a later branch.
		if (!isTrackFinished && !isGameOver && !isGamePaused && !isCarCrashed)
		{
			// Handle movement.
			Vector3 v = rigidbody2D.velocity;
			if(isCarSpining == false)
				v.x = Input.GetAxis ("Horizontal") * 10;
			// Speed rises by 0.1 per frame, so going from 0 to 14 takes 140 frames, about 2.3 s at
			// 60 fps. This step also sets isCarRunning again, which resumes distance and fuel
			// counting after continueTrack stopped it.
			if(forwardMovementSpeed < MaxSpeed)
			{
				distanceScript.isCarRunning = true;
				forwardMovementSpeed += 0.1f;
			}

			float moveSpeed = 0.01f;
			if (moveSpeed < 0.05f)
			{
				moveSpeed = 0.05f;
			}
			// Button presses move the car directly by 0.05 units per frame, in addition to its
			// velocity.
			if(isLeftMove && !isRightMove ){
				transform.localPosition = new Vector3(transform.localPosition.x-moveSpeed, transform.localPosition.y, transform.localPosition.z);
			}else if(!isLeftMove && isRightMove){
				transform.localPosition = new Vector3(transform.localPosition.x+moveSpeed, transform.localPosition.y, transform.localPosition.z);
			}

			v.y = forwardMovementSpeed;
			rigidbody2D.velocity = v;

			sec += Time.deltaTime * 1f;
			if ( sec >= objectSpawnDelay)
			{
				sec = 0f;
				bool isInMovingCar = true;
				// Any tracked car within 0.3 of the spawn point on y, or on x on its own, blocks
				// this attempt, so a car in the same column anywhere also blocks it.
				for(int index = 0; index < enemyCars.Count; index++)
				{
					if((CubeCollider.transform.position.y <= enemyCars[index].gameObject.transform.position.y + 0.3 && CubeCollider.transform.position.y >= enemyCars[index].gameObject.transform.position.y - 0.3))
					{
						isInMovingCar = false;
						break;
					}
					if((CubeCollider.transform.position.x <= enemyCars[index].gameObject.transform.position.x + 0.3 && CubeCollider.transform.position.x >= enemyCars[index].gameObject.transform.position.x - 0.3))
					{
						isInMovingCar = false;
						break;
					}
				}
				if (forwardMovementSpeed > 0f) 
				{
					// A car spawns only if the player has moved more than 2 units since the last
					// spawn, fewer than 4 cars are tracked, and the spawn point is clear.
					if(transform.position.y - carPrevPos.y > 2 && enemyCars.Count < 4 && isInMovingCar)
					{
						carPrevPos = transform.position;
						int type = Random.Range (0, otherCars.Length);
						if(difficultyLevel == 2){
							// Choose returns a float index, which is cast to pick the prefab.
							type = (int)Choose (probHard);
						}else{
							type = (int)Choose (prob);
						}
						GameObject newCar = Instantiate (otherCars [type]);
						
						// When nextLevel is 5, the edge limits are tighter; for example, a player
						// at x 0.5 gets the new car 0.7 to the left of the spawn point.
						if(nextLevel == 5)
						{
							if(transform.position.x > 0.1f)
							{
								newCar.transform.position = new Vector3(CubeCollider.transform.position.x - 0.7f, CubeCollider.transform.position.y, 0);
							}else if(transform.position.x < -0.6f)
							{
								newCar.transform.position = new Vector3(CubeCollider.transform.position.x + 0.2f, CubeCollider.transform.position.y, 0);
							}else
							{
								newCar.transform.position = new Vector3(CubeCollider.transform.position.x, CubeCollider.transform.position.y, 0);
							}
						}else
						{
							if(transform.position.x > 1.2f)
							{
								newCar.transform.position = new Vector3(CubeCollider.transform.position.x - 0.5f, CubeCollider.transform.position.y, 0);
							}else if(transform.position.x < -0.6f)
							{
								newCar.transform.position = new Vector3(CubeCollider.transform.position.x + 0.3f, CubeCollider.transform.position.y, 0);
							}else
							{
								newCar.transform.position = new Vector3(CubeCollider.transform.position.x, CubeCollider.transform.position.y, 0);
							}
						}
						if(newCar.gameObject.CompareTag("MovingCarTag")){
							// Moving cars get a random sideways speed between -1.5 and 1.5, which
							// is applied only once the player comes close.
							newCar.GetComponent<MovingCarScript>().movementSpeedH = Random.Range(-1.5f, 1.5f);
						}
						enemyCars.Add(newCar);
					}
				}
			}
			foreach(GameObject movingCar in enemyCars)
			{
				// Destroyed Unity objects compare equal to null, so entries destroyed elsewhere
				// are skipped.
				if(movingCar.gameObject != null){
					if(movingCar.gameObject.CompareTag("MovingCarTag"))
					{
						if(movingCar.GetComponent<MovingCarScript>().willMove)
						{
							// Sideways motion starts when the moving car is less than 4 units
							// ahead, and its y velocity is set to 0.
							if(movingCar.transform.position.y - transform.position.y < 4f)
							{
								Vector2 ms = movingCar.GetComponent<Rigidbody2D>().velocity;
								ms.x = movingCar.GetComponent<MovingCarScript>().movementSpeedH;
								ms.y = 0;
								movingCar.GetComponent<Rigidbody2D>().velocity = ms;
							}
						}
					}
					// A car below the player has been passed. The isOverTooked flag makes each car
					// award its 50 points only once, while the high score check and save run on
					// every frame for every passed car.
					if(movingCar.transform.position.y < transform.position.y)
					{
						if(movingCar.gameObject.CompareTag("MovingCarTag") && !movingCar.GetComponent<MovingCarScript>().isOverTooked){
							score+=50;
							movingCar.GetComponent<MovingCarScript>().isOverTooked = true;
						}
						if(movingCar.gameObject.CompareTag("ObstacleCar") && !movingCar.GetComponent<ObstacleCarScript>().isOverTooked){
							score+=50;
							movingCar.GetComponent<ObstacleCarScript>().isOverTooked = true;
						}
						int tempHighScore = PlayerPrefs.GetInt("HighScore");
						if(score > tempHighScore){
							PlayerPrefs.SetInt("HighScore",score);
						}
						PlayerPrefs.Save();
						GameHighScoreTxt.text = PlayerPrefs.GetInt("HighScore").ToString();
						scoreTxt.text = score.ToString();
					}
				}
			}
		}else if(isTrackFinished && !isFinalMove){
			Vector2 v = rigidbody2D.velocity;
			isFinalMove = true;
			Vector3 newPosition = transform.position;
			newPosition.y += 10;
			StartCoroutine(FinalMoveFunction(newPosition));

			v.x = 0;
			v.y = 0;
			forwardMovementSpeed = 0;
			rigidbody2D.velocity = v;
		}else if(isTrackFinished && isFinalMove){
			Vector2 v = rigidbody2D.velocity;
			v.y = forwardMovementSpeed;
			StartCoroutine(setGameOver());
			rigidbody2D.velocity = v;
		}
		else
		{
			// Pause, crash and game over all hold the car still.
			Vector2 v = rigidbody2D.velocity;
			v.x = 0;
			v.y = 0;
			rigidbody2D.velocity = v;
		}
		// The warning starts when fuel falls to 20 or below; startFuelBlink stops a second
		// coroutine from being started.
		if(distanceScript.remainingFuel <= 20 && !startFuelBlink)
		{
			startFuelBlink = true;
			isFuelBlinking = true;	
			StartCoroutine(BlinkFuelIndicator());
		}
		// Runs once when fuel reaches 0 before the finish. It records the high score, resets the
		// carried score to 0, and moves the overlay and popup to the centre by setting x to half
		// the screen width.
		if(distanceScript.remainingFuel <= 0 && !isTrackFinished && !isGameOver){
			distanceScript.isCarRunning = false;
			isGameOver = true;
			int tempHighScore = PlayerPrefs.GetInt("HighScore");
			if(score > tempHighScore){
				PlayerPrefs.SetInt("HighScore",score);
				tempHighScore = score;
			}
			PlayerPrefs.SetInt("GameScore",0);
			PlayerPrefs.Save();
			CurrentScoreTxt.text = score.ToString ();
			HighScoreTxt.text = tempHighScore.ToString();
			PlayCLip(GameOverSound);
			GameOverDisableImg.transform.position = new Vector3(Screen.width*0.5f, GameOverDisableImg.transform.position.y, GameOverDisableImg.transform.position.z);
			GameOverPopup.transform.position = new Vector3(Screen.width*0.5f, GameOverPopup.transform.position.y, GameOverPopup.transform.position.z);
		}
		
		// The bar uses a scale of 100; fillAmount is clamped to 0..1, so the starting fuel of 110
		// shows a full bar until it drops below 100.
		FuelImg.fillAmount = distanceScript.remainingFuel/100;
		speed = (int)(forwardMovementSpeed * speedMultiplier);
		speedTxt.text = speed.ToString() + " km/h";
	}

	void FixedUpdate()
	{
	}

	// Show Checkpoint when track is finished.
	public void createEndStrip()
	{
		// Called by DistanceCalculatorScript at the finish; it stores the score for the next level
		// and moves the checkpoint image to the screen centre.
		PlayerPrefs.SetInt("GameScore",score);
		PlayerPrefs.Save();		
		CheckPointImg.enabled = true;
		CheckPointImg.transform.position = new Vector3(Screen.width/2, CheckPointImg.transform.position.y, CheckPointImg.transform.position.z);
	}

	// Handle left and right button move controls.
	public void OnPointerDown()
	{
		// Pressing left clears right so only one direction applies; releasing it leaves right
		// unchanged.
		isLeftMove = true;
		isRightMove = false;
	}
	public void OnPointerUp()
	{
		isLeftMove = false;
	}

	public void OnPointerDownRight()
	{
		isLeftMove = false;
		isRightMove = true;
	}
	public void OnPointerUpRight()
	{
		isRightMove = false;
	}

	public void OnPointerDownAcceleration()
	{
		isAccelerating = true;
	}
	public void OnPointerUpAcceleration()
	{
		isAccelerating = false;
	}

	//Restart the game.
	public void RestartGame()
	{
		// After a finish this loads nextLevel, after a game over it loads scene 2, and otherwise
		// it does nothing.
		if (isTrackFinished)
		{
			Application.LoadLevel(nextLevel);
		}
		else if(isGameOver)
		{
			Application.LoadLevel(2);
		}
	}

	//ReseumGame After it is paused.
	public void ResumeGame()
	{
		// Like resuming through pauseBtnTapped, but it also moves the overlay and popup off screen
		// to 4.5 screen widths.
		if(!isGameOver && !isTrackFinished)
		{
			PlayCLip(buttonTapSound);
			if(isGamePaused)
			{
				gameObject.GetComponent<AudioSource>().Play();			
				isGamePaused = false;
				pauseBtn.image.overrideSprite = pauseImg;
				distanceScript.isPaused = false;
				GameOverDisableImg.transform.position = new Vector3(Screen.width*4.5f, GameOverDisableImg.transform.position.y, GameOverDisableImg.transform.position.z);
				GamePausedPopup.transform.position = new Vector3(Screen.width*4.5f, GamePausedPopup.transform.position.y, GamePausedPopup.transform.position.z);
			}
		}
	}
	
	// Sound setting handler.
	public void SoundBtnTapped()
	{
		// Reads the stored value rather than the field, switches between 1 (on) and 2 (off), and
		// saves at once.
		isSoundOn = PlayerPrefs.GetInt ("isSoundOn");
		if (isSoundOn == 2)
		{
			SoundBtn.image.overrideSprite = SoundOnImg;
			gameObject.GetComponent<AudioSource>().Play();			
			PlayerPrefs.SetInt("isSoundOn",1);
			PlayerPrefs.Save();
		}else
		{
			SoundBtn.image.overrideSprite = SoundOffImage;
			gameObject.GetComponent<AudioSource>().Stop();			
			PlayerPrefs.SetInt("isSoundOn",2);
			PlayerPrefs.Save();
		}
	}
	//Play AudioClip At camera when sound is on.
	public void PlayCLip(AudioClip audioFile)
	{
		// Reads the setting again on each call, so a toggle made in SoundBtnTapped takes effect
		// right away.
		isSoundOn = PlayerPrefs.GetInt ("isSoundOn");
		if (isSoundOn != 2)
		{
			AudioSource.PlayClipAtPoint (audioFile, Camera.main.transform.position, 1f);
		}
	}

	//Handle back to menu screen button from pause screen.
	public void BackToMenuScreen()
	{
		PlayCLip(buttonTapSound);
		// The 0.2 s delay lets the tap sound start before scene 0 loads.
		StartCoroutine(delayByTime(1));
	}

	public void OnTriggerEnter2D(Collider2D collider)
	{
		// Walls, obstacles, road blocks and moving cars cause a crash. Fuel drops by 5, child 2 is
		// hidden, and continueTrack restores the car after 1 s. Cars are removed from enemyCars
		// before they are destroyed so the list stays in step; walls are kept.
		if (!isTrackFinished && !isGameOver && !isGamePaused) {
			if (collider.gameObject.CompareTag ("Collider") || collider.gameObject.CompareTag ("ColliderRight") || collider.gameObject.CompareTag("ObstacleCar") || collider.gameObject.CompareTag("RoadBlockTag") || collider.gameObject.CompareTag("MovingCarTag")) 
			{
				isCarCrashed = true;
				distanceScript.isCarRunning = false;
				distanceScript.remainingFuel -= 5;
				Instantiate (carExplosion, transform.position, transform.localRotation);
				gameObject.transform.GetChild (2).gameObject.GetComponent<Renderer> ().enabled = false;
				PlayCLip (CarCrashSound);
                Handheld.Vibrate();
				if (collider.gameObject.CompareTag ("ObstacleCar") || collider.gameObject.CompareTag("RoadBlockTag") || collider.gameObject.CompareTag("MovingCarTag")) 
				{
					enemyCars.Remove(collider.gameObject);
					Destroy (collider.gameObject);
				}
				StartCoroutine (continueTrack ());
			}else if(collider.gameObject.CompareTag("OilDumpTag"))
			{
				// The integer Range excludes its maximum, so this gives 0 or 1 and picks one of
				// the two drift animations.
				driftDir = Random.Range(0, 2);
				if(driftDir % 2 == 0)
				{
					gameObject.GetComponent<Animation>().Play("Drift");
				}else
				{
					gameObject.GetComponent<Animation>().Play("DriftLeft");
				}
				StartCoroutine(setSpiningCarOff());
			}else if(collider.gameObject.CompareTag("FuelCarTag"))
			{
				PlayCLip(fuelCarCollectSound);
				// A fuel car gives 1000 points and 5 fuel, and places a bonus label on the canvas
				// at the car's screen position.
				score += 1000;
				GameObject scoreText = Instantiate(BonusTextPrefab);
				scoreText.transform.SetParent(prefabCanvas, false);
				Vector3 textLocation = Camera.main.WorldToScreenPoint(transform.position );
				scoreText.transform.position = textLocation;
				distanceScript.remainingFuel += 5f;
				enemyCars.Remove(collider.gameObject);
				Destroy(collider.gameObject);
				int tempHighScore = PlayerPrefs.GetInt("HighScore");
				if(score > tempHighScore)
				{
					PlayerPrefs.SetInt("HighScore",score);
				}
				PlayerPrefs.Save();
				GameHighScoreTxt.text = PlayerPrefs.GetInt("HighScore").ToString();
				scoreTxt.text = score.ToString();
			}
		}
	}
	
	/// <summary>
	/// Weighted pick: add up the weights, take a random point in [0, total], and subtract weights
	/// until the point falls inside one. With weights {1, 3}, the total is 4; a point of 2.5 is not
	/// below 1, becomes 1.5, and is below 3, so index 1 is returned. The last return handles a
	/// point equal to the total, and an empty array returns -1.
	/// </summary>
	private float Choose (float[] probs) {
		
		float total = 0;
		
		foreach (float elem in probs) {
			total += elem;
		}
		
		float randomPoint = Random.value * total;
		
		for (int i= 0; i < probs.Length; i++) {
			if (randomPoint < probs[i]) {
				return i;
			}
			else {
				randomPoint -= probs[i];
			}
		}
		return probs.Length - 1;
	}
	
	//Handle pause button pause and resume functionality.
	public void pauseBtnTapped()
	{
		// Pausing fills in the popup scores, moves the overlay to the centre, pauses the music and
		// stops distance counting. Resuming here restores music, icon and counting only.
		if (!isGameOver && !isTrackFinished) 
		{
			PlayCLip(buttonTapSound);
			if (isGamePaused) 
			{
				gameObject.GetComponent<AudioSource> ().Play ();			
				isGamePaused = false;
				pauseBtn.image.overrideSprite = pauseImg;
				distanceScript.isPaused = false;
			}
			else
			{
				GPCurrentScoreTxt.text = score.ToString();
				GPHighScoreTxt.text = PlayerPrefs.GetInt("HighScore").ToString();
				GameOverDisableImg.transform.position = new Vector3(Screen.width*0.5f, GameOverDisableImg.transform.position.y, GameOverDisableImg.transform.position.z);
				GamePausedPopup.transform.position = new Vector3(Screen.width*0.5f, GamePausedPopup.transform.position.y, GamePausedPopup.transform.position.z);
				gameObject.GetComponent<AudioSource> ().Pause ();			
				isGamePaused = true;
				pauseBtn.image.overrideSprite = playImage;
				distanceScript.isPaused = true;
			}
		}
	}

	// Call back level Selection screen with delay asynchronously.
	IEnumerator delayByTime(int type)
	{
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel(0);
	}

	//Put the car back on the track after it is hit by obstacle.
	IEnumerator continueTrack()
	{
		// After 1 s the car is shown again, counting stops, and speed goes to 0 so Update's ramp
		// starts again. The crash flag is cleared and the car moves to its start x plus 0.8,
		// keeping its y.
		yield return new WaitForSeconds (1f);
		gameObject.transform.GetChild (2).gameObject.GetComponent<Renderer> ().enabled = true;
		distanceScript.isCarRunning = false;
		forwardMovementSpeed = 0;
		isCarCrashed = false;
		transform.position = new Vector3(carStartPos.x+0.8f, transform.position.y, transform.position.z);
	}
	
	//Handle's car's spin animation.
	IEnumerator setSpiningCarOff()
	{
		// A second oil hit during a spin ends at once, so it neither extends nor shortens the
		// current 0.5 s spin.
		if(isCarSpining == false){
			isCarSpining = true;
			yield return new WaitForSeconds(0.5f);
			isCarSpining = false;
		}
		else
		{
			yield return null;
		}
	}
	IEnumerator FinalMoveFunction(Vector3 newPosition)
	{
		// Turning off CameraFollow lets the car drive out of view before the next scene loads.
		Camera.main.GetComponent<CameraFollow>().enabled = false;
		yield return new WaitForSeconds(1f);
		forwardMovementSpeed = 5f;
		yield return new WaitForSeconds(2f);
		Application.LoadLevel (nextLevel);
	}

	IEnumerator setGameOver()
	{
		yield return new WaitForSeconds(1f);
	}
	
	public IEnumerator BlinkText()
	{
		while(isBlinking)
		{
			gameObject.transform.GetChild (2).gameObject.GetComponent<Renderer>().enabled = false;
			yield return new WaitForSeconds(0.5f);
			gameObject.transform.GetChild (2).gameObject.GetComponent<Renderer>().enabled = true;
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	IEnumerator StopBlinking()
	{
		yield return new WaitForSeconds(4.5f);
		isBlinking = false;
		gameObject.transform.GetChild (2).gameObject.GetComponent<Renderer>().enabled = true;
	}

	/// <summary>
	/// Switches the tank and warning sprites between their on and off images every 0.3 s.
	/// </summary>
	public IEnumerator BlinkFuelIndicator()
	{
		while(isFuelBlinking)
		{
			fuelTankImg.sprite = FuelTankOnImage;
			fuelBlinkImg.sprite = FuelBlinkOnImage;
			yield return new WaitForSeconds(0.3f);
			fuelTankImg.sprite = FuelTankOffImage;
			fuelBlinkImg.sprite = FuelBlinkOffImage;
			yield return new WaitForSeconds(0.3f);
		}
	}

}
