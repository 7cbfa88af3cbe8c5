/*
 * Each frame turns the weapon buttons and their scale tween on only while
 * CollectableMissileCounter reports missiles, and writes the count to a label. A click fires the
 * WeaponController found at Start under the same condition.
 */
using UnityEngine;

public class WeaponButton : MonoBehaviour {

    private WeaponController weaponControl;
    
    public UIButton weaponVisualButton;

    public UIButton weaponCountButton;

    public UIButtonScale weaponButtonScale;

    public TweenScale weaponButtonTweenScale;

    public UILabel weaponCount;
        

	// Use this for initialization
	void Start () {
        weaponControl = FindObjectOfType<WeaponController>();

        // Without an assigned tween, it falls back to a TweenScale on this same GameObject.
        if(weaponButtonTweenScale == null)
        {
            weaponButtonTweenScale = GetComponent<TweenScale>();
        }
	}
	
	// Update is called once per frame
	void Update () {        

        bool buttonEnabled = CollectableMissileCounter.Instance.MissileCollected > 0;

        if (weaponVisualButton != null)
        {
            weaponVisualButton.isEnabled = buttonEnabled;
        }

        if (weaponCountButton != null)
        {
            weaponCountButton.isEnabled = buttonEnabled;
        }
        weaponButtonTweenScale.enabled = buttonEnabled;

        if(weaponCount != null)
        {
            weaponCount.text = CollectableMissileCounter.Instance.MissileCollected.ToString();
        }
	}

    private void OnClick()
    {
        if(CollectableMissileCounter.Instance.MissileCollected > 0)
        {
            weaponControl.Trigger();
        }
        
    }
}
