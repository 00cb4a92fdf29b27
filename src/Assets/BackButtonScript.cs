using UnityEngine;

public class BackButtonScript : MonoBehaviour {

	void Start () {
	
	}

	// Handles back key of android phones.

	void Update () {
		if (Application.platform == RuntimePlatform.Android)
		{
			// Escape is the Android back key. Scene 0 quits the app, and any other scene returns
			// to scene 0.
			if (Input.GetKey(KeyCode.Escape))
			{
				// Check if we are in first level then back action should quit game.
				if (Application.loadedLevel == 0)
				{
					Application.Quit ();
				}else
				{
					Application.LoadLevel(0);
				}
			}
		}
	}
}
