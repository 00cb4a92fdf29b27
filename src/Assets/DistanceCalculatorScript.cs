/*
 * Counts track progress and fuel. While the game is not paused, the car is running and its speed
 * is above 8, every `speed` seconds one distance unit passes and one fuel unit burns. Past
 * totalDistance it marks the track finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class DistanceCalculatorScript : MonoBehaviour {

	public float currentPos;
	public float sec;
	public float remainingDist;
	public float remainingFuel;
	public float totalDistance = 100f;

	public Slider trackDistanceIndicator;
	public float speed;
	public bool isCarRunning;
	public bool isPaused;

	GameObject theCar;
	CarControllerScript carScript;

	void Start () {
		isCarRunning = true;
		isPaused = false;
		// Fuel starts 10 above the track length, for example 110 for the default 100.
		remainingFuel = totalDistance+10f;
		theCar = GameObject.Find("Car");
		carScript = theCar.GetComponent<CarControllerScript>();
	}
	
	void Update () {
		if (!isPaused && isCarRunning && carScript.forwardMovementSpeed > 8f) {
			sec += Time.deltaTime * 1f;
			if ( sec >= speed)
			{
				sec = 0f;
				currentPos++;
				remainingFuel--;
			}
			remainingDist = totalDistance - currentPos;
			// Car had finished the distance track. 
			if(remainingDist < 0)
			{
				remainingDist = 0;
				carScript.isTrackFinished = true;
				carScript.createEndStrip();
			}
			trackDistanceIndicator.value = currentPos / totalDistance;
		}
	}
}
