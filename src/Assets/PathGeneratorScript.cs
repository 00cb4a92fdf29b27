using System;
using System.Collections.Generic;
using UnityEngine;

public class PathGeneratorScript : MonoBehaviour
{
	public GameObject[] availableTracks;

	public List<GameObject> currentTrack;

	private float screenHeightInPoints;

	private int trackIndex;

	private GameObject theCar;

	private CarControllerScript carScript;

	private void Start()
	{
		float num = 2f * Camera.main.orthographicSize;
		screenHeightInPoints = num * Camera.main.aspect;
		trackIndex = 0;
		theCar = GameObject.Find("Car");
		carScript = theCar.GetComponent<CarControllerScript>();
	}

	private void Update()
	{
	}

	private void FixedUpdate()
	{
		GenerateTrackIfRequired();
	}

	private void AddTrack(float farhtestTrackEndY)
	{
		if (trackIndex == availableTracks.Length)
		{
			trackIndex = 0;
		}
		carScript.currentTrackNo = trackIndex;
		GameObject gameObject = UnityEngine.Object.Instantiate(availableTracks[trackIndex++]);
		float y = gameObject.transform.FindChild("wall").localScale.y;
		float num = farhtestTrackEndY + y * 0.5f;
		gameObject.transform.position = new Vector3(0f, num, 0f);
		currentTrack.Add(gameObject);
	}

	private void GenerateTrackIfRequired()
	{
		GameObject gameObject = GameObject.Find("Car");
		CarControllerScript component = gameObject.GetComponent<CarControllerScript>();
		if (!component.isTrackFinished)
		{
			List<GameObject> list = new List<GameObject>();
			bool flag = true;
			float y = base.transform.position.y;
			float num = y - screenHeightInPoints;
			float num2 = y + screenHeightInPoints;
			float num3 = 0f;
			foreach (GameObject item in currentTrack)
			{
				float y2 = item.transform.FindChild("wall").localScale.y;
				float num4 = item.transform.position.y - y2 * 0.5f;
				float num5 = num4 + y2;
				if (num4 > num2)
				{
					flag = false;
				}
				if (num5 < num)
				{
					list.Add(item);
				}
				num3 = Mathf.Max(num3, num5);
			}
			foreach (GameObject item2 in list)
			{
				currentTrack.Remove(item2);
				UnityEngine.Object.Destroy(item2);
				Resources.UnloadUnusedAssets();
				GC.Collect();
			}
			if (flag)
			{
				AddTrack(num3);
			}
		}
	}
}
