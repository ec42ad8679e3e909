using UnityEngine;

public class GameManager : MonoBehaviour {

	public enum State { Start, InGame, EndGame, Review };
	public State state = State.Start;

	public int score;
	public bool checkAcheivement;
	public int strength;
	public bool killForces;
	public bool isFirstRun;
	public bool succeededFirstTime;
	public float borderOpacity;
	// The hue of the funnel's tint, 0..1.
	public float colorIndex = 0.55f;
	// Degrees a second.
	public float funnelRotationSpeed = 5f;
	public float boarderDistance = 4f;
	public GameObject prefabPlanet;
	public SpecialSaving specialSaver;

	public void EndGame()
	{
		state = State.EndGame;
	}

	/// <summary>
	/// Hue, saturation and value, each 0..1, and alpha to a Color.
	/// </summary>
	public static Color ColorFromHSV(float h, float s, float v, float a)
	{
		float sector = Mathf.Repeat(h, 1f) * 6f;
		int i = (int)Mathf.Floor(sector);
		float f = sector - i;
		float p = v * (1f - s);
		float q = v * (1f - s * f);
		float t = v * (1f - s * (1f - f));
		switch (i)
		{
			case 0: return new Color(v, t, p, a);
			case 1: return new Color(q, v, p, a);
			case 2: return new Color(p, v, t, a);
			case 3: return new Color(p, q, v, a);
			case 4: return new Color(t, p, v, a);
			default: return new Color(v, p, q, a);
		}
	}

	/// <summary>
	/// Moves the hue on by the golden ratio's fraction, so that each call gives a colour of its own.
	/// </summary>
	public static Color GenerateColor(ref float hue)
	{
		hue = Mathf.Repeat(hue + 0.618034f, 1f);
		return ColorFromHSV(hue, 0.75f, 0.95f, 1f);
	}
}
