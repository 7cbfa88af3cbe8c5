/*
 * Lazily created singleton holding the coin total. Coin pickups add to it, ResetCoin zeroes it,
 * and ResultScreen reads it when showing results.
 */
using UnityEngine;

public class CollectableCoinCounter
{
	static CollectableCoinCounter instance;
	
	int coinCollected = 0;
	
	public static CollectableCoinCounter Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CollectableCoinCounter();
			}
			return instance;
		}	
	}
	
	public int CoinCollected
	{
		get
		{
			return coinCollected;
		}
	}
	
	public void AddCoin(int coin = 1)
	{
		coinCollected += coin;
	}
	
	public void ResetCoin()
	{
		coinCollected = 0;
	}
}
