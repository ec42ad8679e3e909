// Stand-in for NGUI, the outside widget library, which is not in the project: the widgets that src/
// uses, with a colour and a size and nothing drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	int width = 100;
	int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public Vector2 localSize
	{
		get { return new Vector2(width, height); }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UISprite : UIWidget
{
}

public class UIButton : MonoBehaviour
{
}
