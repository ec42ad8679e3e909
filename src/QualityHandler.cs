/*
 * Switches between a high and a low quality look, saved in PlayerPrefs under "Quality". High
 * enables every renderer under wanderingParticles and low disables them. Both set the label
 * texture and keep the funnel active. Start restores the saved setting and treats anything but
 * "HIGH" as low.
 */
using UnityEngine;

public class QualityHandler : MonoBehaviour {

	public GameObject cameraHQ; 
	public GameObject cameraLQ; 
	public GameObject wanderingParticles; 
	public GameObject funnel; 

	public UITexture label; 
	public Texture high;
	public Texture low;

	private int qualityCycle = 1;

	// Use this for initialization
	void Start () {

		if(PlayerPrefs.GetString("Quality") == "HIGH"){
			HighQuality();
		}else{
			LowQuality();
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void toggleQuality(){
		// Flips between 0 and 1. LowQuality and HighQuality also set qualityCycle, so it stays in
		// step with the setting they apply.
		qualityCycle = (qualityCycle + 1) % 2; 

		Debug.Log(qualityCycle);

		switch(qualityCycle){
			case 0: LowQuality(); break; 
			case 1: HighQuality(); break; 
		}

	}

	void LowQuality(){
		qualityCycle = 0;
		PlayerPrefs.SetString("Quality", "LOW"); 
		PlayerPrefs.Save(); 
		label.mainTexture = low; 
		SetActiveAllChildren(false);
		funnel.SetActive(true);
    }


	void HighQuality(){
		qualityCycle = 1; 
		PlayerPrefs.SetString("Quality", "HIGH"); 
		PlayerPrefs.Save(); 
		label.mainTexture = high;    
		SetActiveAllChildren(true);
		funnel.SetActive(true);
    }

	void MediumQuality(){
		funnel.SetActive(true);
    }

    void SetActiveAllChildren(bool state){
		Renderer[] renderers = wanderingParticles.GetComponentsInChildren<Renderer>();
 
		for (int i = 0; i < renderers.Length; i++){
			renderers[i].enabled = state; 
		}
		
	}
}
