using UnityEngine;

public class ShowFPS : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnGUI() {
        // smoothDeltaTime is averaged, so the reading is steady. A 0.016 s frame shows 62.5.
        string text = ( 1 / Time.smoothDeltaTime ).ToString();
        GUI.Label(new Rect(25, Screen.height - 25, 100, 100), "FPS: " + text);
    }
}
