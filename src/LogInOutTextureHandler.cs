using UnityEngine;

/// <summary>
/// Shows the sign-in state on the button's texture.
/// </summary>
public class LogInOutTextureHandler : MonoBehaviour {

	public Texture loggedIn;
	public Texture loggedOut;
	public Texture processing;

	public void Login()
	{
		GetComponent<UITexture>().mainTexture = loggedIn;
	}

	public void Logout()
	{
		GetComponent<UITexture>().mainTexture = loggedOut;
	}

	public void Processing()
	{
		GetComponent<UITexture>().mainTexture = processing;
	}
}
