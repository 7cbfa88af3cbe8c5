/*
 * Builds the end-of-run screen from TimeManager's used time and the coin counter. It fills labels
 * for time, coins, bonus and total score, then posts the score and shows the UI. It hides again
 * when time is added.
 */
using UnityEngine;

public class ResultScreen : MonoBehaviour
{
	public UIWidget 		UI;
	public UILabel 			TimePlayedLabel;
	public UILabel 			CoinsCollectedLabel;
	public UILabel 			BonusLabel;
	public UILabel			ScoresLabel;
	public float 			BonusTimeFold = 30;
	public float 			BonusPercentage = 0.1f;
	
	public void TurnOn()
	{
		float timePlayed = TimeManager.Instance.TotalUsedTime;
		int coinCollected = CollectableCoinCounter.Instance.CoinCollected;
		float bonus = 0;
		
		if (TimePlayedLabel != null)
		{
			float minute = timePlayed / 60;
			// A fractional time keeps its fraction, so 75.5 seconds shows as 1:15.5.
			float second = timePlayed % 60;
			string displaySecond = second.ToString();
			if(second < 10)
				displaySecond = "0" + second.ToString();
			TimePlayedLabel.text = (int)Mathf.Floor(minute) + ":" + displaySecond;
		}
		
		if (CoinsCollectedLabel != null)
		{
			CoinsCollectedLabel.text = coinCollected.ToString();
			// Coins are added to the persistent total only when the coin label is assigned.
			FindObjectOfType<data_exchange>().CoinsCollected += coinCollected;
		}
		
		if (BonusLabel != null)
		{
			// The bonus grows by BonusPercentage per full BonusTimeFold. For example, 75 s and 5
			// coins give floor(2.5)*0.1 = 0.2, so the bonus is floor(80*0.2) = 16.
			float BonusFactor = Mathf.Floor(timePlayed / BonusTimeFold) * BonusPercentage;
			bonus = (timePlayed + coinCollected)*BonusFactor;
			bonus = Mathf.Floor(bonus);
			BonusLabel.text = bonus.ToString();
		}

		if(ScoresLabel!= null){
				// With those numbers the score is floor(75+5+16) = 96. The bonus stays 0 when
				// BonusLabel is unset.
				int result = Mathf.FloorToInt(timePlayed+coinCollected+bonus);
				ScoresLabel.text = result.ToString();
				GameObject.Find("data_exchange").GetComponent<LeaderboardGoogle>().postToLeaderBoard(result);
		}
		
		UI.alpha = 1.0f;	
	}
	
	void Start()
	{
		TimeManager.TimeAdded += RemoveResultScreen;
	}
	
	void OnDestroy()
	{
		// Unsubscribes from the static event so it stops calling this destroyed screen.
		TimeManager.TimeAdded -= RemoveResultScreen;
	}
	
	void RemoveResultScreen()
	{
		UI.alpha = 0;
	}
}
