using UnityEngine;
using System.Collections.Generic;

public class OrbitManager : MonoBehaviour {

	/// <summary>
	/// The list starts empty, and this class never adds to it.
	/// </summary>
	public List<Orbit> successFullOrbits = new List<Orbit>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
