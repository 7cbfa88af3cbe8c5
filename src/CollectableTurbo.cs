/*
 * On pickup, adds nitroToAdd to the Car found on the collider's parent. If there is no Car there,
 * nothing happens.
 */
using UnityEngine;

[AddComponentMenu("Collectable/Turbo")]
public class CollectableTurbo : CollectableCollider
{
	public float nitroToAdd = 5;
	
	override protected void Collect(Collider collider)
	{
		Car vehicle = collider.transform.parent.GetComponent<Car>();
		if (vehicle != null)
		{
			vehicle.Nitro.AddNitro(nitroToAdd);
		}
	}
}
