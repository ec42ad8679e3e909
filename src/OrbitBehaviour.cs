/*
 * Each frame, pulls velocity toward centerPosition in proportion to distance, then moves the
 * object by that velocity.
 */
using UnityEngine;

public class OrbitBehaviour : MonoBehaviour {
	public Vector3 pVelocity = Vector3.right;
	public float pGravity = 1.0f;
	public Vector3 centerPosition = Vector3.zero;

	// Update is called once per frame
	void Update () {
		doVelocityMove();
	}

	public void doVelocityMove(){
		pVelocity += (centerPosition - transform.position) * Time.deltaTime;
		transform.position += pVelocity * Time.deltaTime;
	}
}
