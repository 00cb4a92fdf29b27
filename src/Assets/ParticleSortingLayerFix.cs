/*
 * Puts this object's particle renderer on the CarLayer sorting layer once, at start.
 */
using UnityEngine;

public class ParticleSortingLayerFix : MonoBehaviour
{
	private void Start()
	{
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "CarLayer";
		// Order -1 draws the particles behind same-layer renderers with order 0 or higher.
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = -1;
	}

	private void Update()
	{
	}
}
