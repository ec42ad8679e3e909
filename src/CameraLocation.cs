using UnityEngine;

/// <summary>
/// On the UI root that carries the camera: its height follows the number of planets.
/// </summary>
public class CameraLocation : MonoBehaviour {

	// At this height the camera's 60 degree view keeps an empty board's boarderDistance at 4.
	public float startHeight = 6.928203f;
	public float heightPerPlanet = 0.2f;

	public void SetManualHeight(int planets)
	{
		transform.position = new Vector3(transform.position.x, startHeight + heightPerPlanet * planets, transform.position.z);
	}

	/// <summary>
	/// The radius that the main camera sees at this height: the inverse of ReviewHandler.GetBestHeight.
	/// </summary>
	public void MaintainBoundaryDistance()
	{
		Singleton<GameManager>.Instance.boarderDistance = transform.position.y * Mathf.Tan((Camera.main.fieldOfView * Mathf.PI / 180) / 2.0f);
	}
}
