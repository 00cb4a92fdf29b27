/*
 * Runs the main menu. On start it sets frame and sleep settings, resets the stored score, and
 * applies the saved difficulty and sound choices to the button sprites and music. Button handlers
 * play a tap sound when sound is on, save choices at once, and slide the mode popup and its
 * backing image on or off screen. The play and about buttons load a scene after a short delay
 * through delayByTime. A stored sound value of 2 means off; any other value, including the default
 * 0, counts as on.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour
{
	public AudioClip buttonTapSound;

	public Material Test;

	public Text loadingText;

	public Image loadingImg;

	public Image disableImg;

	public Image modePopupImg;

	private bool isBlinking;

	public Button soundBtn;

	public Button BeginnerBtn;

	public Button expertBtn;

	public Sprite onImg;

	public Sprite offImg;

	private int isSoundOn;

	private void Awake()
	{
	}

	private void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// If the Test material's shader is not supported on this device, the app quits.
		if (!Test.shader.isSupported)
		{
			Application.Quit();
		}
		isBlinking = false;
		// vSyncCount must be 0 for targetFrameRate to take effect.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
		// The score is reset to 0 each time the menu starts.
		PlayerPrefs.SetInt("GameScore", 0);
		int difficultyLevel = PlayerPrefs.GetInt("difficultyLevel");
		// Only 2 selects expert; 1 or an unset 0 shows beginner.
		if (difficultyLevel == 2)
		{
			BeginnerBtn.image.overrideSprite = offImg;
			expertBtn.image.overrideSprite = onImg;
		}
		else
		{
			BeginnerBtn.image.overrideSprite = onImg;
			expertBtn.image.overrideSprite = offImg;
		}
		isSoundOn = PlayerPrefs.GetInt("isSoundOn");
		if (isSoundOn != 2)
		{
			transform.gameObject.GetComponent<AudioSource>().Play();
		}
	}

	private void Update()
	{
	}

	public void playBtnTapped()
	{
		// Centres the loading image horizontally and keeps its y and z.
		loadingImg.transform.position = new Vector3(Screen.width / 2, loadingImg.transform.position.y, loadingImg.transform.position.z);
		isBlinking = true;
		StartCoroutine(BlinkText());
		if (isSoundOn != 2)
		{
			AudioSource.PlayClipAtPoint(buttonTapSound, Camera.main.transform.position);
		}
		StartCoroutine(delayByTime(1));
	}

	public void aboutBtnTapped()
	{
		if (isSoundOn != 2)
		{
			AudioSource.PlayClipAtPoint(buttonTapSound, Camera.main.transform.position);
		}
		StartCoroutine(delayByTime(2));
	}

	public void beginnerBtnTapped()
	{
		BeginnerBtn.image.overrideSprite = onImg;
		expertBtn.image.overrideSprite = offImg;
		PlayerPrefs.SetInt("difficultyLevel", 1);
		PlayerPrefs.Save();
	}

	public void expertBtnTapped()
	{
		BeginnerBtn.image.overrideSprite = offImg;
		expertBtn.image.overrideSprite = onImg;
		PlayerPrefs.SetInt("difficultyLevel", 2);
		PlayerPrefs.Save();
	}

	public void homeBtnTapped()
	{
		// Screen.width times 4.5 puts the popup and its backing image far to the right, off
		// screen; playGameBtnTapped brings both back to the centre at 0.5.
		disableImg.transform.position = new Vector3(Screen.width * 4.5f, disableImg.transform.position.y, disableImg.transform.position.z);
		modePopupImg.transform.position = new Vector3(Screen.width * 4.5f, modePopupImg.transform.position.y, modePopupImg.transform.position.z);
	}

	public void playGameBtnTapped()
	{
		disableImg.transform.position = new Vector3(Screen.width * 0.5f, disableImg.transform.position.y, disableImg.transform.position.z);
		modePopupImg.transform.position = new Vector3(Screen.width * 0.5f, modePopupImg.transform.position.y, modePopupImg.transform.position.z);
	}

	public void SoundBtnTapped()
	{
		// Re-reads the saved value so the toggle follows the stored state: 2 flips to 1 and starts
		// music, anything else flips to 2 and stops it.
		isSoundOn = PlayerPrefs.GetInt("isSoundOn");
		if (isSoundOn == 2)
		{
			transform.gameObject.GetComponent<AudioSource>().Play();
			PlayerPrefs.SetInt("isSoundOn", 1);
			isSoundOn = 1;
			PlayerPrefs.Save();
		}
		else
		{
			transform.gameObject.GetComponent<AudioSource>().Stop();
			PlayerPrefs.SetInt("isSoundOn", 2);
			isSoundOn = 2;
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Cycles four texts at 0.2 s each, an 0.8 s loop, until isBlinking is cleared or the object
	/// goes away.
	/// </summary>
	public IEnumerator BlinkText()
	{
		while (isBlinking)
		{
			loadingText.text = "Loading...";
			yield return new WaitForSeconds(0.2f);
			loadingText.text = "Loading";
			yield return new WaitForSeconds(0.2f);
			loadingText.text = "Loading.";
			yield return new WaitForSeconds(0.2f);
			loadingText.text = "Loading..";
			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// Waits 0.2 s; type 1 then loads build index 2, and any other value loads index 1.
	/// </summary>
	private IEnumerator delayByTime(int type)
	{
		yield return new WaitForSeconds(0.2f);
		if (type == 1)
		{
			Application.LoadLevel(2);
		}
		else
		{
			Application.LoadLevel(1);
		}
	}
}
