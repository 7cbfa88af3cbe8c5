/*
 * Writes the remaining time and the coin count to labels each frame. Also provides button handlers
 * for the main menu, the leaderboard and resetting the player car.
 */
using UnityEngine;

[AddComponentMenu("HUD")]
public class HUD : MonoBehaviour {
    public UILabel timeLeftLbl;
    public UILabel coinsCountLbl;
    private float time;

    void Update()
    {
        if (timeLeftLbl != null)
        {
            // Time is rounded up, so 2.1 seconds left shows as 3.
            timeLeftLbl.text = Mathf.CeilToInt(TimeManager.Instance.TimeLeft).ToString();
        }
        if (coinsCountLbl != null)
        {
            coinsCountLbl.text = CollectableCoinCounter.Instance.CoinCollected.ToString();
        }

    }
	
	public void goToMainMenu()
	{
		Application.LoadLevel("MainMenu");
	}
	public void goToLeaderBoard()
	{
		GameObject.Find("data_exchange").GetComponent<LeaderboardGoogle>().showLeaderBoard();
	}
	public void resetCarPosition()
	{
		FindObjectOfType<Car>().getPlayer().resetPosition();
	}

}
