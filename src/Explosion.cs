using UnityEngine;

public class Explosion : MonoBehaviour {

	public void Explode(Vector3 at)
	{
		// at is taken as a local position, relative to any parent.
		transform.localPosition = at;
		GetComponent<Renderer>().enabled = true;
	}
}
