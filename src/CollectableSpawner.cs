/*
 * Spawns one pickup prefab chosen by Type. The prefab is loaded from Resources by name and placed
 * as a child at zero local position and rotation.
 */
using UnityEngine;

[AddComponentMenu("Collectable/Spawner")]
public class CollectableSpawner : MonoBehaviour
{
	public enum CollectableType
	{
		Coin,
		Turbo,
		Missile
	}
	
	public CollectableType Type;
	
	static string CoinAsset = "Coin";
	static string TurboAsset = "Turbo";
	static string MissileAsset = "Missile";
	
	static string CoinIcon = "CoinIcon.png";
	static string TurboIcon = "TurboIcon.png";
	static string MissileIcon = "MissileIcon.png";
	
	GameObject spawnedObject;
	
	void Start()
	{
		GameObject collectableAsset = null;
		switch (Type)
		{
		case CollectableType.Coin:
			collectableAsset = Resources.Load(CoinAsset) as GameObject;
			break;
		
		case CollectableType.Turbo:
			collectableAsset = Resources.Load(TurboAsset) as GameObject;
			break;
		
		case CollectableType.Missile:
			collectableAsset = Resources.Load(MissileAsset) as GameObject;
			break;
		
		default:
			Debug.LogError("Invalid collectable type.");
			break;
		}
		
		// If the named resource does not load, nothing is spawned and no error is logged. The
		// error above fires only for an enum value outside the cases.
		if (collectableAsset != null)
		{
			spawnedObject = Instantiate(collectableAsset) as GameObject;
			spawnedObject.transform.parent = transform;
			spawnedObject.transform.localPosition = Vector3.zero;
			spawnedObject.transform.localRotation = Quaternion.identity;
		}
	}
}
