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
		Vector3 position = base.transform.position;
		position.y += 5f;
		base.transform.position = position;
	}

	private IEnumerator Fadeout()
	{
		float startAlpha = base.gameObject.GetComponent<Text>().color.a;
		float rate = 1f / fadeTime;
		float progress = 0f;
		while (progress < 1.0)
		{
			Color tempColor = base.gameObject.GetComponent<Text>().color;
			base.gameObject.GetComponent<Text>().color = new Color(tempColor.r, tempColor.g, tempColor.b, Mathf.Lerp(startAlpha, 0f, progress));
			progress += rate * Time.deltaTime;
			yield return null;
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
