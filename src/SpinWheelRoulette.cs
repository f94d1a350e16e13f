/*
 * Turns this wheel to a target angle along an animation curve, and runs a ball around a path
 * before dropping it into the winning pocket. startRotation finds the result's position in
 * numbers, the single-zero wheel order, and loops the ball over a Bezier built from ballmovePath.
 * It then parks the ball on the placeHolders entry at that position. The wheel's end angle comes
 * from randomTime full turns plus gameItemNumber[temp] slots, and Start must have run so that
 * anglePerItem is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpinWheelRoulette : MonoBehaviour
{
    public List<int> prize;
    public List<AnimationCurve> animationCurves;
    float anglePerItem;

    public int randomTime;
    private int itemNumber;
    public int[] gameItemNumber;
    public int temp = 0;
    float maxAngle;
    public float swNum;

    public bool plus = true;
    public Transform[] placeHolders;
    public Transform ball;
    public Transform[] ballmovePath;
    string[] numbers = new string[] { "0", "32", "15", "19", "4", "21", "2", "25", "17", "34", "6", "27", "13", "36", "11", "30", "8", "23", "10", "5", "24", "16", "33", "1", "20", "14", "31", "9", "22", "18", "29", "7", "28", "12", "35", "3", "26" };
    void Start()
    {
        ball.gameObject.SetActive(false);
        // prize supplies only the slot count, so 37 entries give about 9.73 degrees per slot.
        anglePerItem = 360f / prize.Count;
    }

    public void startRotation(string number, int wheelIndex)
    {
        try
        {
            // Result 37, shown as 00 elsewhere, has no pocket in this table, so nothing happens
            // for it.
            if (number != "37")
            {
                List<Vector3> path = new List<Vector3>();

                ball.SetParent(transform.parent);
                ball.SetSiblingIndex(1);

                int winNumberIndex = 0;
                for (int i = 0; i < numbers.Length; i++)
                {
                    // A label that fails to parse throws into the catch below, which only logs it.
                    if (Int32.Parse(numbers[i]) == Int32.Parse(number))
                        winNumberIndex = i;
                }
                // The path runs from the last ballmovePath point back to the first and then
                // forward again, so the ball goes out and returns.
                for (int i = ballmovePath.Length - 1; i > -1; i--)
                {
                    path.Add(ballmovePath[i].localPosition);
                }

                for (int i = 0; i < ballmovePath.Length; i++)
                {
                    path.Add(ballmovePath[i].localPosition);
                }
                Debug.Log(number + " " + path.Count + " " + gameObject.name);
                LTBezierPath newPath = new LTBezierPath(path.ToArray());

                ball.gameObject.SetActive(true);
                // Each pass takes one second and is repeated five times; on completion the ball is
                // reparented into the winning pocket and slides to its centre over one second.
                LeanTween.moveLocal(ball.gameObject, newPath.pts, 1f).setOrientToPath(false).setRepeat(5).setOnComplete(() =>
                {
                    Debug.Log("Ball Spin Done");

                    LeanTween.cancel(ball.gameObject);
                    ball.gameObject.SetActive(true);
                    ball.SetParent(placeHolders[winNumberIndex]);
                    LeanTween.moveLocal(ball.gameObject, new Vector3(0, 0, 0), 1f).setOnComplete(() =>
                    {
                        ball.localPosition = new Vector3(0, 0, 0);
                    });

                });

                itemNumber = gameItemNumber[temp];
                if (plus)
                {
                    // Example: randomTime 3, itemNumber 5 and 37 slots give 1080 + 48.6, about
                    // 1128.6 degrees; with plus false the full turns run the other way, −1080 +
                    // 48.6.
                    maxAngle = 360 * randomTime + (itemNumber * anglePerItem);
                }
                else
                {
                    maxAngle = -360 * randomTime + (itemNumber * anglePerItem);
                }
                StartCoroutine(SpinTheWheel(swNum * randomTime, maxAngle, number, wheelIndex));
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex);
        }
    }

    public void startRotationImmediate(string number, int wheelIndex)
    {
        itemNumber = gameItemNumber[temp];
        if (plus)
        {
            maxAngle = 360 * randomTime + (itemNumber * anglePerItem);
        }
        else
        {
            maxAngle = -360 * randomTime + (itemNumber * anglePerItem);
        }
        // A zero duration skips the loop, so the wheel jumps straight to the end angle.
        StartCoroutine(SpinTheWheel(0, maxAngle, number, wheelIndex));
    }

    private IEnumerator SpinTheWheel(float time, float maxAngle, string number, int wheelIndex)
    {
        float timer = 0.0f;
        float startAngle = transform.eulerAngles.z;

        // Making the angle relative to the current z lets the curve scale only the remaining turn.
        // The final assignment after the loop pins the exact end angle, which the loop stops short
        // of.
        maxAngle = maxAngle - startAngle;
        while (timer < time)
        {
            float angle = maxAngle * animationCurves[0].Evaluate(timer / time);
            transform.eulerAngles = new Vector3(0.0f, 0.0f, angle + startAngle);
            timer += Time.deltaTime;
            yield return 0;
        }

        transform.eulerAngles = new Vector3(0.0f, 0.0f, maxAngle + startAngle);
    }

}
