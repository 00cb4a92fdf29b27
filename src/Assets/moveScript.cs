/*
 * Floats a UI Text upward while fading its alpha to zero over fadeTime, then destroys it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class moveScript : MonoBehaviour
{
	private float fadeTime;

	private void Start()
	{
		fadeTime = 0.5f;
		StartCoroutine(Fadeout());
	}

	private void Update()
	{
		Vector3 position = transform.position;
		// Moves 5 units per frame, so the speed depends on frame rate.
		position.y += 5f;
		transform.position = position;
	}

	private IEnumerator Fadeout()
	{
		float startAlpha = gameObject.GetComponent<Text>().color.a;
		// A fadeTime of 0.5 gives a rate of 2 per second; at 60 fps progress rises about 0.033 per
		// frame, so the fade ends after about 30 frames.
		float rate = 1f / fadeTime;
		float progress = 0f;
		while (progress < 1.0)
		{
			Color tempColor = gameObject.GetComponent<Text>().color;
			gameObject.GetComponent<Text>().color = new Color(tempColor.r, tempColor.g, tempColor.b, Mathf.Lerp(startAlpha, 0f, progress));
			progress += rate * Time.deltaTime;
			yield return null;
		}
		Destroy(gameObject);
	}
}
