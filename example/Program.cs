// The start: plays the engine's part. It builds the scene in code, runs frames and takes the commands
// typed on standard input, one a line (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// With no argument the PlayerPrefs are kept in playerprefs.txt in the working directory.
		BuildScene(args.Length > 0 ? args[0] : "playerprefs.txt");
		// The loop ends only after "quit" has run and its status line has been printed.
		for (string line = ""; line != "quit"; )
		{
			// The end of input counts as "quit", so piped commands stop cleanly.
			line = (Console.ReadLine() ?? "quit").Trim();
			Console.WriteLine(Execute(line));
		}
	}

	/// <summary>Runs one command and gives the line that the program prints after it.</summary>
	public static string Execute(string line)
	{
		// Runs of spaces give no empty words, so a blank line yields no words and falls to the
		// null case, which still prints the status.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w.FirstOrDefault())
			{
				case "frames":
					// A missing count throws and comes back as an error line; zero or a negative
					// count runs no frames.
					for (int i = int.Parse(w[1]); i > 0; i--)
					{
						PlayerLoop.Frame();
					}
					break;
				case "tap":
				case "show":
					// A name may hold spaces: the longest run of words that names an object is taken.
					int n = Enumerable.Range(2, w.Length - 1).LastOrDefault(k => GameObject.Find(string.Join(" ", w[1..k])) != null);
					GameObject target = Find(n == 0 ? w[1] : string.Join(" ", w[1..n]));
					if (w[0] == "show")
					{
						Show(target);
					}
					else
					{
						// The word after the name is the method and every word after it is an
						// argument; a tap with no method word fails on w[n].
						Tap(target, w[n], w[(n + 1)..]);
					}
					break;
				case "planet":
					// Four numbers in the order x z vx vz; fewer throw in AddPlanet and extra ones
					// are ignored.
					AddPlanet(w.Skip(1).Select(Number).ToArray());
					break;
				case "pause":
					PlayerLoop.Pause();
					break;
				case "quit":
					PlayerLoop.Quit();
					break;
				case null:
					break;
				default:
					// Returned without the status line, as are errors.
					return "unknown command: " + line;
			}
		}
		catch (Exception e)
		{
			// Any failure, including one thrown inside a tapped method, prints as one line, and
			// that command prints no status line.
			return "error: " + e.Message;
		}
		GameManager game = Singleton<GameManager>.Instance;
		return "state " + game.state + " score " + game.score + " planets " + Find("Planets").transform.childCount + " HighScore " + PlayerPrefs.GetInt("HighScore");
	}

	/// <summary>
	/// Throws rather than giving null, so a wrong name ends as "error: no object …" and not as a
	/// NullReferenceException further on.
	/// </summary>
	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);
	/// <summary>
	/// Invariant culture, so "2.5" parses the same on machines whose locale writes a decimal comma.
	/// </summary>
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	// As the button bound to the method would call it; the destroys it asks for are carried out after.
	static void Tap(GameObject target, string method, string[] args)
	{
		foreach (MonoBehaviour c in target.GetComponents<MonoBehaviour>())
		{
			// Components are searched in the order they were added; the first public method with
			// this name and this many parameters is taken.
			MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m != null)
			{
				// DoNotWrapExceptions lets the method's own message reach the "error:" line
				// instead of a TargetInvocationException.
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Select((p, i) => Argument(args[i], p.ParameterType)).ToArray(), null);
				PlayerLoop.Flush();
				return;
			}
		}
		// Also thrown when the method exists but takes a different number of arguments.
		throw new ArgumentException("no public " + method + " on " + target.name);
	}

	static object Argument(string s, Type type)
	{
		// A vector is one word of comma-separated numbers with no spaces, e.g. "1,2,3", since
		// spaces split words.
		float[] v = type == typeof(Vector3) || type == typeof(Vector2) ? s.Split(',').Select(Number).ToArray() : null;
		// Other types go through Convert.ChangeType, so "false" becomes a bool and "3" an int.
		return type == typeof(Vector3) ? new Vector3(v[0], v[1], v[2]) : type == typeof(Vector2) ? new Vector2(v[0], v[1]) : Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
	}

	// Stands in for the launching code, which is not among the project's files.
	static void AddPlanet(float[] a)
	{
		Transform planets = Find("Planets").transform;
		// The prefab sits under the inactive Prefabs object, but the copy has no parent, so it is
		// active from the start.
		GameObject planet = UnityEngine.Object.Instantiate(Singleton<GameManager>.Instance.prefabPlanet);
		planet.transform.position = new Vector3(a[0], 0, a[1]);
		// The position is set first: the parent setter keeps the world position, so the planet
		// stays at (a[0], 0, a[1]).
		planet.transform.parent = planets;
		planet.GetComponent<Force>().centre = planets;
		planet.GetComponent<Force>().orbitVelocity = new Vector3(a[2], 0, a[3]);
	}

	static void Show(GameObject target)
	{
		Console.WriteLine(target.name + (target.activeSelf ? " active" : " inactive") + " at " + target.transform.position);
		foreach (Component c in target.GetComponents<Component>())
		{
			// Stops at the engine base classes, so engine members such as enabled and gameObject
			// are left out, while the game's inherited fields are printed.
			for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MemberInfo m in t.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(m => m is FieldInfo || m is PropertyInfo))
				{
					Console.WriteLine("  " + c.GetType().Name + "." + m.Name + " = " + Text(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c)));
				}
			}
		}
	}

	static string Text(object value)
	{
		// A destroyed engine object counts as null under the engine's rule and prints "null", not
		// the name it had.
		if (value == null || value is UnityEngine.Object o && !o)
		{
			return "null";
		}
		if (value is UnityEngine.Object named)
		{
			return named.name;
		}
		// A string is IEnumerable of char, so it is left out here to print whole.
		if (value is IEnumerable list && !(value is string))
		{
			return "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]";
		}
		return Convert.ToString(value, CultureInfo.InvariantCulture) ?? "null";
	}

	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		if (parent != null)
		{
			g.transform.parent = parent.transform;
		}
		return g;
	}

	/// <summary>
	/// Each texture is named for its use, so tests can tell by name which one a widget shows.
	/// </summary>
	static Texture Blank(string use) => new Texture { name = use };
	static Material Paint(string use) => new Material(Shader.Find(use));

	/// <summary>
	/// Builds the scene on an empty engine, with the PlayerPrefs kept in prefsFile, as the engine would
	/// load it: each component's fields set before its first message.
	/// </summary>
	public static void BuildScene(string prefsFile)
	{
		// BuildScene runs again in the same process on each launch, and GameObject.Find takes the
		// first object of a name, so nothing from an earlier build may remain.
		PlayerLoop.Reset();
		PlayerPrefs.Open(prefsFile);
		GameManager game = Make("GameManager").AddComponent<GameManager>();

		GameObject prefabs = Make("Prefabs");
		// Inactive, so the template planet is neither a child of Planets nor among the active
		// objects that FindGameObjectWithTag and FindObjectOfType see.
		prefabs.SetActive(false);
		GameObject planet = Make("Planet", prefabs);
		planet.AddComponent<Renderer>().material = Paint("planet");
		planet.AddComponent<TrailRenderer>().material = Paint("trail");
		planet.AddComponent<SphereCollider>();
		planet.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		planet.AddComponent<Force>();
		game.prefabPlanet = planet;

		GameObject uiRoot = Make("UI Root", null, "UIROOT");
		uiRoot.AddComponent<CameraLocation>();
		GameObject camera = Make("Camera", uiRoot, "MainCamera");
		camera.AddComponent<Camera>();
		GameObject planets = Make("Planets", null, "PARENT");
		Explosion explosion = Make("Explosion", null, "EXPLOSION").AddComponent<Explosion>();
		// Starts hidden; Explode shows it, which the tests read as the round having ended.
		explosion.gameObject.AddComponent<Renderer>().enabled = false;
		GameObject nucleus = Make("Nucleus");
		Make("Core", nucleus).AddComponent<NucleusShake>();

		GameObject logo = Make("Logo");
		logo.AddComponent<UITexture>().mainTexture = Blank("logo");
		logo.AddComponent<BoxCollider>();
		UIButton logoButton = logo.AddComponent<UIButton>();
		GameObject startText = Make("StartText");
		startText.AddComponent<UIWidget>();
		startText.AddComponent<TextPulse>();
		GameObject scores = Make("Scores");
		UITexture border = Make("Border").AddComponent<UITexture>();
		border.mainTexture = Blank("border");
		StartGameHandler start = Make("StartGame").AddComponent<StartGameHandler>();
		start.logo = logo;
		start.startText = startText;
		start.scores = scores;
		start.thisButton = logoButton;
		start.borderTex = border;
		start.nucleus = nucleus.transform;

		GameObject funnel = Make("Funnel");
		Renderer funnelRenderer = funnel.AddComponent<Renderer>();
		funnelRenderer.material = Paint("funnel");
		funnel.AddComponent<FunnelControl>().MatToShift = funnelRenderer.material;

		GameObject wanderers = Make("Wanderers");
		wanderers.AddComponent<ParticleScaling>();
		for (int i = 1; i <= 3; i++)
		{
			GameObject wanderer = Make("Wanderer" + i, wanderers);
			wanderer.AddComponent<Renderer>().material = Paint("particle");
			wanderer.AddComponent<Wander>();
		}
		GameObject helperText = Make("HelperText");
		// Hidden at start; a review with no best layout shows it.
		helperText.SetActive(false);
		GameObject instructor = Make("Instructor");
		GameObject warningMenu = Make("WarningMenu");
		warningMenu.AddComponent<UIWidget>();
		GameObject scoreWarning = Make("ScoreWarning");
		scoreWarning.AddComponent<UIWidget>();

		EndGameHandler endGame = Make("EndGame").AddComponent<EndGameHandler>();
		endGame.parentPlanet = planets.transform;
		ReviewHandler review = Make("Review").AddComponent<ReviewHandler>();
		review.NGUIRoot = uiRoot.transform;
		review.parentPlanet = planets.transform;
		review.scores = scores.transform;
		review.reviewButton = logoButton;
		review.funnel = funnel;
		review.wanderers = wanderers;
		review.nucleus = nucleus;
		review.helperText = helperText;
		review.instructor = instructor;
		review.warningMenu = warningMenu;
		review.scoreWarningLabel = scoreWarning;
		review.endGameHandler = endGame;

		UISprite glow = Make("Glow").AddComponent<UISprite>();
		// Starts invisible and inactive, the state that the score flash returns it to.
		glow.alpha = 0;
		glow.gameObject.SetActive(false);
		Make("ScoreFlash").AddComponent<ScoreFlash>().glow = glow;

		GameObject signIn = Make("SignIn");
		UITexture signInTexture = signIn.AddComponent<UITexture>();
		LogInOutTextureHandler logInOut = signIn.AddComponent<LogInOutTextureHandler>();
		signInTexture.mainTexture = Blank("sign in");
		logInOut.loggedIn = Blank("signed in");
		logInOut.loggedOut = Blank("signed out");
		logInOut.processing = Blank("signing in");
		UITexture processing = Make("Processing").AddComponent<UITexture>();
		processing.gameObject.SetActive(false);
		GPGManager gpg = Make("GPG").AddComponent<GPGManager>();
		gpg.processingIndicatorIcon = processing;
		gpg.logInOutTextureHandler = logInOut;
		gpg.acheivements = new List<string> {
			GPGSIds.achievement_double_digits, GPGSIds.achievement_cross_bones, GPGSIds.achievement_fist_bump,
			GPGSIds.achievement_tin_soldier, GPGSIds.achievement_magnetic, GPGSIds.achievement_golden,
			GPGSIds.achievement_nobility, GPGSIds.achievement_weapons_grade, GPGSIds.achievement_split_the_atom,
			GPGSIds.achievement_master_of_the_elements };

		Make("Ads").AddComponent<MyMoPubUIManager>();
		GameObject qualityButton = Make("Quality");
		UITexture qualityLabel = qualityButton.AddComponent<UITexture>();
		QualityHandler quality = qualityButton.AddComponent<QualityHandler>();
		// Both quality levels use the one camera.
		quality.cameraHQ = camera;
		quality.cameraLQ = camera;
		quality.wanderingParticles = wanderers;
		quality.funnel = funnel;
		quality.label = qualityLabel;
		quality.high = Blank("high quality");
		quality.low = Blank("low quality");
		GameObject soundButton = Make("Sound");
		UITexture soundLabel = soundButton.AddComponent<UITexture>();
		AudioSource audio = soundButton.AddComponent<AudioSource>();
		SoundManager sound = soundButton.AddComponent<SoundManager>();
		sound.label = soundLabel;
		sound.audioSource = audio;
		sound.full = Blank("sound on");
		sound.mute = Blank("sound off");
		game.specialSaver = Make("SpecialSaving").AddComponent<SpecialSaving>();
		game.specialSaver.parentPlanet = planets.transform;

		TestCurver curve = Make("Curve").AddComponent<TestCurver>();
		curve._startPos = new Vector3(2, 0, 0);
		curve._velocity = new Vector3(2, 0, 0.2f);
		Make("Light").AddComponent<RotateLight>();
		Make("Backdrop").AddComponent<SlowRotate>();
		Make("FPS").AddComponent<ShowFPS>();
		// One unit from the centre, the radius that the ambient test checks.
		Make("Orbiter").AddComponent<OrbitBehaviour>().transform.position = new Vector3(0, 0, 1);
		Make("Orbits").AddComponent<OrbitManager>();
	}
}
