/*
 * Drives the title-to-game transition. Awake optionally wipes all prefs, then decides first-run
 * and login flags from stored strings. Start sets up the title look: a 512-pixel logo with a
 * full-screen collider, no border, and the nucleus lowered by 200. StartGame switches Start to
 * InGame once. From then on Update shrinks the logo, fades the start text, grows the border toward
 * 642 and pulls the nucleus to the origin, all easing frame by frame.
 */
using UnityEngine;

public class StartGameHandler : MonoBehaviour {
    public GameObject logo;
    public GameObject startText;
    public GameObject scores;
    public UIButton thisButton;
    public UITexture borderTex;
    public Transform TexParentLocation;
    public Transform ScoreParentLocation;
    public Transform nucleus;
    public bool wipeInfo = false;
    public float animationSpeed = 10.0f;

    private bool lerpLogo = false;

    private int newSize = 512;

    void Awake()
    {
        if (wipeInfo)
        {
            PlayerPrefs.DeleteAll();
        }
        Debug.Log(PlayerPrefs.GetString("FirstRun"));
        // A missing key reads as an empty string, so a fresh install counts as a first run. The
        // key is then set to "firstRunOver", so later launches take the else branch.
        if (PlayerPrefs.GetString("FirstRun") == "false" || PlayerPrefs.GetString("FirstRun") == string.Empty) {
            Singleton<GameManager>.Instance.isFirstRun = true;
            PlayerPrefs.SetString("FirstRun", "firstRunOver");
            PlayerPrefs.SetString("Quality", "HIGH");
        }
        else {
            Singleton<GameManager>.Instance.isFirstRun = false;
        }

        // Only the exact string "true" sets the flag; anything else, including a missing key,
        // clears it.
        if (PlayerPrefs.GetString("FirstTimeLoginSucceeded") == "true") {
            Singleton<GameManager>.Instance.succeededFirstTime = true;
        }
        else {
            Singleton<GameManager>.Instance.succeededFirstTime = false;
        }
        // Flushes the values written above to disk straight away.
        PlayerPrefs.Save();
    }

    void Start() {
        // Shifts the score panel 150 units left of its placed position.
        scores.transform.localPosition = new Vector3(scores.transform.localPosition.x - 150, scores.transform.localPosition.y, 0);
        Singleton<GameManager>.Instance.borderOpacity = 0;
        logo.GetComponent<UITexture>().SetDimensions(newSize, newSize);
        // The logo collider covers the whole screen while on the title, and is shrunk to the
        // logo's size once it starts animating.
        logo.GetComponent<BoxCollider>().size = new Vector3(Screen.width, Screen.height, 0);
        borderTex.SetDimensions(0, 0);
        nucleus.localPosition = new Vector3(0.0f, -200.0f, 0.0f);
        startText.SetActive(true);
    }


    void Update() {
        
        if (Singleton<GameManager>.Instance.state == GameManager.State.InGame) {
            if (lerpLogo) {
                // At 60 fps and animationSpeed 10 the factor is about 0.167, so 512 becomes
                // round(426.7) = 427 on the first frame.
                newSize = Mathf.RoundToInt(Mathf.Lerp(newSize, 0, animationSpeed * Time.deltaTime));
                logo.GetComponent<UITexture>().SetDimensions(newSize, newSize);
                nucleus.position = Vector3.Lerp(nucleus.position, new Vector3(0, 0, 0), 50 * Time.deltaTime);
                var graphicSize = logo.GetComponent<UITexture>().localSize;
                logo.GetComponent<BoxCollider>().size = new Vector3(graphicSize.x, graphicSize.y, 0);
            }

            float newAlpha = Mathf.Lerp(startText.GetComponent<UIWidget>().color.a, 0, Time.deltaTime * animationSpeed);
            startText.GetComponent<UIWidget>().color = new Color(startText.GetComponent<UIWidget>().color.r, startText.GetComponent<UIWidget>().color.g, startText.GetComponent<UIWidget>().color.b, newAlpha);
            float borderSize = Mathf.Lerp(borderTex.localSize.x, 642, animationSpeed * Time.deltaTime);
            // Adding 0.5 and flooring rounds the eased size to the nearest whole pixel.
            borderTex.SetDimensions((int)Mathf.Floor(borderSize + 0.5f), (int)Mathf.Floor(borderSize + 0.5f));
        }
        if (Singleton<GameManager>.Instance.state == GameManager.State.Start) {
        }
    }

    public void StartGame() {
        // Acts only from the Start state, so later presses do nothing.
        if (Singleton<GameManager>.Instance.state == GameManager.State.Start) {
            lerpLogo = true;
            Singleton<GameManager>.Instance.state = GameManager.State.InGame;
            if (Singleton<GameManager>.Instance.isFirstRun) {
            }
        }
    }
}
