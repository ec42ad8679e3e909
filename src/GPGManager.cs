/*
 * Signs in to Google Play Games through Unity's Social API and reports achievements and the
 * high-score leaderboard. Awake activates Play Games as the Social backend. Update checks the
 * GameManager's checkAcheivement flag each frame, which Force sets when a body finishes an orbit,
 * and submits the achievement whose threshold equals the current score. After a successful sign-in
 * from ShowAchievements, ShowLeaderBoard or LoginOrOut, RecursiveCheck re-sends every achievement
 * up to the stored high score and the high score is reported. The processing icon and
 * LogInOutTextureHandler show sign-in progress and result.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;

public class GPGManager : MonoBehaviour 
{
	/// <summary>
	/// Index i matches the i-th score threshold (10, 20, 35, 50, 60, 79, 86, 92, 104, 117). Both
	/// achievement methods need ten entries here once the score reaches the highest threshold.
	/// </summary>
	public List<string> acheivements;
	public UITexture processingIndicatorIcon;
	public LogInOutTextureHandler logInOutTextureHandler;
	string results = "FUCK";

	private void Awake()
	{
		GooglePlayGames.PlayGamesPlatform.Activate ();
	}

	void Start()
	{
		results = "Before Login";
		// The signed-out look is applied at start only when this is not the first run and the
		// earlier login did not succeed.
		if (Singleton<GameManager>.Instance.isFirstRun || Singleton<GameManager>.Instance.succeededFirstTime)
		{
			
		}
		else
		{
			results += " | Failed First Run";
			logInOutTextureHandler.Logout();
		}
	}

	void submitAcheivement(string a)
	{
		Debug.Log ("Attempting acheivement");

		// Reporting 100 percent progress unlocks the achievement outright. The result is ignored.
		Social.ReportProgress(a, 100, (bool success) => 
		                      {
			if (success)
			{

			}
			else
			{

			}
		});
	}

	/// <summary>
	/// state is the index just submitted. It goes up on success and on failure alike, so one failed
	/// report does not stop the chain.
	/// </summary>
	void RecursiveSubmit(string a, int score, int state)
	{
		Social.ReportProgress(a, 100, (bool success) => 
		                      {
			if (success)
			{
				state++;
				RecursiveCheck(score, state);
			}
			else
			{
				state++;
				RecursiveCheck(score, state);
			}
		});
	}

	void RecursiveCheck(int score, int state)
	{
		// Each block runs only when state matches, and the next step starts from the report
		// callback, so submissions go one at a time in order. With a score of 40, indices 0, 1 and
		// 2 are sent; at state 3 the score is below 50 and the chain stops.
		if (score >= 10 && state == 0)
		{
			RecursiveSubmit(acheivements[0], score, state);
		}
		
		if (score >= 20 && state == 1)
		{
			RecursiveSubmit(acheivements[1], score, state);
		}
		
		if (score >= 35 && state == 2)
		{
			RecursiveSubmit(acheivements[2], score, state);
		}
		
		if (score >= 50 && state == 3)
		{
			RecursiveSubmit(acheivements[3], score, state);
		}
		
		if (score >= 60 && state == 4)
		{
			RecursiveSubmit(acheivements[4], score, state);
		}
		
		if (score >= 79 && state == 5)
		{
			RecursiveSubmit(acheivements[5], score, state);
		}
		
		if (score >= 86 && state == 6)
		{
			RecursiveSubmit(acheivements[6], score, state);
		}
		
		if (score >= 92 && state == 7)
		{
			RecursiveSubmit(acheivements[7], score, state);
		}
		
		if (score >= 104 && state == 8)
		{
			RecursiveSubmit(acheivements[8], score, state);
		}
		
		if (score >= 117 && state == 9)
		{
			RecursiveSubmit(acheivements[9], score, state);
		}

	}

	void CheckAchievements(int score)
	{
		// The check uses exact equality, and Force raises the score by one per orbit, so each
		// threshold sends its achievement only at the moment play reaches it. Thresholds passed
		// while signed out are sent later by RecursiveCheck.
		if (score == 10)
		{
			submitAcheivement(acheivements[0]);
		}
		if (score == 20)
		{
			submitAcheivement(acheivements[1]);
		}
		if (score == 35)
		{
			submitAcheivement(acheivements[2]);
		}
		if (score == 50)
		{
			submitAcheivement(acheivements[3]);
		}
		if (score == 60)
		{
			submitAcheivement(acheivements[4]);
		}
		if (score == 79)
		{
			submitAcheivement(acheivements[5]);
		}
		if (score == 86)
		{
			submitAcheivement(acheivements[6]);
		}
		if (score == 92)
		{
			submitAcheivement(acheivements[7]);
		}
		if (score == 104)
		{
			submitAcheivement(acheivements[8]);
		}
		if (score == 117)
		{
			submitAcheivement(acheivements[9]);
		}
	}

	void Update()
	{
		if (Singleton<GameManager>.Instance.checkAcheivement)
		{
			// The flag is cleared first, so each time it is raised leads to exactly one check.
			Singleton<GameManager>.Instance.checkAcheivement = false;
			CheckAchievements(Singleton<GameManager>.Instance.score);
		}
	}

	public void ShowAchievements()
	{
		results = "Show Acheivements";
		if (Social.localUser.authenticated)
		{
			Social.Active.ShowAchievementsUI();
		}

		else
		{
			processingIndicatorIcon.gameObject.SetActive(true);
			// Achievements and the high score are synced before the achievements screen opens.
			Social.localUser.Authenticate((bool success) => {
				if (success)
				{
					logInOutTextureHandler.Login();
					RecursiveCheck(PlayerPrefs.GetInt("HighScore"),0);
					// The score report callback is empty, so its result is ignored.
					Social.Active.ReportScore(PlayerPrefs.GetInt("HighScore"), "LEADERBOARD_ID_PLACEHOLDER", (bool isSuccessfull) =>
					                          {
					});
					processingIndicatorIcon.gameObject.SetActive(false);
					Social.ShowAchievementsUI();
				}
				else
				{
					logInOutTextureHandler.Logout();
					processingIndicatorIcon.gameObject.SetActive(false);
				}
			});
		}
	}

	public void ShowLeaderBoard()
	{
		if (Social.localUser.authenticated)
		{
			Social.Active.ShowLeaderboardUI();
		}
		
		else
		{
			processingIndicatorIcon.gameObject.SetActive(true);
			Social.localUser.Authenticate((bool success) => {
				if (success)
				{
					logInOutTextureHandler.Login();
					RecursiveCheck(PlayerPrefs.GetInt("HighScore"),0);
					Social.ReportScore(PlayerPrefs.GetInt("HighScore"), "LEADERBOARD_ID_PLACEHOLDER", (bool isSuccessfull) =>
					                          {
					});
					processingIndicatorIcon.gameObject.SetActive(false);
					Social.ShowLeaderboardUI();
				}
				else
				{
					logInOutTextureHandler.Logout();
					processingIndicatorIcon.gameObject.SetActive(false);
				}
			});
		}
	}

	public void LoginOrOut()
	{
		Debug.Log(Social.localUser.authenticated);
		// The button toggles: a signed-in user is signed out, anyone else starts sign-in.
		if (Social.localUser.authenticated)
		{
			GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
			logInOutTextureHandler.Logout();
			processingIndicatorIcon.gameObject.SetActive(false);
		}
		
		else
		{
			logInOutTextureHandler.Processing();
			processingIndicatorIcon.gameObject.SetActive(true);
			Debug.Log("Here");
			Social.localUser.Authenticate((bool success) => {
				results = success ? "Success" : "Failure";
				if (success)
				{
					Debug.Log("Here");
					// The outcome of the login is saved in PlayerPrefs under
					// FirstTimeLoginSucceeded.
					PlayerPrefs.SetString("FirstTimeLoginSucceeded", "true");
					logInOutTextureHandler.Login();
					// Exceptions during sync are swallowed, so the processing icon is still hidden
					// after a successful login.
					try
					{
						RecursiveCheck(PlayerPrefs.GetInt("HighScore"),0);
						Social.ReportScore(PlayerPrefs.GetInt("HighScore"), "LEADERBOARD_ID_PLACEHOLDER", (bool isSuccessfull) =>
						                   {
						});
					} catch (System.Exception) {
					}
					processingIndicatorIcon.gameObject.SetActive(false);
				}
				else
				{
					Debug.Log("Failed to login");
					PlayerPrefs.SetString("FirstTimeLoginSucceeded", "false");
					logInOutTextureHandler.Logout();
					processingIndicatorIcon.gameObject.SetActive(false);
				}
			});
		}
	}

}
