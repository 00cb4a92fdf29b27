using UnityEngine;

public class CameraFollow : MonoBehaviour {

	// Script to follow car game object.
	public GameObject targetObject;
	float distanceToTarget;

	void Start () {
		// The vertical gap is captured once, so the camera keeps its starting offset. Only y
		// follows the car, while x and z stay fixed.
		distanceToTarget = transform.position.y - targetObject.transform.position.y;
	}
	
	void Update () {
		float targetObjectY = targetObject.transform.position.y;
		Vector3 newCameraPosition = transform.position;
		// Target near y position to keep car in centre of camera.
		newCameraPosition.y = targetObjectY + distanceToTarget;
		transform.position = newCameraPosition;
	}
}
