/*
 * Pulses a widget's grey level as sin(time * fadeSpeed) * amplitude + offset, at a fixed alpha.
 * With the defaults the level swings between 0.5 and 1.5. When the pulse is tied to a state, other
 * states leave the last colour in place.
 */
using UnityEngine;

public class TextPulse : MonoBehaviour {

    public GameManager.State stateToPulse;
    public bool ifStateReliant = true;
    public float alpha = 1.0f;
    public float fadeSpeed = 5.0f;
    public float amplitude = 0.5f;
    public float offset = 1.0f;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        if (ifStateReliant) {
            if (Singleton<GameManager>.Instance.state == stateToPulse) {
                float color = (Mathf.Sin(Time.time * fadeSpeed) * amplitude) + offset;
                GetComponent<UIWidget>().color = new Color(color, color, color, alpha);
            }
        }
        else {
            float color = (Mathf.Sin(Time.time * fadeSpeed) * amplitude) + offset;
            GetComponent<UIWidget>().color = new Color(color, color, color, alpha);
        }
	}
}
