/*
 * Places an object at a random point and picks a random speed. x and z fall within plus or minus
 * range of the origin, and y within plus or minus range of its current height. SetRange and
 * SetSpeed only affect the next call to Initialise.
 */
using UnityEngine;
using System.Collections.Generic;

public class Wander : MonoBehaviour {

    private float speed;
    private bool shouldWander;

    private List<Vector3> points;
    private Vector3[] smoothedPoints;
    private int pointIndex;

    private Vector2 speedRange = new Vector2(0.005f, 0.15f);
    private Vector3 range = new Vector3(40f, 40f, 40f);
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void Initialise() {
        transform.position = new Vector3(UnityEngine.Random.Range(-range.x, range.x), transform.position.y + UnityEngine.Random.Range(-range.y, range.y), UnityEngine.Random.Range(-range.z, range.z));
        // Float Random.Range includes both ends, so the speed falls anywhere from 0.005 to 0.15 by
        // default.
        speed = UnityEngine.Random.Range(speedRange.x, speedRange.y);
        shouldWander = true;
    }

    public void SetRange(Vector3 r) {
        range = r;
    }

    public void SetSpeed(Vector2 sr) {
        speedRange = sr;
    }
}
