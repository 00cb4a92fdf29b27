/*
 * Keeps track pieces laid around this object's y position. Each FixedUpdate removes pieces lying
 * wholly below a window and adds one piece after the farthest end when no piece starts above the
 * window. New pieces cycle through availableTracks in order, and each one's index is written to
 * the Car controller's currentTrackNo. No pieces are added or removed while isTrackFinished is
 * true.
 */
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
		float height = 2f * Camera.main.orthographicSize;
		// The window reaches this far on each side of centre: 2 × orthographicSize × aspect, so
		// size 5 and aspect 0.5 give 5.
		screenHeightInPoints = height * Camera.main.aspect;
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
		// Wraps to the first prefab after the last one is used.
		if (trackIndex == availableTracks.Length)
		{
			trackIndex = 0;
		}
		carScript.currentTrackNo = trackIndex;
		GameObject track = Instantiate(availableTracks[trackIndex++]);
		float trackHeight = track.transform.FindChild("wall").localScale.y;
		// Height comes from the child "wall" y scale; the centre sits half a height past the
		// previous end, so end 20 and height 10 give centre 25, spanning 20 to 30.
		float trackCenter = farhtestTrackEndY + trackHeight * 0.5f;
		track.transform.position = new Vector3(0f, trackCenter, 0f);
		currentTrack.Add(track);
	}

	private void GenerateTrackIfRequired()
	{
		if (!carScript.isTrackFinished)
		{
			List<GameObject> tracksToRemove = new List<GameObject>();
			bool addTracks = true;
			float centerY = transform.position.y;
			float removeTrackY = centerY - screenHeightInPoints;
			float addTrackY = centerY + screenHeightInPoints;
			// Starting at 0 means an empty list puts the first piece's start at y 0.
			float farthestTrackEndY = 0f;
			foreach (GameObject track in currentTrack)
			{
				float trackHeight = track.transform.FindChild("wall").localScale.y;
				float trackStartY = track.transform.position.y - trackHeight * 0.5f;
				float trackEndY = trackStartY + trackHeight;
				if (trackStartY > addTrackY)
				{
					addTracks = false;
				}
				if (trackEndY < removeTrackY)
				{
					tracksToRemove.Add(track);
				}
				farthestTrackEndY = Mathf.Max(farthestTrackEndY, trackEndY);
			}
			foreach (GameObject track in tracksToRemove)
			{
				currentTrack.Remove(track);
				Destroy(track);
				Resources.UnloadUnusedAssets();
				GC.Collect();
			}
			if (addTracks)
			{
				AddTrack(farthestTrackEndY);
			}
		}
	}
}
