// Plain stand-in for the Unity engine, which can't be had here: the frame loop, scene loading, time, screen, settings and input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { Android }

	public enum KeyCode { Escape }

	public static class Application
	{
		public static RuntimePlatform platform;

		public static int targetFrameRate;

		public static int loadedLevel = -1;

		// For the host: set once the game asked to quit.
		public static bool hasQuit;

		// For the host: the builder of each scene, by build index.
		public static Action[] levels;

		static int pendingLevel = -1;

		public static void Quit() => hasQuit = true;

		public static void LoadLevel(int index) => pendingLevel = index;

		// For the host: one frame of game time. A level asked for is loaded at its end, and its scripts started.
		public static void Frame()
		{
			Time.frameCount++;
			StartNew();
			Call("FixedUpdate");
			Collider2D.Step();
			Call("Update");
			foreach (var coroutine in Coroutine.running.ToList())
			{
				if (coroutine.owner.gameObject.destroyed)
				{
					Coroutine.running.Remove(coroutine);
				}
				else if (coroutine.Due)
				{
					Coroutine.running.Remove(coroutine);
					coroutine.Step();
				}
			}
			if (pendingLevel >= 0)
			{
				GameObject.roots.ToList().ForEach(Object.Destroy);
				Coroutine.running.Clear();
				loadedLevel = pendingLevel;
				pendingLevel = -1;
				Time.levelLoadTime = Time.time;
				levels[loadedLevel]();
				StartNew();
			}
		}

		// Start comes once, before the first Update, to each enabled behaviour that has not had it.
		static void StartNew()
		{
			foreach (var behaviour in Behaviours())
			{
				if (behaviour.enabled && !behaviour.started && !behaviour.gameObject.destroyed)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
		}

		static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

		static void Call(string method)
		{
			foreach (var behaviour in Behaviours())
			{
				if (behaviour.enabled && behaviour.started && !behaviour.gameObject.destroyed)
				{
					behaviour.Call(method);
				}
			}
		}
	}

	public static class Time
	{
		internal static int frameCount;

		internal static double levelLoadTime;

		internal static double time => frameCount / 60.0;

		public static float deltaTime => 1f / 60f;

		public static float timeSinceLevelLoad => (float)(time - levelLoadTime);
	}

	public static class Screen
	{
		// Set by the host.
		public static int width;

		public static int height;

		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		static string path;

		// For the host: Save writes to this file, and what was saved there before is read back.
		public static void Load(string file)
		{
			path = file;
			values.Clear();
			foreach (var line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
			{
				var pair = line.Split('=');
				values[pair[0]] = int.Parse(pair[1]);
			}
		}

		public static int GetInt(string key) => values.GetValueOrDefault(key);

		public static void SetInt(string key, int value) => values[key] = value;

		public static void Save() => File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
	}

	public static class Input
	{
		// Set by the host: the Horizontal axis and the keys held.
		public static float horizontal;

		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0f;

		public static bool GetKey(KeyCode key) => keys.Contains(key);
	}

	public static class Resources
	{
		// Nothing is loaded from disk here, so there is nothing to free.
		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float value => (float)random.NextDouble();

		public static int Range(int min, int max) => random.Next(min, max);

		public static float Range(float min, float max) => min + value * (max - min);
	}

	public static class Mathf
	{
		public static float Max(float a, float b) => Math.Max(a, b);

		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}
}
