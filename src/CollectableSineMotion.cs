/*
 * Bobs the object up and down around its starting height while keeping x and z fixed.
 */
using UnityEngine;

[AddComponentMenu("Collectable/Sine Motion")]
public class CollectableSineMotion : MonoBehaviour
{
	float internalTime = 0;
	
	public float sinePeriod = 1.0f;
	public float sineScale = 1.0f;
	
	Vector3 originalPos = new Vector3(0,0,0);
	Vector3 newPos = new Vector3(0,0,0);
	
	void Start()
	{
		// A random phase of 0 to 1 second keeps pickups from bobbing in step.
		internalTime = Random.Range(0.0f,1.0f);
		originalPos = transform.position;
		newPos = originalPos;
	}
	
	void Update ()
	{
		internalTime += Time.deltaTime;
		// One full cycle takes 2π·sinePeriod seconds, and sineScale sets the height of the swing.
		newPos.y = originalPos.y + Mathf.Sin(internalTime / sinePeriod) * sineScale;
		transform.position = newPos;
	}
}
