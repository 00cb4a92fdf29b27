using UnityEngine;
using System.Collections;

public class AboutScript : MonoBehaviour {

	// Handles sound on home screen.
	public AudioClip buttonTapSound;
	int isSoundOn;
	void Awake () {
	}

	// Use this for initialization to start Background music Up.
	void Start () {
		// Make app keep running.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Set Vsync here.
		QualitySettings.vSyncCount = 0;
		
		// Set frame rate to targetd 30 / 60 fps.
		Application.targetFrameRate = 60;


		// A stored value of 2 means sound is off. Any other value, including a missing key read as
		// 0, counts as on.
		isSoundOn = PlayerPrefs.GetInt ("isSoundOn");
		if (isSoundOn != 2)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void HomeBtnTapped()
	{		
		if (isSoundOn != 2)
		{
			AudioSource.PlayClipAtPoint (buttonTapSound, Camera.main.transform.position, 1f);
		}
		StartCoroutine(delayByTime(1));
	}

	// Call back level Selection screen with delay asynchronously.
	IEnumerator delayByTime(int type)
	{
		// The short wait lets the tap sound start before scene 0 replaces this scene.
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel(0);
	}
}
