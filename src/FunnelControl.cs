/*
 * Start tints MatToShift through GameManager.ColorFromHSV, using the shared colour index and
 * funnelOpacity. Update scrolls the texture at uvAnimationRate per second while the renderer is
 * enabled, and spins the object about Y at the shared funnelRotationSpeed.
 */
using UnityEngine;

public class FunnelControl : MonoBehaviour {
	public Material MatToShift;
	public Texture TextToShift;
	public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
	public Vector2 uvEndAnimationSpeed = new Vector2(-5.0f, -10.0f);
	public float funnelOpacity = 0.35f;

	Vector2 uvOffset = Vector2.zero;

	void Start() {
		if (MatToShift != null) {
			MatToShift.color = GameManager.ColorFromHSV(Singleton<GameManager>.Instance.colorIndex, 0.75f, funnelOpacity, 1f);
		}

	}

	void Update() 
	{
		//Texture Scroll
		uvOffset += (uvAnimationRate * Time.deltaTime);
		// Mathf.Repeat keeps each offset in [0,1), so 1.3 becomes 0.3 and the tiled texture looks
		// the same.
		uvOffset = new Vector2 (Mathf.Repeat (uvOffset.x, 1f), Mathf.Repeat (uvOffset.y, 1f));

		if (this.GetComponent<Renderer>().enabled == true)
		{
			MatToShift.mainTextureOffset = uvOffset;
		}

		//Texture rotating
		this.gameObject.transform.eulerAngles = new Vector3 (this.gameObject.transform.eulerAngles.x, this.gameObject.transform.eulerAngles.y + Singleton<GameManager>.Instance.funnelRotationSpeed * Time.deltaTime, this.gameObject.transform.eulerAngles.z);
	}
}
