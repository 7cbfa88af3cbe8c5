/*
 * Wraps Google Play Games sign-in and leaderboards through Unity's Social API. The login result is
 * stored in data_exchange.Logged.
 */
using UnityEngine;
using GooglePlayGames;


public class LeaderboardGoogle : MonoBehaviour
{

		private string leaderBoard = "YOUR_LEADERBOARD_ID";
		private data_exchange data;
		// Use this for initialization
		void Start ()
		{
				data = GameObject.Find ("data_exchange").GetComponent<data_exchange> ();
				PlayGamesPlatform.DebugLogEnabled = true;
				// FirstAcces limits platform activation and automatic login to the first Start,
				// because the flag is cleared right after.
				if (data.FirstAcces) {
						PlayGamesPlatform.Activate ();
						login ();
						data.FirstAcces = false;
				}
		}

		public void login ()
		{
				Social.localUser.Authenticate ((bool success) => {
						if (success) {
						Debug.Log ("successfully logged in");
						data.Logged = true;
						} else {
						Debug.Log ("login failed");
						data.Logged = false;
						}
				});
		}

		void loginAndShowLeaderboard ()
		{
				// Authenticates again before opening the leaderboard UI, which is shown only on
				// success.
				Social.localUser.Authenticate ((bool success) => {
						if (success) {
						Debug.Log ("successfully logged in");
						data.Logged = true;
						Social.ShowLeaderboardUI ();
						} else {
						Debug.Log ("login failed");
						data.Logged = false;
						}		
				});

		
		}

		public void signOut ()
		{		
				((PlayGamesPlatform)Social.Active).SignOut ();
		}

		public void postToLeaderBoard (int score)
		{
				// Scores are sent only for an authenticated user, and the callback ignores the
				// result.
				if (Social.localUser.authenticated) {
						Social.ReportScore (score, leaderBoard, (bool success) => {
						});
				}
		}

		public void showLeaderBoard ()
		{
				loginAndShowLeaderboard ();
		}

		public void showSpecificLeaderBoard ()
		{
				((PlayGamesPlatform)Social.Active).ShowLeaderboardUI (leaderBoard);
		}

}
