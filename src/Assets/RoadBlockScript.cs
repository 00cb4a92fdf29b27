/*
 * Removes the road block when it reaches the bottom trigger: it finds the Car's
 * CarControllerScript, drops this object from enemyCars, destroys it and unloads unused assets.
 */
using System;
using UnityEngine;

public class RoadBlockScript : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.CompareTag("BottomCubeTag"))
		{
			GameObject theCar = GameObject.Find("Car");
			CarControllerScript carScript = theCar.GetComponent<CarControllerScript>();
			carScript.enemyCars.Remove(gameObject);
			Destroy(gameObject);
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
	}
}
