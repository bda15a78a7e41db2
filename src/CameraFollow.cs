/*
 * Eases the camera toward the target's position plus offset on each physics step, with the height
 * pinned to y 0. With dontGoBack set, it only moves while the goal lies past the furthest x
 * reached so far.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public Transform target;
	public Vector3 offset;
	public Vector3 maxPosition;
	public bool dontGoBack = false;
	public float smoothing = 5f;

	// Use this for initialization
	void Start() {

	}

	void FixedUpdate() {
		if (target == null)
			return;

		Vector3 targetPos = target.position + offset;
		targetPos.y = 0;

		// maxPosition records where the camera got to, so a goal at or behind that x leaves it
		// still. With smoothing 5 and a 0.02 s step, each Lerp covers 0.1 of the gap.
		if (targetPos.x > maxPosition.x && dontGoBack) {
			transform.position = Vector3.Lerp(transform.position, targetPos, smoothing * Time.deltaTime);
			maxPosition = transform.position;
		} else if (!dontGoBack) {
			transform.position = Vector3.Lerp(transform.position, targetPos, smoothing * Time.deltaTime);

		}	
	}
}
