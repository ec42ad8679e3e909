using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job run through the scene that the example builds, on a fresh PlayerPrefs file, with the
/// example's own commands.
/// </summary>
public class GameTests : IDisposable
{
	/// <summary>
	/// Preferences text for a saved best round: a high score of 2 and two planets, with positions
	/// and velocities each written as a semicolon-separated run of x,y,z triples, one per planet.
	/// </summary>
	const string BestLayout = "HighScore=2\nPositions=3,0,0;0,1,-2\nVelocities=0,0,3;2,0,0\n";
	/// <summary>
	/// GetTempFileName creates an empty file, so a launch with nothing written first starts with no
	/// preferences at all, as on a first run.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();

	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own file and deletes it
	/// afterwards.
	/// </summary>
	public void Dispose() => File.Delete(prefs);

	/// <summary>
	/// A property rather than a stored field, so each access asks the singleton again, which
	/// matters after a relaunch.
	/// </summary>
	static GameManager Game => Singleton<GameManager>.Instance;
	static GameObject Find(string name) => GameObject.Find(name);
	static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	/// <summary>
	/// Planets are the children of the object named Planets, taken by index in child order.
	/// </summary>
	static Transform Planet(int i) => Find("Planets").transform.GetChild(i);

	// A launch runs its first frame.
	void Launch()
	{
		Program.BuildScene(prefs);
		Run("frames 1");
	}

	static string Run(params string[] lines)
	{
		// Stays null when no lines are given, so Run with no lines returns null.
		string status = null;
		foreach (string line in lines)
		{
			status = Program.Execute(line);
			// Any reply not starting with "state" fails the test at the command that caused it.
			Assert.StartsWith("state", status);
		}
		return status;
	}

	static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			// Restored in finally, so an action that throws does not leave later output captured.
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[Fact]
	public void FirstLaunchShowsTheStartScreenAndTheNextIsNoFirstRun()
	{
		Launch();
		// On a first launch the start screen is fully up and the defaults are written: logo at
		// 512, border collapsed to zero and the nucleus 200 below the origin.
		Assert.True(Game.isFirstRun);
		Assert.Equal("firstRunOver", PlayerPrefs.GetString("FirstRun"));
		Assert.Equal("HIGH", PlayerPrefs.GetString("Quality"));
		Assert.Equal(new Vector2(512, 512), Get<UITexture>("Logo").localSize);
		Assert.Equal(Vector2.zero, Get<UITexture>("Border").localSize);
		Assert.Equal(new Vector3(0, -200, 0), Find("Nucleus").transform.position);
		Assert.Equal("sign in", Get<UITexture>("SignIn").mainTexture.name);

		// Relaunching on the same file shows that the first run's marker was kept.
		Launch();
		Assert.False(Game.isFirstRun);
		// Neither a first run nor after a sign-in: the button starts signed out.
		Assert.Equal("signed out", Get<UITexture>("SignIn").mainTexture.name);
	}

	[Fact]
	public void StartGameStartsTheRoundOnceAndAnimatesTheStartScreen()
	{
		Launch();
		Assert.StartsWith("state InGame", Run("tap StartGame StartGame"));
		Run("frames 60");
		Assert.InRange(Get<UITexture>("Logo").localSize.x, 0, 4);
		Assert.InRange(Get<UITexture>("Border").localSize.x, 630, 642);
		Assert.InRange(Find("Nucleus").transform.position.magnitude, 0, 0.001f);
		Assert.InRange(Get<UIWidget>("StartText").alpha, 0, 0.01f);

		Game.EndGame();
		// Once the round has ended, StartGame does not bring back play; the state stays EndGame.
		Assert.StartsWith("state EndGame", Run("tap StartGame StartGame"));
	}

