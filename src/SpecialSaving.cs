/*
 * Stores each child planet's position and orbit velocity in PlayerPrefsX arrays and rebuilds the
 * planets from them when the scene starts. On quit it always writes the arrays, but flushes
 * PlayerPrefs to disk only in InGame; on pause it does both only in InGame. ClearSpecial deletes
 * the two keys.
 */
using UnityEngine;

/**
 * Main purpose - to act as persistent data so we can save between scenes...
 * 
 */
public class SpecialSaving : MonoBehaviour {

    public Transform parentPlanet;

    private float generatedColor = 0.0f;
	// Use this for initialization
	void Start () {
        SpecialLoad();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SpecialSave() {
        // With no planets it returns early and leaves the previous save untouched.
        if (parentPlanet.childCount == 0) {
            return;
        }
        // Positions and velocities share one index per child, and SpecialLoad reads them back as
        // pairs in that order.
        Vector3[] positions = new Vector3[parentPlanet.childCount];
        Vector3[] velocities = new Vector3[parentPlanet.childCount];
        for (int i = 0; i < parentPlanet.childCount; i++) {
            Vector3 pos = parentPlanet.GetChild(i).transform.position;
            Vector3 dir = parentPlanet.GetChild(i).GetComponent<Force>().orbitVelocity;
            positions[i] = pos;
            velocities[i] = dir;
        }

        PlayerPrefsX.SetVector3Array("Special_Positions", positions);
        PlayerPrefsX.SetVector3Array("Special_Velocities", velocities);
    }

    public void SpecialLoad() {
        Debug.Log("_" + Singleton<GameManager>.Instance.state.ToString());
        if (PlayerPrefsX.GetVector3Array("Special_Positions") == null) {
            return;
        }
        Vector3[] positions = PlayerPrefsX.GetVector3Array("Special_Positions");
        Vector3[] velocities = PlayerPrefsX.GetVector3Array("Special_Velocities");
        // The restored score is the planet count, so five saved planets give a score of 5, and the
        // camera height is set from the same count.
        Singleton<GameManager>.Instance.score = positions.Length;
        GameObject.FindGameObjectWithTag("UIROOT").GetComponent<CameraLocation>().SetManualHeight(positions.Length);
        GameObject.FindGameObjectWithTag("UIROOT").GetComponent<CameraLocation>().MaintainBoundaryDistance();
		
        for (int i = 0; i < positions.Length; ++i) {
            createPlanet(positions[i], velocities[i], i);
        }
    }

    public void ClearSpecial() {
        Debug.Log("Clearing");
        PlayerPrefs.DeleteKey("Special_Positions");
        PlayerPrefs.DeleteKey("Special_Velocities");
        PlayerPrefs.Save();
    }

    private void createPlanet(Vector3 pos, Vector3 dir, int count) {
        // Restored planets are flattened to y = 0 and keep collision on, unlike review planets.
        pos.y = 0;
        GameObject newPlanet = Instantiate(Singleton<GameManager>.Instance.prefabPlanet);
        newPlanet.transform.position = pos;
        newPlanet.transform.parent = parentPlanet.transform;
        newPlanet.name = "planet:" + count;
        newPlanet.GetComponent<Renderer>().material.color = GameManager.GenerateColor(ref generatedColor);
        newPlanet.GetComponent<SphereCollider>().enabled = true;
        newPlanet.GetComponent<Force>().lastPosition = pos;
        // Restored planets orbit the parent transform itself and are marked orbitComplete.
        newPlanet.GetComponent<Force>().centre = parentPlanet;
        newPlanet.GetComponent<Force>().orbitVelocity = dir;
        newPlanet.GetComponent<Force>().orbitComplete = true;
        newPlanet.GetComponent<TrailRenderer>().material.color = newPlanet.GetComponent<Renderer>().material.color;

    }

    void OnApplicationQuit() {
        Debug.Log("Application Quit");
        SpecialSave();
        // SpecialSave runs whatever the state, but the write reaches disk here only in InGame.
        if (Singleton<GameManager>.Instance.state == GameManager.State.InGame) {
            PlayerPrefs.Save();
        }
    }
    void OnApplicationPause() {
        Debug.Log("Application Paused");
        if (Singleton<GameManager>.Instance.state == GameManager.State.InGame) {
            SpecialSave();
            PlayerPrefs.Save();
        }
    }
}
