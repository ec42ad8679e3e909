/*
 * Jiggles the object around its starting local position, easing toward a random X/Z offset and
 * swinging back and forth.
 */
using UnityEngine;

public class NucleusShake : MonoBehaviour {
	Vector3 startPos;

	float shakeX;
	float shakeZ;
	float speed = 20;
	float amount = 0.04f; 

	// Use this for initialization
	void Start () {
		 startPos = transform.localPosition; 
		shakeX = Random.Range(-amount, amount);
		shakeZ = Random.Range(-amount, amount);
	}
	
	// Update is called once per frame
	void Update () {

		transform.localPosition = Vector3.Lerp(transform.localPosition, startPos + new Vector3(shakeX, 0, shakeZ), Time.deltaTime * speed); 

		// Once within 0.005 of the target, negating both offsets sends it toward the mirrored
		// point.
		if(Vector3.Distance(transform.localPosition, new Vector3(shakeX + startPos.x, startPos.y, shakeZ + startPos.z)) < 0.005f){
			shakeX *= -1;
			shakeZ *= -1;
		}

	}

	void FixedUpdate(){
	}
}
