/*
 * On pickup, adds one missile to the shared missile counter singleton.
 */
using UnityEngine;

[AddComponentMenu("Collectable/Missile")]
public class CollectableMissile : CollectableCollider
{	
	override protected void Collect(Collider collider)
	{
		CollectableMissileCounter.Instance.AddMissile(1);
	}
}
