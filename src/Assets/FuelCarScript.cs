/*
 * Moves the fuel car along y at a fixed speed and stops it whenever the Car object's
 * CarControllerScript reports a pause. It also blinks its sprite and handles trigger tags: side
 * walls nudge it 0.1 units away, and the bottom trigger removes it from the controller's enemyCars
 * list and destroys it.
 */
using System;
using System.Collections;
using UnityEngine;

public class FuelCarScript : MonoBehaviour
{
	public float speed;

	public Sprite withGlow;

	public Sprite normal;

	private Rigidbody2D rigidbody2D;

	private GameObject theCar;

	private CarControllerScript carScript;

	private bool isFuelCarBlinking = true;

	private void Start()
	{
		// Start overwrites any inspector value, so every fuel car moves at 10 units per second.
		speed = 10f;
		rigidbody2D = GetComponent<Rigidbody2D>();
		StartCoroutine(BlinkFuelIndicator());
		theCar = GameObject.Find("Car");
		carScript = theCar.GetComponent<CarControllerScript>();
	}

	private void Update()
	{
		if (!carScript.isGamePaused)
		{
			// Only y is replaced, so any x velocity from physics is kept.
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
			// Removing it from enemyCars before Destroy keeps the controller's list free of
			// destroyed objects.
			carScript.enemyCars.Remove(gameObject);
			Destroy(gameObject);
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
	}

	/// <summary>
	/// Swaps the sprites every 0.2 s, a 0.4 s cycle, while the flag stays true and the object
	/// exists.
	/// </summary>
	public IEnumerator BlinkFuelIndicator()
	{
		while (isFuelCarBlinking)
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = normal;
			yield return new WaitForSeconds(0.2f);
			gameObject.GetComponent<SpriteRenderer>().sprite = withGlow;
			yield return new WaitForSeconds(0.2f);
		}
	}
}
