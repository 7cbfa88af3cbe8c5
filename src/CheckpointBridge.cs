using UnityEngine;

public class CheckpointBridge : MonoBehaviour
{
	/// <summary>
	///  List of tags that will trigger this bridge.
	/// </summary>
	public string[] InterestedTags;
	public CheckpointInfo_AddTime checkpointInfo;
	private data_exchange data;
	/// <summary>
	/// attribute created to know if a checkPoint has been triggered
	/// </summary>
	private  bool triggered = false;

	void OnEnable()
	{
		triggered = false;
		data_exchange data = FindObjectOfType<data_exchange>();
		if (data && checkpointInfo != null) {
			// Car_level counts from 1 here, so level 1 reads entry 0.
			float deltaTimeForLevel=data.GetLeveldeltaTime (data.CharacterActive.Car_level-1);
			checkpointInfo.DeltaTime=deltaTimeForLevel;
		}
	}
	void OnTriggerEnter(Collider collisionInfo)
	{
		if (triggered) {
			return;
		}
		// The root object's tag is matched, so child colliders of a tagged car count.
		if (InterestedTags == null || !FindTag(collisionInfo.transform.root.gameObject.tag))
		{
			return;
		}
		
		if (checkpointInfo != null)
		{			
			checkpointInfo.Trigger();
		}
		// Fires once per enable, even without checkpointInfo. OnEnable clears it.
		triggered = true;
	}
	
	private bool FindTag(string tagToFind)
	{
		foreach (string tag in InterestedTags)
		{
			if (string.Equals(tag, tagToFind))
			{
				return true;
			}
		}
		return false;
	}
}
