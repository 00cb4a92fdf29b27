// Plain stand-in for the Unity engine, which can't be had here: 2D bodies and trigger boxes, the camera, and
// sound, vibration, animation and rendering, which have no device here and only keep a record of what they were asked.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Component
	{
		// Set by the host: the box around its object's position.
		public Vector2 size = new Vector2(1f, 1f);

		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		// Moves each body by its velocity, then tells both objects of each pair of boxes that began to overlap.
		internal static void Step()
		{
			foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				body.transform.position += (Vector3)body.velocity * Time.deltaTime;
			}
			var colliders = Object.FindObjectsOfType<Collider2D>();
			var overlapping = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					var distance = colliders[i].transform.position - colliders[j].transform.position;
					if (Math.Abs(distance.x) * 2f < colliders[i].size.x + colliders[j].size.x && Math.Abs(distance.y) * 2f < colliders[i].size.y + colliders[j].size.y)
					{
						overlapping.Add((colliders[i], colliders[j]));
					}
				}
			}
			foreach (var (a, b) in overlapping.Where(pair => !touching.Contains(pair)))
			{
				a.Enter(b);
				b.Enter(a);
			}
			touching = overlapping;
		}

		void Enter(Collider2D other)
		{
			foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>())
			{
				if (behaviour.enabled && !gameObject.destroyed)
				{
					behaviour.Call("OnTriggerEnter2D", other);
				}
			}
		}
	}

	public class Camera : Component
	{
		public float orthographicSize = 5f;

		public static Camera main => GameObject.All().FirstOrDefault(go => go.CompareTag("MainCamera"))?.GetComponent<Camera>();

		public float aspect => (float)Screen.width / Screen.height;

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float pixelsPerUnit = Screen.height / (2f * orthographicSize);
			var offset = position - transform.position;
			return new Vector3(Screen.width * 0.5f + offset.x * pixelsPerUnit, Screen.height * 0.5f + offset.y * pixelsPerUnit, offset.z);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		// For the host: the clips played at a point.
		public static readonly List<string> clipsPlayed = new List<string>();

		public bool isPlaying { get; private set; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) => clipsPlayed.Add(clip.name);

		public void Play() => isPlaying = true;

		public void PlayDelayed(float delay) => isPlaying = true;

		public void Stop() => isPlaying = false;

		public void Pause() => isPlaying = false;
	}

	public static class Handheld
	{
		// For the host: how often the phone was asked to vibrate.
		public static int vibrations;

		public static void Vibrate() => vibrations++;
	}

	public class Animation : Component
	{
		// For the host: the animations played.
		public static readonly List<string> played = new List<string>();

		public void Play(string animation) => played.Add(animation);
	}

	public class Sprite : Object
	{
	}

	public class Shader : Object
	{
		public bool isSupported => true;
	}

	public class Material : Object
	{
		public Shader shader = new Shader();

		public Vector2 mainTextureOffset;
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();

		public string sortingLayerName;

		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class ParticleSystem : Component
	{
	}
}
