// Plain stand-in for the Unity engine's UI, which can't be had here: what the scripts set, kept for the host to show.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";

		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Image : Behaviour
	{
		public Sprite sprite;

		public Sprite overrideSprite;

		float fill = 1f;

		public float fillAmount
		{
			get => fill;
			set => fill = Math.Clamp(value, 0f, 1f);
		}
	}

	public class Button : Component
	{
		public Image image => GetComponent<Image>();
	}

	public class Slider : Component
	{
		public float value;
	}
}
