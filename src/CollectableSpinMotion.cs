/*
 * Gives the object a random start turn of 0 to 90 degrees, then spins it at rotateSpeed degrees
 * per second around its up axis.
 */
using UnityEngine;

[AddComponentMenu("Collectable/Spin motion")]
public class CollectableSpinMotion : MonoBehaviour
{
	public float rotateSpeed = 45;
	
	void Start()
	{
		gameObject.transform.Rotate(Vector3.up, Random.Range(0f,90f));
	}
	
	void Update()
	{
		gameObject.transform.Rotate(Vector2.up, rotateSpeed * Time.deltaTime);	
	}
}
