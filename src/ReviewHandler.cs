/*
 * Runs the review screen. ReviewMode saves the current game, clears this handler's planets and
 * respawns planets from the stored "Positions" and "Velocities" arrays. It then raises the UI root
 * so every respawned planet fits in view. Each frame, Update eases the score panel, border opacity
 * and funnel opacity between the review look and the in-game look. Continue and DoNotContinue both
 * fade out the first-run warning menu, and Continue also enters review.
 */
using UnityEngine;

public class ReviewHandler : MonoBehaviour {
    public Transform NGUIRoot;
    public Transform parentPlanet;
    public Transform scores;
    public UIButton reviewButton;
    public GameObject funnel;
    public GameObject wanderers;
    public GameObject nucleus;
    public GameObject helperText;
    public GameObject instructor;
    public GameObject warningMenu;
    public GameObject scoreWarningLabel;

    /// <summary>
    /// Numbers the review planets' names; ClearReviewMode resets it, so each reload starts again at
    /// review_planet:0.
    /// </summary>
    private int reviewPlanetCount = 0;
    /// <summary>
    /// Colour generator state passed by ref to GameManager.GenerateColor; it is never reset here,
    /// so colours keep advancing across reloads.
    /// </summary>
    private float generatedColor = 0.0f;
    private bool showWarning = false;
    public EndGameHandler endGameHandler;
    private float funnelAlpha = 0.35f;
    private float timeLeft = 3.0f;
    FadeController warningMenuFC;
    FadeController scoreWarningFC;

    void Start() {
        showWarning = Singleton<GameManager>.Instance.isFirstRun;

        // Both fade controllers are added to this same object, each bound to one widget; Continue
        // and DoNotContinue use warningMenuFC, so Start must have run first.
        warningMenuFC = gameObject.AddComponent<FadeController>();
        warningMenuFC.SetObject(warningMenu.GetComponent<UIWidget>());

        scoreWarningFC = gameObject.AddComponent<FadeController>();
        scoreWarningFC.SetObject(scoreWarningLabel.GetComponent<UIWidget>());
    }

    void Update() {
        timeLeft -= Time.deltaTime;
        if (timeLeft < 0) {
        }
        // Each value moves a fixed share of its remaining gap per frame; at 60 fps 10*deltaTime is
        // about 0.167, so the funnel alpha goes from 0.35 toward 0.22 by roughly a sixth of the
        // difference each frame.
        if (Singleton<GameManager>.Instance.state == GameManager.State.Review) {
            var newPos = new Vector3(72, -50, 0);
            scores.transform.localPosition = Vector3.Lerp(scores.transform.localPosition, newPos, 10 * Time.deltaTime);
            Singleton<GameManager>.Instance.borderOpacity = Mathf.Lerp(Singleton<GameManager>.Instance.borderOpacity, 0, 15 * Time.deltaTime);
            funnelAlpha = Mathf.Lerp(funnelAlpha, 0.22f, 10 * Time.deltaTime);
            wanderers.SetActive(false);
        }
        else if (Singleton<GameManager>.Instance.state == GameManager.State.InGame) {
            funnelAlpha = Mathf.Lerp(funnelAlpha, 0.35f, 10 * Time.deltaTime);
            wanderers.SetActive(true);
        }
        // Written every frame whatever the state, so outside Review and InGame the last eased
        // alpha is held.
        funnel.GetComponent<FunnelControl>().funnelOpacity = funnelAlpha;
    }

    public void DoNotContinue() {
        showWarning = false;
        warningMenuFC.SetFadeTarget(0.0f, true, 6.0f);
    }

    public void Continue() {
        showWarning = false;
        ReviewMode();
        warningMenuFC.SetFadeTarget(0.0f, true, 6.0f);
    }

