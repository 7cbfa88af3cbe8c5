/*
 * On pickup, adds one coin to the shared coin counter singleton.
 */
using UnityEngine;

[AddComponentMenu("Collectable/Coin")]
public class CollectableCoin : CollectableCollider
{	
	override protected void Collect(Collider collider)
	{
		CollectableCoinCounter.Instance.AddCoin(1);
	}
}
