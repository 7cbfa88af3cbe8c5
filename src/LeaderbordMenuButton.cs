/*
 * Shows the leaderboard of the LeaderboardGoogle found at Start when this object is clicked.
 */
using UnityEngine;

public class leaderbordMenuButton : MonoBehaviour {
	public LeaderboardGoogle leaderboardGoogle;
	// Use this for initialization
	void Start () {
		leaderboardGoogle = FindObjectOfType<LeaderboardGoogle>();
	}

	void OnClick()
	{
		leaderboardGoogle.showLeaderBoard();
	}
}
