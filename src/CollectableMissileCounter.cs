/*
 * Lazily created singleton holding the missile count. It is raised by pickups, lowered by
 * RemoveMissile and zeroed by ResetMissile.
 */
using UnityEngine;

public class CollectableMissileCounter
{
	static CollectableMissileCounter instance;
	
	int missileCollected = 0;
	
	public static CollectableMissileCounter Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CollectableMissileCounter();
			}
			return instance;
		}	
	}
	
	public int MissileCollected
	{
		get
		{
			return missileCollected;
		}
	}
	
	public void AddMissile(int missile = 1)
	{
		missileCollected += missile;
	}
	
	public void RemoveMissile(int missile = 1)
	{
		// Subtracts with no lower limit, so the count can drop below zero.
		missileCollected -= missile;
	}
	
	public void ResetMissile()
	{
		missileCollected = 0;
	}
}
