/*
 * Drives the nitro button UI from the player's car, which is found as the first Car driven by
 * Player or set through setCar. Each frame the progress bar eases toward the car's normalized
 * nitro amount, and the button's scale tween runs toward buttonScale while nitro is ready.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;


public class Boost : MonoBehaviour {

	public UIProgressBar progBar;
	public TweenScale tweenScale;
	public UILabel labelCount;
	public float buttonScale = 0.8f;
	public Car car;






	IEnumerator Start () {
		car = GetCurrentPlayerCar ();
		while (car == null) 
		{
			yield return null;
		}
	}


	public Car GetCurrentPlayerCar()
	{
		Car[] cars = FindObjectsOfType<Car> ();
		if (cars.Length > 0) {
			foreach(Car car in cars)
			{
				if(car.carDriver == Car.Driver.Player)
				{
					return car;
				}
			}
		}
		return null;
	}

	public void setCar(Car car) {

		this.car = car;
	}







	void Update () {


		if (car == null) {
			return;
		}


		progBar.alpha = 1;
		// An empty tank hides the bar and zeroes it at once instead of easing it down.
		if (car.Nitro.CurrentAmountNormalized == 0) {

			progBar.alpha = 0;
			progBar.value = 0;
		} else {

			progBar.value = Mathf.Lerp(progBar.value, car.Nitro.CurrentAmountNormalized, Time.deltaTime * 5);
		}
		
		if (car.Nitro.Ready) {

			tweenScale.to = new Vector3(buttonScale, buttonScale, buttonScale);

   			tweenScale.enabled = true;
			
		} else {

			tweenScale.to = new Vector3(1,1,1);


			// Once nitro is not ready, the tween is only switched off after the scale is back at
			// exactly one.
			if(tweenScale.transform.localScale == Vector3.one)
			{	

				tweenScale.enabled = false;
			}
		}
	}

	public void clickBoostButton()
	{
		if (car.Nitro.Ready) {	
			car.Nitro.IsActive = true;
		}
	}




}
