/*
 * Shows data_exchange's collected coin count once at Start; other code can call updateDisplay to
 * refresh it.
 */
using UnityEngine;

public class coinsDisplay : MonoBehaviour {
	public UILabel coinsLabel;
	data_exchange data;
	// Use this for initialization
	void Start () {
		data = FindObjectOfType<data_exchange>();
		updateDisplay();
	}
	
	public void updateDisplay()
	{
		coinsLabel.text = data.CoinsCollected.ToString ();
	}
}
