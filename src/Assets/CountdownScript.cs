using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CountdownScript : MonoBehaviour {

	//Handle countdown in level screen.
	public GameObject car;
	public int countMax;
	int countDown;
	public bool isCountDown;
	public AudioSource countdownSound;

	void Start () 
	{
		//Disable other script until countdown is complete.
		car.GetComponent<CarControllerScript>().enabled = false;
		DistanceCalculatorScript tempDistanceScript = Camera.main.GetComponent<DistanceCalculatorScript>();
		tempDistanceScript.enabled = false;
		StartCoroutine(CountdownFunction ());
	}

	// CoRoutine for Countdown script.
	IEnumerator CountdownFunction()
	{
		//Play sound When Countdown is on.
		int isSoundOn = PlayerPrefs.GetInt ("isSoundOn");
		if (isSoundOn != 2)
		{
			// The 2.3 s delay starts the sound after the 2 s level display.
			countdownSound.PlayDelayed(2.3f);
		}
		GameObject theCar;
		theCar = GameObject.Find("Car");
		CarControllerScript carScript = theCar.GetComponent<CarControllerScript>();
		countDown = countMax;
		// This counts from countMax down to 0 inclusive. For example, countMax 3 gives 2 s of
		// level display, then 3, 2 and 1 at 0.7 s each, then GO for 1 s, 5.1 s in all. If countMax
		// is negative, the loop is skipped and isCountDown stays false.
		while (countDown > -1) 
		{
			// Display Level no. when countdown starts.
			if(countDown == countMax){
				carScript.GameOverDisableImg.transform.position = new Vector3(Screen.width/2, carScript.GameOverDisableImg.transform.position.y, carScript.GameOverDisableImg.transform.position.z);
				yield return new WaitForSeconds(2f);
				// Four screen widths puts the image off-screen.
				carScript.GameOverDisableImg.transform.position = new Vector3(Screen.width*4, carScript.GameOverDisableImg.transform.position.y, carScript.GameOverDisableImg.transform.position.z);
				carScript.LevelTxt.text = string.Empty;
			}
			//Display Countdown digits with delay between each count.
			if (countDown != 0){
				carScript.countDownTextLbl.text = countDown.ToString();
				yield return new WaitForSeconds(0.7f);
			} else {
				carScript.countDownTextLbl.text = "GO !!";
				yield return new WaitForSeconds(1f);
				isCountDown = true;
			}
			countDown--;
		}
		carScript.countDownTextLbl.enabled = false;
		// This enables every script on this object, including this one.
		MonoBehaviour[] scriptComponentsGameControl = gameObject.GetComponents<MonoBehaviour>();
		//Enabling All the Scripts.
		foreach (MonoBehaviour script in scriptComponentsGameControl){
			//Enabling the one by one script
			script.enabled = true;
		}
		car.GetComponent<CarControllerScript>().enabled = true;
		DistanceCalculatorScript distanceScript = Camera.main.GetComponent<DistanceCalculatorScript>();
		distanceScript.enabled = true;
	}

	void OnGUI()
	{
	}
	void DisplayCountDown()
	{

	}
	void Update () {
	
	}
}
