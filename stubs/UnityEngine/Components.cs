// Stand-in for the Unity engine, which is not on this machine: the built-in components and assets that
// src/ uses. The renderer's part is plain: GL and GUI keep what was drawn in the last frame, so that a
// caller can read it; nothing reaches a screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = new Color(1, 1, 1, 1);
		public Vector2 mainTextureOffset;

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader.name;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
		}

		public void SetInt(string property, int value)
		{
		}

		public bool SetPass(int pass) => true;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;

		// Each copy gets a material of its own.
		internal override Component CloneFor(GameObject owner)
		{
			Renderer r = (Renderer)base.CloneFor(owner);
			r.material = material == null ? null : new Material(material);
			return r;
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collision
	{
		public Transform transform;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
	}

	public static class GL
	{
		public const int LINES = 1;
		/// <summary>Not in the engine: the vertices drawn in the last frame, each with its colour.</summary>
		public static readonly List<(Vector3 vertex, Color color)> vertices = new List<(Vector3, Color)>();
		static Color current = new Color(1, 1, 1, 1);

		public static void PushMatrix()
		{
		}

		public static void PopMatrix()
		{
		}

		public static void MultMatrix(Matrix4x4 m)
		{
		}

		public static void Begin(int mode)
		{
		}

		public static void End()
		{
		}

		public static void Color(Color c) => current = c;
		public static void Vertex3(float x, float y, float z) => vertices.Add((new Vector3(x, y, z), current));
	}

	public static class GUI
	{
		/// <summary>Not in the engine: the labels drawn in the last frame.</summary>
		public static readonly List<string> labels = new List<string>();

		public static void Label(Rect position, string text) => labels.Add(text);
	}
}
