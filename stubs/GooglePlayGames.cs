// Stand-in for the Google Play Games sign-in service: sign-in always succeeds, and the leaderboard is a local list.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		Dictionary<string, List<long>> boards = new Dictionary<string, List<long>> ();

		public bool authenticated { get; private set; }
		public ILocalUser localUser => this;

		// Each activation starts a new, signed-out service.
		public static PlayGamesPlatform Activate ()
		{
			var platform = new PlayGamesPlatform ();
			Social.Active = platform;
			return platform;
		}

		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			if (!boards.ContainsKey (board)) {
				boards [board] = new List<long> ();
			}
			boards [board].Add (score);
			callback (true);
		}

		public void ShowLeaderboardUI (string board)
		{
			var scores = boards.TryGetValue (board, out var list) ? list.OrderByDescending (s => s) : Enumerable.Empty<long> ();
			Debug.Log ("leaderboard " + board + ": " + string.Join (", ", scores));
		}
	}
}
