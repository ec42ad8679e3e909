using UnityEngine;

/// <summary>
/// The one T in the scene. It is found again once the kept one is destroyed.
/// </summary>
public class Singleton<T> where T : MonoBehaviour {

	static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = Object.FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
