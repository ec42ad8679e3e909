using UnityEngine;

public class EndGameHandler : MonoBehaviour {

	public Transform parentPlanet;

	/// <summary>
	/// Keeps the score as "HighScore" and the planets in play as "Positions" and "Velocities", the
	/// best layout that ReviewHandler reads back. With save, PlayerPrefs are written at once.
	/// </summary>
	public void SaveHighScore(bool save)
	{
		PlayerPrefs.SetInt("HighScore", Singleton<GameManager>.Instance.score);
		Vector3[] positions = new Vector3[parentPlanet.childCount];
		Vector3[] velocities = new Vector3[parentPlanet.childCount];
		for (int i = 0; i < parentPlanet.childCount; i++) {
			positions[i] = parentPlanet.GetChild(i).position;
			velocities[i] = parentPlanet.GetChild(i).GetComponent<Force>().orbitVelocity;
		}
		PlayerPrefsX.SetVector3Array("Positions", positions);
		PlayerPrefsX.SetVector3Array("Velocities", velocities);
		if (save) {
			PlayerPrefs.Save();
		}
	}

	public void QuickClear()
	{
		for (int i = 0; i < parentPlanet.childCount; i++) {
			Destroy(parentPlanet.GetChild(i).gameObject);
		}
	}
}
