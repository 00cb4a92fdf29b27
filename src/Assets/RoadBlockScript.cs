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
			GameObject gameObject = GameObject.Find("Car");
			CarControllerScript component = gameObject.GetComponent<CarControllerScript>();
			component.enemyCars.Remove(base.gameObject);
			UnityEngine.Object.Destroy(base.gameObject);
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
	}
}
