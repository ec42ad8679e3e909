using UnityEngine;

public class SlowRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Swings between -10 and +10 degrees of yaw, one full cycle about every 6.28 s.
        float rotate = Mathf.Sin(Time.time) * 10;
        transform.localEulerAngles = new Vector3(0, rotate, 0);
	}
}