	[Fact]
	public void AFullOrbitScoresOnePointOnce()
	{
		Launch();
		// Past five times boarderDistance a planet is removed.
		Assert.StartsWith("state Start score 0 planets 0", Run("planet 25 0 0 0", "frames 1"));
		Run("tap StartGame StartGame", "planet 2 0 0 2");
		int frames = 0;
		// Steps one frame at a time so the frame of the first point is known; 400 caps the loop if
		// no point comes.
		for (; Game.score == 0 && frames < 400; frames++)
		{
			Run("frames 1");
		}
		// One orbit takes 2π s, 377 frames.
		Assert.InRange(frames, 360, 390);
		Assert.Equal(1, Game.score);
		Assert.True(Game.checkAcheivement);
		// 400 frames cover more than another full orbit, yet the score must stay at 1.
		Run("frames 400");
		Assert.Equal(1, Game.score);
	}

	/// <summary>
	/// Each case gives the strength expected afterwards and the range for the explosion's distance
	/// from the origin, then planet commands whose numbers read as position x, z and velocity x, z:
	/// one planet heading outward, one heading at the centre, and two meeting head on near distance
	/// 2.
	/// </summary>
	[Theory]
	[InlineData(2, 4f, 4.1f, "planet 3.9 0 3 0")]
	[InlineData(1, 0f, 0.5f, "planet 1 0 -3 0")]
	[InlineData(0, 1.9f, 2.1f, "planet 2 0.5 0 -2", "planet 2 -0.5 0 2")]
	public void APlanetThatDriftsOutFallsInOrCollidesEndsTheRound(int strength, float from, float to, params string[] planets)
	{
		Launch();
		Run("tap StartGame StartGame");
		Run(planets);
		// Half a second is enough for every case to end the round.
		Run("frames 30");
		Assert.Equal(GameManager.State.EndGame, Game.state);
		Assert.Equal(strength, Game.strength);
		Assert.True(Get<Renderer>("Explosion").enabled);
		Assert.InRange(Find("Explosion").transform.position.magnitude, from, to);
	}

	[Fact]
	public void AScoreChangeInPlayFlashesTheGlow()
	{
		Launch();
		Run("tap StartGame StartGame");
		UISprite glow = Get<UISprite>("Glow");
		// Setting the score directly, without an orbit, is enough to make the glow flash on the
		// following frames.
		Game.score = 1;
		Run("frames 6");
		Assert.True(glow.gameObject.activeSelf);
		Assert.InRange(glow.alpha, 0.5f, 1);
		// Past the 0.2 s hold it fades out.
		Run("frames 14");
		Assert.InRange(glow.alpha, 0.01f, 0.5f);
		// By 60 frames in all the glow has faded to 0 and switched itself off.
		Run("frames 40");
		Assert.False(glow.gameObject.activeSelf);
		Assert.Equal(0, glow.alpha);
	}

	[Fact]
	public void ReachingTenWhileSignedInReportsTheFirstAchievementOnce()
	{
		Launch();
		// Signs in first so the achievement can be reported; with the score set to 9, the planet's
		// one point brings it to exactly 10 within 800 frames.
		Run("tap GPG LoginOrOut", "tap StartGame StartGame", "planet 2 0 0 2");
		Game.score = 9;
		Run("frames 800");
		Assert.Equal(10, Game.score);
		// Only that one achievement is reported, despite the many frames spent at 10.
		Assert.Equal(new[] { GPGSIds.achievement_double_digits }, PlayGamesPlatform.Instance.achievements.Select(a => a.Key));
	}

	[Fact]
	public void SigningInReplaysTheHighScoreAndSigningOutShowsIt()
	{
		// A stored high score of 40 is what signing in replays to the leaderboard and
		// achievements.
		File.WriteAllText(prefs, "HighScore=40\n");
		Launch();
		PlayGamesPlatform platform = PlayGamesPlatform.Instance;
		Run("tap GPG LoginOrOut");
		Assert.True(platform.authenticated);
		Assert.Equal("true", PlayerPrefs.GetString("FirstTimeLoginSucceeded"));
		Assert.Equal("signed in", Get<UITexture>("SignIn").mainTexture.name);
		Assert.False(Find("Processing").activeSelf);
		// All three achievements are reported for a score of 40, in this order.
		Assert.Equal(new[] { GPGSIds.achievement_double_digits, GPGSIds.achievement_cross_bones, GPGSIds.achievement_fist_bump },
			platform.achievements.Select(a => a.Key));
		Assert.Equal(40, platform.leaderboards["LEADERBOARD_ID_PLACEHOLDER"]);

		Run("tap GPG LoginOrOut");
		Assert.False(platform.authenticated);
		Assert.Equal("signed out", Get<UITexture>("SignIn").mainTexture.name);
	}

