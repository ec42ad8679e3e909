/*
 * Mutes or unmutes one audio source and swaps the button texture to match. The choice is stored
 * under the "sound" key. At start only the exact value "mute" starts muted. A missing key reads as
 * an empty string, so a fresh install plays sound.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public UITexture label;
    public Texture full;
    public Texture mute;
    public AudioSource audioSource;

    private bool isMute = false;

	// Use this for initialization
	void Start () {
        string state = PlayerPrefs.GetString("sound");
        if (state != "mute") {
            audioSource.mute = false;
            label.mainTexture = full;
            isMute = false;
        }
        else
        {
            audioSource.mute = true;
            label.mainTexture = mute;
            isMute = true;
        }
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Flips all three of mute flag, texture and stored value together, so the on-screen icon and
    /// the saved setting stay in step.
    /// </summary>
    public void ChangeSound() {
        if (isMute) {
            audioSource.mute = false;
            label.mainTexture = full;
            isMute = false;
            PlayerPrefs.SetString("sound", "full");
        }
        else {
            audioSource.mute = true;
            label.mainTexture = mute;
            isMute = true;
            PlayerPrefs.SetString("sound", "mute");
            
        }
    }
}
