/*
 * Makes the score glow flash whenever the shared score changes during play. Each change fades the
 * glow up, then after 0.2 seconds fades it back out. Outside InGame the remembered score is reset
 * to 0, so returning to play with a score of 0 gives no flash.
 */
using UnityEngine;

public class ScoreFlash : MonoBehaviour {

    public UISprite glow;

    FadeController flash;
    private int currentScore = 0;
    private bool timing = false;
    private float timeLeft = 0.2f;
	// Use this for initialization
	void Start () {
        flash = gameObject.AddComponent<FadeController>();
        flash.SetObject(glow);
	}
	
	// Update is called once per frame
	void Update () {

        if (Singleton<GameManager>.Instance.state == GameManager.State.InGame) {
            if (currentScore != Singleton<GameManager>.Instance.score) {
                currentScore = Singleton<GameManager>.Instance.score;
                Debug.Log("Now");
                flash.SetFadeTarget(1.0f, false, 12.0f);
                Debug.Log("Failed");
                // A new change restarts the full 0.2 s, so rapid scoring keeps the glow lit.
                timeLeft = 0.2f;
                timing = true;
            }
        }
        else {
            currentScore = 0;
        }
        if (timing) {
            timeLeft -= Time.deltaTime;
            if (timeLeft < 0) {
                flash.SetFadeTarget(0.0f, true, 12.0f);
                // Clearing timing stops the countdown until the next score change.
                timeLeft = 0;
                timing = false;
            }
        }
	}
}