	[Theory]
	[InlineData("ShowAchievements", "Play Games: achievements shown")]
	[InlineData("ShowLeaderBoard", "Play Games: leaderboards shown")]
	public void TheScreensSignInFirstAndThenShow(string screen, string shown)
	{
		Launch();
		// Tapping a screen while signed out signs in first; the second tap, now signed in, shows
		// the screen again.
		string printed = Printed(() => Run("tap GPG " + screen));
		Assert.True(PlayGamesPlatform.Instance.authenticated);
		Assert.Equal("signed in", Get<UITexture>("SignIn").mainTexture.name);
		Assert.Contains(shown, printed);
		Assert.Contains(shown, Printed(() => Run("tap GPG " + screen)));
	}

	[Fact]
	public void TheBannerIsHiddenOnceLoadedAndFollowsTheAdButtons()
	{
		// The banner is created during the launch, so the launch itself runs inside Printed.
		Assert.Contains("MoPub: banner YOUR_BANNER_AD_UNIT_ID created", Printed(Launch));
		Assert.False(MoPub.bannerShown);
		Run("tap Ads ShowAd");
		Assert.True(MoPub.bannerShown);
		Run("tap Ads HideAd");
		Assert.False(MoPub.bannerShown);
		// ShouldHideBanner takes a bool: false shows the banner and true hides it.
		Run("tap Ads ShouldHideBanner false");
		Assert.True(MoPub.bannerShown);
		Run("tap Ads ShouldHideBanner true");
		Assert.False(MoPub.bannerShown);
	}

	[Fact]
	public void QualityTogglesBetweenHighAndLowAndIsKept()
	{
		Launch();
		Assert.Equal("high quality", Get<UITexture>("Quality").mainTexture.name);
		Run("tap Quality toggleQuality");
		Assert.Equal("low quality", Get<UITexture>("Quality").mainTexture.name);
		// Low quality disables the renderers of three wanderers, and the next launch reads the
		// stored choice back.
		Assert.Equal(3, Find("Wanderers").GetComponentsInChildren<Renderer>().Count(r => !r.enabled));

		Launch();
		Assert.Equal("low quality", Get<UITexture>("Quality").mainTexture.name);
		Run("tap Quality toggleQuality");
		Assert.Equal("HIGH", PlayerPrefs.GetString("Quality"));
		Assert.Equal(3, Find("Wanderers").GetComponentsInChildren<Renderer>().Count(r => r.enabled));
	}

	[Fact]
	public void TheSoundButtonMutesAndUnmutesAndIsKept()
	{
		Launch();
		// The mute choice is expected back after quit and a relaunch.
		Run("tap Sound ChangeSound", "quit");
		Assert.Equal("sound off", Get<UITexture>("Sound").mainTexture.name);
		Launch();
		Assert.True(Get<AudioSource>("Sound").mute);
		Run("tap Sound ChangeSound");
		Assert.False(Get<AudioSource>("Sound").mute);
		Assert.Equal("full", PlayerPrefs.GetString("sound"));
		Assert.Equal("sound on", Get<UITexture>("Sound").mainTexture.name);
	}

