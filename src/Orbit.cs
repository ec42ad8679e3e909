/*
 * Holds a start position, direction and force recorded for one orbit.
 */
using UnityEngine;

public class Orbit {

	public Vector3 startPosition; 
	public Vector3 dir; 
	public float force; 

	public Orbit(Vector3 s, Vector3 d, float f){
		startPosition = s;
		dir = d;
		force = f;
	}
}
