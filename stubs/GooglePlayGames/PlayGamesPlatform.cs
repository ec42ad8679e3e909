// Stand-in for Google Play Games, the outside sign-in and achievements service, which is not rebuilt:
// signing in always succeeds, and what is reported while signed in is kept and printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance { get; private set; }

		/// <summary>Each achievement report in order: its id and progress.</summary>
		public readonly List<KeyValuePair<string, double>> achievements = new List<KeyValuePair<string, double>>();
		/// <summary>The best score reported to each leaderboard.</summary>
		public readonly Dictionary<string, long> leaderboards = new Dictionary<string, long>();

		public bool authenticated { get; private set; }
		public ILocalUser localUser => this;

		public static PlayGamesPlatform Activate()
		{
			Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine("Play Games: signed in");
			callback(true);
		}

		public void SignOut()
		{
			authenticated = false;
			Console.WriteLine("Play Games: signed out");
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (authenticated)
			{
				achievements.Add(new KeyValuePair<string, double>(achievementID, progress));
				Console.WriteLine("Play Games: achievement " + achievementID + " at " + progress);
			}
			callback(authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated)
			{
				leaderboards[board] = Math.Max(score, leaderboards.GetValueOrDefault(board));
				Console.WriteLine("Play Games: score " + score + " on " + board);
			}
			callback(authenticated);
		}

		public void ShowAchievementsUI() =>
			Console.WriteLine("Play Games: achievements shown: " + string.Join(", ", achievements.Select(a => a.Key).Distinct()));

		public void ShowLeaderboardUI() =>
			Console.WriteLine("Play Games: leaderboards shown: " + string.Join(", ", leaderboards.Select(b => b.Key + " " + b.Value)));
	}
}