	[Fact]
	public void ReviewRebuildsTheBestLayoutAndFramesIt()
	{
		File.WriteAllText(prefs, BestLayout);
		Launch();
		Run("tap StartGame StartGame", "frames 30");
		// Entering Review rebuilds both saved planets from the preferences while the status score
		// reads 0.
		Assert.StartsWith("state Review score 0 planets 2", Run("tap Review ReviewMode"));
		Assert.False(Planet(0).GetComponent<SphereCollider>().enabled);
		Assert.False(Planet(1).GetComponent<SphereCollider>().enabled);
		// Flattened onto y = 0, each in a colour of its own.
		Assert.Equal(new Vector3(0, 0, -2), Planet(1).position);
		Assert.NotEqual(Planet(0).GetComponent<Renderer>().material.color, Planet(1).GetComponent<Renderer>().material.color);
		// The farthest planet, 3 away, fits the camera's 60 degrees with 5% to spare.
		Assert.Equal(3 / Mathf.Tan(Mathf.PI / 6) * 1.05f, Find("UI Root").transform.position.y, 3);
		Assert.False(Find("HelperText").activeSelf);
		Run("frames 30");
		// Another 30 frames lose no planet from the rebuilt layout.
		Assert.Equal(2, Find("Planets").transform.childCount);
	}

	[Fact]
	public void AScoreAboveTheHighScoreBecomesTheNewBestLayout()
	{
		File.WriteAllText(prefs, BestLayout);
		Launch();
		Run("tap StartGame StartGame", "frames 30", "planet 1.5 0 0 1.5");
		// A score of 3 beats the stored 2, so the current single planet replaces the saved layout
		// and is what gets shown.
		Game.score = 3;
		Assert.StartsWith("state Review score 0 planets 1 HighScore 3", Run("tap Review ReviewMode"));
		Assert.Single(PlayerPrefsX.GetVector3Array("Positions"));
		Assert.Equal(1.5f, Planet(0).position.magnitude, 2);
	}

	[Fact]
	public void WithNoBestLayoutTheHelperShowsAndTheWarningMenuFadesOut()
	{
		Launch();
		// Declining the warning fades its menu out within a second and deactivates it.
		Run("tap Review DoNotContinue", "frames 60");
		Assert.False(Find("WarningMenu").activeSelf);
		Assert.Equal(0, Get<UIWidget>("WarningMenu").alpha);

		Launch();
		// Continue with no saved best layout still opens Review, with the helper text shown.
		Assert.StartsWith("state Review", Run("tap Review Continue"));
		Assert.True(Find("HelperText").activeSelf);
		Run("frames 60");
		Assert.False(Find("WarningMenu").activeSelf);

		FadeController fade = Find("Review").GetComponent<FadeController>();
		// ForceFade with 1 brings the menu back at once; with 0 and true it is hidden again at
		// once.
		fade.ForceFade(1);
		Assert.True(Find("WarningMenu").activeSelf);
		fade.ForceFade(0, true);
		Assert.False(Find("WarningMenu").activeSelf);
	}

	[Fact]
	public void APauseInPlaySavesTheLayoutThatTheNextLaunchResumes()
	{
		Launch();
		// A pause before any round keeps no layout, so the next launch has no planets.
		Run("planet 2 0 0 2", "pause");
		Launch();
		Assert.Equal(0, Find("Planets").transform.childCount);

		// Pausing mid-round with two planets keeps them: the relaunch restores both and a score of
		// 2.
		Run("tap StartGame StartGame", "planet 2 0 0 2", "planet -3 0 0 -3", "frames 5", "pause");
		Launch();
		Assert.Equal(2, Game.score);
		Assert.Equal(2, Find("Planets").transform.childCount);
		CameraLocation root = Get<CameraLocation>("UI Root");
		// The camera height grows by heightPerPlanet for each planet, and boarderDistance is that
		// height times tan 30°.
		float height = root.startHeight + 2 * root.heightPerPlanet;
		Assert.Equal(height, root.transform.position.y, 4);
		Assert.Equal(height * Mathf.Tan(Mathf.PI / 6), Game.boarderDistance, 4);

		// ClearSpecial removes the kept layout, so the next launch starts empty.
		Run("tap SpecialSaving ClearSpecial");
		Launch();
		Assert.Equal(0, Find("Planets").transform.childCount);
	}

