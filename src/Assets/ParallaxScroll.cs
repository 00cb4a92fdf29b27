/*
 * Scrolls the background texture along y; the offset grows with time since level load, so 10 s at
 * 0.04 gives 0.4.
 */
using UnityEngine;

public class ParallaxScroll : MonoBehaviour
{
	public Renderer background;

	public float backgroundSpeed = 0.04f;

	public float backgroundSpeedH = 0.04f;

	private void Start()
	{
	}

	private void Update()
	{
		float offset = Time.timeSinceLevelLoad * backgroundSpeed;
		background.material.mainTextureOffset = new Vector2(0f, offset);
	}
}
