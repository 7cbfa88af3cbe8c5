/*
 * Holds a serializable position, rotation and scale, exposed through GetPosition as the same
 * instance.
 */
using UnityEngine;

[System.Serializable]
public class InGamePosition
{
	public Vector3 	position;
	public Vector3 	rotation;
	public Vector3 	scale;
}

public class hat : MonoBehaviour
{

	public InGamePosition gamePosition = new InGamePosition();
	
	public InGamePosition GetPosition
	{ 
		get { return gamePosition; }
	}
}
