/*
 * Handles Google Play Games sign-in and leaderboards through Unity's Social API. Start activates
 * the platform once per run, guarded by a static flag, and signs in if needed. SummitScore reports
 * only when signed in. OnLeaderBoard shows the board, or shows a dialog and retries sign-in when
 * signed out.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
public class testGPGMenu : MonoBehaviour
{
	const string achievement = "Your unique achievement id";    
	const string incremental = "Your unique achievement id";

	static bool inited=false;

	void Start()
	{
		if (inited)
		{
			return;
		}
		inited = true;

		PlayGamesPlatform.Activate();
		if (Social.localUser.authenticated)
		{
			return;
		}
		
		Social.localUser.Authenticate((bool success) =>
			{
				if (success)
				{
					Debug.Log("You've successfully logged in");
				}
				else
				{
					Debug.Log("Login failed for some reason");
				}
			});
	}


	static string leaderboard = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// Does nothing when signed out; a failed report is only logged and is not retried.
	/// </summary>
	public static void SummitScore(int _score)
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportScore(_score, testGPGMenu.leaderboard, (bool success) =>
				{
					if (success)
					{
					}
					else
					{
						Debug.Log("Login failed for some reason");
					}
				});
		}
	}

	public static void OnLeaderBoard()
	{
		// The cast depends on Start having already activated Play Games as the active platform.
		if(Social.localUser.authenticated)
		{
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(testGPGMenu.leaderboard);
		}
		else
		{
			DialogManager.ShowDialog("Game Center Unavailable",  "Player is not signed in");
			Social.localUser.Authenticate((bool success) =>
				{
					if (success)
					{
						Debug.Log("You've successfully logged in");
					}
					else
					{
						Debug.Log("Login failed for some reason");
					}
				});
		}
	}		

	void OnApplicationPause(bool pauseStatus) {
	}
}
