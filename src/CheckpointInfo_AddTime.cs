/*
 * Adds checkpoint time through the TimeManager singleton, minus a per-level deltaTime that
 * CheckpointBridge assigns when it is enabled.
 */
using UnityEngine;

[System.Serializable]
public class CheckpointInfo_AddTime : CheckpointTrigger
{
	public float TimeToAdd;
	private float deltaTime;
	
	public float DeltaTime
	{
		set { deltaTime = value; }
	}
		
	public override void Trigger ()
	{
		if (TimeManager.Instance != null)
		{
			TimeManager.Instance.RequestAddTime(TimeToAdd - deltaTime);
		}
	}
}
