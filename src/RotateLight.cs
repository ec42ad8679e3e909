using UnityEngine;

public class RotateLight : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Adds one degree of yaw per frame, so speed follows frame rate: 60 degrees a second at 60
        // fps.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + 1, transform.localEulerAngles.z);
	}
}
