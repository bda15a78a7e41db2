/*
 * Each frame pins the chosen position axes to forcedPosition, clearing the matching Rigidbody2D
 * velocity for x and y, and turns the z rotation back toward forcedAngle. It stops acting once its
 * Character owner is dead. Start takes owner and body from the same object, and either may stay
 * null.
 */
using UnityEngine;

public class ForceTransform : MonoBehaviour{

	public Vector3 forcedPosition;
	public float forcedAngle;

	public bool forceX;
	public bool forceY;
	public bool forceZ;
	public bool forceAngle;

	public float angleGain;
	public Character owner;
	public Rigidbody2D body;

	void Start(){
		if (GetComponent<Character>() != null) {
			owner = GetComponent<Character>();
		}

		if (GetComponent<Rigidbody2D>() != null) {
			body = GetComponent<Rigidbody2D>();
		}
	}

	void Update() {

		if(owner != null && owner.isDead){
			return;
		}

		if (forceX){

			// The axis is snapped only when it differs; clearing that velocity component stops the
			// body from drifting off again on its own momentum.
			if (transform.position.x != forcedPosition.x){
				transform.position = new Vector3(forcedPosition.x, transform.position.y, transform.position.z);

				if(body != null){
					
					body.velocity = new Vector2(0,body.velocity.y);

				}
			}

			
		}

		if (forceY){

			if (transform.position.y != forcedPosition.y){
				transform.position = new Vector3(transform.position.x, forcedPosition.y, transform.position.z);

				if (body != null) {
					
					body.velocity = new Vector2(body.velocity.x, 0);
				}
			}
				
		}

		if (forceZ){
			// z has no Rigidbody2D velocity, so only the position is set.
			if (transform.position.z != forcedPosition.z){
				transform.position = new Vector3(transform.position.x, transform.position.y, forcedPosition.z);
			}
		}

		if (forceAngle){

			// eulerAngles.z is reported in the range 0 to 360. Rotation runs at angleGain degrees
			// per second, back to within 10 degrees of forcedAngle.
			if ((transform.rotation.eulerAngles.z + 10) <= forcedAngle || (transform.rotation.eulerAngles.z - 10) >= forcedAngle){

				// With forcedAngle 90 and z at 30, 40 ≤ 90, so the object turns by
				// +angleGain·deltaTime. With z at 95, neither test holds, so it stays put.
				if ((transform.rotation.eulerAngles.z + 10) <= forcedAngle) {
					transform.Rotate(0.0f, 0.0f, angleGain * Time.deltaTime);
				} else if ((transform.rotation.eulerAngles.z - 10) >= forcedAngle) {
					transform.Rotate(0.0f, 0.0f, -angleGain * Time.deltaTime);
				}  
			}

		}

		
	}
}
