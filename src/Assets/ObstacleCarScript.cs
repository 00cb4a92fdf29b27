/*
 * Moves an obstacle car along y at 10 units per second, or holds it still while paused. Side-wall
 * triggers nudge it 0.1 units away, and the bottom trigger removes it from enemyCars and destroys
 * it.
 */
using System;
using UnityEngine;

public class ObstacleCarScript : MonoBehaviour
{
	public float speed;

	public bool isOverTooked;

	private Rigidbody2D rigidbody2D;

	private GameObject theCar;

	private CarControllerScript carScript;

	private void Start()
	{
		// Overrides any inspector speed with 10.
		speed = 10f;
		rigidbody2D = GetComponent<Rigidbody2D>();
		theCar = GameObject.Find("Car");
		carScript = theCar.GetComponent<CarControllerScript>();
	}

	private void Update()
	{
		if (!carScript.isGamePaused)
		{
			// Only y is set, so x velocity is kept.
			var velocity = rigidbody2D.velocity;
			velocity.y = speed;
			rigidbody2D.velocity = velocity;
		}
		else
		{
			var velocity = rigidbody2D.velocity;
			velocity.y = 0f;
			rigidbody2D.velocity = velocity;
		}
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.CompareTag("Collider"))
		{
			transform.position = new Vector3(transform.position.x + 0.1f, transform.position.y, transform.position.z);
		}
		else if (collider.gameObject.CompareTag("ColliderRight"))
		{
			transform.position = new Vector3(transform.position.x - 0.1f, transform.position.y, transform.position.z);
		}
		else if (collider.gameObject.CompareTag("BottomCubeTag"))
		{
			// The list entry is removed before Destroy.
			carScript.enemyCars.Remove(gameObject);
			Destroy(gameObject);
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
	}
}