    public void ReviewMode() {
        Debug.Log("_" + Singleton<GameManager>.Instance.state.ToString());
        // The special save and the high-score check run before the state switch and before this
        // method clears any planets.
        Singleton<GameManager>.Instance.specialSaver.SpecialSave();
        Debug.Log("here");
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a first play any positive score is
        // saved.
        if (Singleton<GameManager>.Instance.score > PlayerPrefs.GetInt("HighScore")) {
            endGameHandler.SaveHighScore(false);
        }
        Singleton<GameManager>.Instance.state = GameManager.State.Review;
        instructor.gameObject.SetActive(false);
        endGameHandler.QuickClear();
        loadHighScore();
        nucleus.transform.localScale = new Vector3(1, 1, 1);
        // Only the y of NGUIRoot changes; GetBestHeight runs after loadHighScore, so it measures
        // the respawned planets.
        NGUIRoot.transform.position = new Vector3(NGUIRoot.transform.position.x, GetBestHeight(), NGUIRoot.transform.position.z);
        // The helper text shows only while no high score of at least 1 is stored.
        if (PlayerPrefs.GetInt("HighScore") < 1) {
            helperText.SetActive(true);
        }
        else {
            helperText.SetActive(false);
        }
    }

    /// <summary>
    /// Takes the farthest child's distance from the origin d and returns d / tan(fov/2) * 1.05; for
    /// fov 60 and d 10, 10 / 0.577 * 1.05 gives about 18.2. With no children d stays -1 and the
    /// height comes out negative.
    /// </summary>
    private float GetBestHeight() {
        float bestVal = -1;
        for (int i = 0; i < parentPlanet.childCount; i++) {
            var planet = parentPlanet.GetChild(i).transform.position;
            float current = Vector3.Distance(planet, Vector3.zero);
            if (current > bestVal) {
                bestVal = current;
            }
        }


        return (bestVal / Mathf.Tan((Camera.main.fieldOfView * Mathf.PI / 180) / 2.0f)) * 1.05f;

    }
    /// <summary>
    /// Also closes the warning menu and zeroes the shared score before removing every review
    /// planet.
    /// </summary>
    public void ClearReviewMode() {
        DoNotContinue();
        Singleton<GameManager>.Instance.score = 0;
        reviewPlanetCount = 0;
        helperText.SetActive(false);
        for (int i = 0; i < parentPlanet.childCount; i++) {
            Destroy(parentPlanet.GetChild(i).gameObject);
        }
        // Destroy only takes effect at the end of the frame; detaching drops childCount to 0 at
        // once, so the respawned planets and GetBestHeight never see the old ones.
        parentPlanet.DetachChildren();
    }

    private void loadHighScore() {
        ClearReviewMode();
        Vector3[] positions = PlayerPrefsX.GetVector3Array("Positions");
        Vector3[] velocities = PlayerPrefsX.GetVector3Array("Velocities");
        // The two arrays are read as pairs by index, so the velocity array must be at least as
        // long as the position array.
        for (int i = 0; i < positions.Length; ++i) {
            createPlanet(positions[i], velocities[i]);
        }
    }

    private void createPlanet(Vector3 pos, Vector3 dir) {
        // Flattens each planet onto the y = 0 plane before placing it.
        pos.y = 0;
        GameObject newPlanet = Instantiate(Singleton<GameManager>.Instance.prefabPlanet);
        newPlanet.transform.position = pos;
        newPlanet.transform.parent = parentPlanet.transform;
        newPlanet.name = "review_planet:" + reviewPlanetCount;
        newPlanet.GetComponent<Renderer>().material.color = GameManager.GenerateColor(ref generatedColor);
        // Review planets get no collision and orbit the nucleus transform.
        newPlanet.GetComponent<SphereCollider>().enabled = false;
        newPlanet.GetComponent<Force>().lastPosition = pos;
        newPlanet.GetComponent<Force>().centre = nucleus.transform;
        newPlanet.GetComponent<Force>().orbitVelocity = dir;
        newPlanet.GetComponent<TrailRenderer>().material.color = newPlanet.GetComponent<Renderer>().material.color;
        reviewPlanetCount++;

    }
}
