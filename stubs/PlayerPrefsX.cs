// Stand-in for PlayerPrefsX, the outside PlayerPrefs helper, which is not in the project: a Vector3 array
// is kept as plain text, x,y,z;x,y,z in the invariant culture, so that it can be written by hand.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetVector3Array(string key, Vector3[] array)
	{
		PlayerPrefs.SetString(key, string.Join(";", array.Select(v => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", v.x, v.y, v.z))));
		return true;
	}

	/// <summary>A missing key gives an empty array.</summary>
	public static Vector3[] GetVector3Array(string key)
	{
		string text = PlayerPrefs.GetString(key);
		return text == "" ? new Vector3[0] : text.Split(';')
			.Select(v => v.Split(',').Select(f => float.Parse(f, CultureInfo.InvariantCulture)).ToArray())
			.Select(f => new Vector3(f[0], f[1], f[2])).ToArray();
	}
}
