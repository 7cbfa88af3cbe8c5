/*
 * Base checkpoint action whose Trigger does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class CheckpointTrigger
{
	public CheckpointTrigger(){}
	
	public virtual void Trigger(){}
}
