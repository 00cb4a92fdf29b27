using UnityEngine;

/// <summary>
/// Fits the orthographic camera to narrow screens.
/// </summary>
public class AspectScript : MonoBehaviour {
	
	//Script to fit the camera size to the screen aspect ratio.
	public float targetAspect;

	void Start() {
		
		//Enlarge the orthographic size when the screen is narrower than the target aspect.
		float screenAspect  = (float)Screen.width / Screen.height;
		float ratio = screenAspect / targetAspect;
		Camera cam = GetComponent<Camera>();
		// Target 0.5625 on a 0.5 screen: ratio 0.889, size 5 becomes 5.625.
		if(ratio < 1.0f) {
			cam.orthographicSize = cam.orthographicSize / ratio;
		}
	}
}
