/*
 * Turns this transform about z to land on the item given by gameItemNumber[temp]. startRotation
 * sets a target of randomTime full turns, positive or negative depending on plus, plus the item's
 * angle, and animates there over swNum*randomTime seconds using the first animation curve.
 * startRotationImmediate uses the same target with zero duration, so the loop is skipped and the
 * wheel snaps into place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpinWheelnew: MonoBehaviour
{
	public List<int> prize;
	public List<AnimationCurve> animationCurves;

	float anglePerItem;
	public int randomTime;//no*360
	int itemNumber;

	public int[] gameItemNumber;
	public int temp = 0;
	float maxAngle;
	public float swNum;
	public bool plus = true;
	// Use this for initialization
	void Start()
	{
		// For example, 10 prizes give 36 degrees per item. This is set in Start, so a rotation
		// before Start uses 0.
		anglePerItem = 360f / prize.Count;
	}

	void WheelSpin()
	{
	}

	public void startRotation(string number, int wheelIndex)
	{

		itemNumber = gameItemNumber[temp];

		if (plus){
			// For example, with randomTime 5, item 3 and 36 degrees, the target is 1800+108=1908,
			// or -1800+108=-1692 when plus is false; both end at 108 degrees.
			maxAngle = 360 * randomTime + itemNumber * anglePerItem;
		}else{
			maxAngle = -360 * randomTime + itemNumber * anglePerItem;
		}
		
		StartCoroutine(SpinTheWheel(swNum*randomTime, maxAngle, number, wheelIndex));
	}

	public void startRotationImmediate(string number,int wheelIndex){

		itemNumber = gameItemNumber[temp];

		if (plus){
			maxAngle = 360 * randomTime + itemNumber * anglePerItem;
		}else{
			maxAngle = -360 * randomTime + itemNumber * anglePerItem;
		}
		
		StartCoroutine(SpinTheWheel(0f, maxAngle, number, wheelIndex));
	}

	IEnumerator SpinTheWheel(float time, float maxAngle, string number, int wheelIndex)
	{//Here max angle is "end angle" -360 * randomTime+itemno 
		float timer = 0;
		float startAngle = transform.eulerAngles.z;
		// The curve scales only the remaining turn from the current angle, and the final
		// assignment lands exactly on the target whatever the start angle was.
		maxAngle -= startAngle;

		int animationCurveNumber = 0;//taking the aniamtion curevenumber in the list

		while (timer < time)
		{
			
			float angle = maxAngle * animationCurves[animationCurveNumber].Evaluate(timer / time);
			transform.eulerAngles = new Vector3(0, 0, angle + startAngle);//changing the wheelangle which in turn spins the wheel
			timer += Time.deltaTime;
			yield return 0;
		}

		transform.eulerAngles = new Vector3(0, 0, maxAngle + startAngle);

	}

}