	[Fact]
	public void ThePredictedPathShortensAsPlanetsFillAndFadesOff()
	{
		Launch();
		Run("tap Curve ForceDraw", "frames 1");
		// lineCount 10 × difficulty 1 + 1 segments, fading from 1 to 0 along the path.
		Assert.Equal(2 * 11, GL.vertices.Count);
		Assert.Equal(1, GL.vertices[0].color.a);
		Assert.Equal(0, GL.vertices.Last().color.a, 5);
		for (int i = 1; i <= 18; i++)
		{
			// Eighteen resting planets at distances 1 to 18 shorten the path to 6 segments, 12
			// vertices.
			Run("planet " + i + " 0 0 0");
		}
		Run("frames 1");
		Assert.Equal(2 * 6, GL.vertices.Count);
		Run("tap Curve ForceOff", "frames 1");
		Assert.Empty(GL.vertices);

		// FadeCurveOff lowers the path's alpha over time: after one second it is partway down, and
		// by 160 frames nothing is drawn.
		Run("tap Curve ForceDraw", "tap Curve FadeCurveOff", "frames 60");
		Assert.InRange(GL.vertices[0].color.a, 0.05f, 0.5f);
		Run("frames 100");
		Assert.Empty(GL.vertices);
	}

	[Fact]
	public void TheFunnelIsTintedFromColorIndexScrolledAndTurned()
	{
		Launch();
		Material material = Get<FunnelControl>("Funnel").MatToShift;
		// Hue 0.55, saturation 0.75 and the funnel's opacity 0.35 as its value.
		Assert.Equal(0.0875f, material.color.r, 3);
		Assert.Equal(0.27125f, material.color.g, 3);
		Assert.Equal(0.35f, material.color.b, 3);
		Run("frames 89");
		// Ninety frames, counting the launch frame, are 1.5 s: the texture has scrolled to 0.5 and
		// the funnel has turned 1.5 s worth of funnelRotationSpeed.
		Assert.Equal(0.5f, material.mainTextureOffset.x, 3);
		Assert.Equal(90 * Game.funnelRotationSpeed / 60, Find("Funnel").transform.eulerAngles.y, 3);
	}

	[Fact]
	public void AmbientScriptsMoveTheirObjects()
	{
		Launch();
		Run("frames 29", "tap Wanderer1 Initialise");
		// Read after 30 frames so each expected value can be rebuilt from the same clock.
		float t = Time.time;
		Assert.Equal(Mathf.Sin(t * 5) * 0.5f + 1, Get<UIWidget>("StartText").color.r, 4);
		Vector3 core = Find("Core").transform.localPosition;
		Assert.InRange(core.x, -0.04f, 0.04f);
		Assert.InRange(core.z, -0.04f, 0.04f);
		Assert.NotEqual(Vector3.zero, core);
		Assert.Equal(Mathf.Sin(t) * 10, Find("Backdrop").transform.localEulerAngles.y, 4);
		Assert.Equal(30, Find("Light").transform.localEulerAngles.y);
		// Half a second along a circle of radius 1.
		Vector3 orbiter = Find("Orbiter").transform.position;
		Assert.Equal(1, orbiter.magnitude, 2);
		Assert.Equal(Math.Sin(0.5), orbiter.x, 2);
		Vector3 wanderer = Find("Wanderer1").transform.position;
		Assert.NotEqual(Vector3.zero, wanderer);
		Assert.InRange(wanderer.x, -40, 40);
		Assert.InRange(wanderer.z, -40, 40);
	}

	[Fact]
	public void ShowFPSDrawsTheFrameRate()
	{
		Launch();
		// One label is drawn, and at the fixed 1/60 s frame it reads 60.
		string label = Assert.Single(GUI.labels);
		Assert.StartsWith("FPS: ", label);
		Assert.Equal(60, float.Parse(label.Substring(5)), 2);
	}
}
