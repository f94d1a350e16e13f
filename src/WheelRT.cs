/*
 * Animates a second roulette wheel in double-zero order, with pocket 37 standing for 00, together
 * with its two balls. The wheel and its image idle-spin together on looping LeanTween rotations.
 * SpinWheel speeds both up and runs Ball around outerPaths, then hides it, shows Ball1, schedules
 * SlowWheel and calls SpinWheel1. SpinWheel1 collects the pocket and path transforms leading to
 * the winning pocket into pointssss and places Ball1 on that pocket. Each speed change goes
 * through ResetWheel, which cancels the running tweens and copies the image's rotation onto the
 * wheel so both restart aligned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WheelRT : MonoBehaviour
{
    /// <summary>
    /// Indexed by pocket number from 0 to 37, not by wheel position.
    /// </summary>
    public Transform[] placeHolders;
    LTBezierPath cr, fp;
    public Transform Ball;
    public Transform Ball1;
    /// <summary>
    /// Read as paths[37 - i], so it is expected to hold 38 entries.
    /// </summary>
    public Transform[] paths;
    public Transform[] outerPaths;
    public int target;
    public int[] pathIndex;
    public Vector3[] finalPath;
    public GameObject wheelImage;
    public Transform startPoint;
    string[] numbers = new string[] { "0", "28", "9", "26", "30", "11", "7", "20", "32", "17", "5", "22", "34", "15", "3", "24", "36", "13", "1", "37", "27", "10", "25", "29", "12", "8", "19", "31", "18", "6", "21", "33", "16", "4", "23", "35", "14", "2" };
    /// <summary>
    /// Rebuilt on each SpinWheel1 call with the transforms passed on the way to the winning pocket.
    /// </summary>
    public List<Transform> pointssss = new List<Transform>();
    private void Start()
    {
        // Both objects turn once every 10 seconds with no end (loop count −1).
        LeanTween.rotateAroundLocal(this.gameObject, Vector3.forward, 360, 10f).setLoopCount(-1);
        LeanTween.rotateAroundLocal(wheelImage, Vector3.forward, 360, 10f).setLoopCount(-1);

        int index = 0;
        Vector3[] positions = new Vector3[paths.Length];
        foreach (var item in paths)
        {
            positions[index++] = item.position;
        }
        // Reset parks Ball at its start position and hides both balls.
        Reset();
    }

    private void ResetWheel()
    {
        LeanTween.cancel(this.gameObject);
        LeanTween.cancel(wheelImage);
        this.GetComponent<RectTransform>().localRotation =
            wheelImage.GetComponent<RectTransform>().localRotation;
    }

    public void SpinWheel(string lucky)
    {
        ResetWheel();
        LeanTween.rotateAroundLocal(this.gameObject, Vector3.forward, 360, 4f).setLoopCount(-1);
        LeanTween.rotateAroundLocal(wheelImage, Vector3.forward, 360, 4f).setLoopCount(-1);
        Ball.gameObject.SetActive(true);
        Ball1.gameObject.SetActive(false);
        List<Vector3> pathPoints = new List<Vector3>();
        foreach (Transform item in outerPaths)
        {
            pathPoints.Add(item.localPosition);
        }
        // Each lap along the spline through the outer points takes one second and is repeated six
        // times before the completion handler runs.
        LeanTween.moveSplineLocal(Ball.gameObject, pathPoints.ToArray(), 1f).setOrientToPath(false).setRepeat(6).setOnComplete(() =>
        {
            ResetWheel();
            LeanTween.rotateAroundLocal(this.gameObject, Vector3.forward, 360, 4f).setLoopCount(-1);
            LeanTween.rotateAroundLocal(wheelImage, Vector3.forward, 360, 4f).setLoopCount(-1);
            // SlowWheel steps the turn period through 5, 7 and 10 seconds, one second apart,
            // ending at idle speed.
            Invoke("SlowWheel", 2f);
            pathPoints.Clear();
            Ball.gameObject.SetActive(false);
            Ball1.gameObject.SetActive(true);
            SpinWheel1(lucky);
        });
    }

    public void SlowWheel()
    {
        StartCoroutine(SlowingWheel());
    }

    IEnumerator SlowingWheel()
    {
        ResetWheel();
        LeanTween.rotateAroundLocal(this.gameObject, Vector3.forward, 360, 5f).setLoopCount(-1);
        LeanTween.rotateAroundLocal(wheelImage, Vector3.forward, 360, 5f).setLoopCount(-1);
        yield return new WaitForSeconds(1f);
        ResetWheel();
        LeanTween.rotateAroundLocal(this.gameObject, Vector3.forward, 360, 7f).setLoopCount(-1);
        LeanTween.rotateAroundLocal(wheelImage, Vector3.forward, 360, 7f).setLoopCount(-1);
        yield return new WaitForSeconds(1f);
        ResetWheel();
        LeanTween.rotateAroundLocal(this.gameObject, Vector3.forward, 360, 10f).setLoopCount(-1);
        LeanTween.rotateAroundLocal(wheelImage, Vector3.forward, 360, 10f).setLoopCount(-1);
    }

    /// <summary>
    /// Scratch arrays reused by every SpinWheel1 call, sized for 38 pockets.
    /// </summary>
    string[] finalNumbers = new string[38];
    Transform[] reversePath = new Transform[38];
    Transform[] reversePlaceHolder = new Transform[38];
    private void SpinWheel1(string lucky)
    {
        List<Vector3> path = new List<Vector3>();
        int targetIndex = Int32.Parse(lucky);

        pointssss.Clear();
        Transform targetPlaceHolder = placeHolders[targetIndex];

        // Reversed wheel order: finalNumbers[0] is "2" and finalNumbers[37] is "0".
        for (int i = 0; i < numbers.Length; i++)
        {
            finalNumbers[i] = numbers[37 - i];
        }

        for (int i = 0; i < paths.Length; i++)
        {
            reversePath[i] = paths[37 - i];
        }

        for (int i = 0; i < placeHolders.Length; i++)
        {
            // reversePlaceHolder[i] is the pocket transform for the i-th label in reversed order.
            reversePlaceHolder[i] = placeHolders[Int32.Parse(finalNumbers[i])];
        }

        // targetIndex now becomes the position of lucky in the reversed order instead of the
        // number itself, so lucky "2" gives 0. A label not in the table keeps the parsed number.
        for (int i = 0; i < finalNumbers.Length; i++)
        {
            if (finalNumbers[i] == lucky)
            {
                targetIndex = i;
            }
        }

        // count cycles from 0 to 3: steps 0 and 1 take pocket transforms and steps 2 and 3 take
        // path transforms, so the two alternate in pairs.
        int count = 0;
        // The twelve positions before the target are used. At position 12 or below, the walk
        // starts at 26 + targetIndex and wraps past 37 to 0; for example, targetIndex 5 visits 31
        // to 37 and then 0 to 4.
        if (targetIndex > 12)
        {
            for (int i = targetIndex - 12; i < targetIndex; i++)
            {
                if (count == 4)
                {
                    count = 0;
                }
                if (count < 2)
                {
                    pointssss.Add(reversePlaceHolder[i]);
                    path.Add(reversePlaceHolder[i].localPosition);
                    count++;
                }
                else
                {
                    pointssss.Add(reversePath[i]);
                    path.Add(reversePath[i].localPosition);
                    count++;
                }
            }
        }
        else
        {
            for (int i = 26 + targetIndex; i < 38; i++)
            {
                Debug.Log(i + " i");
                if (count == 4)
                {
                    count = 0;
                }
                if (count < 2)
                {

                    pointssss.Add(reversePlaceHolder[i]);
                    path.Add(reversePlaceHolder[i].localPosition);
                    count++;
                }
                else
                {
                    pointssss.Add(reversePath[i]);
                    path.Add(reversePath[i].localPosition);
                    count++;
                }
            }
            for (int i = 0; i < targetIndex; i++)
            {
                if (count == 4)
                {
                    count = 0;
                }
                if (count < 2)
                {
                    pointssss.Add(reversePlaceHolder[i]);
                    path.Add(reversePlaceHolder[i].localPosition);
                    count++;
                }
                else
                {
                    pointssss.Add(reversePath[i]);
                    path.Add(reversePath[i].localPosition);
                    count++;
                }
            }
        }
        // The winning pocket always closes the list.
        pointssss.Add(targetPlaceHolder);
        path.Add(targetPlaceHolder.localPosition);
        // Ball1 is put straight onto the winning pocket by world position and turned toward its
        // parent, using the parent's backward axis as up.
        Ball1.position = placeHolders[Int32.Parse(lucky)].position;
        Ball1.LookAt(Ball1.parent, -Ball1.parent.forward);

        Ball1.gameObject.SetActive(true);
        LeanTween.cancel(Ball1.gameObject);
    }

    public void ChangeSpeed0()
    {
    }

    /// <summary>
    /// Stops Ball1's tweens and turns off this object's Animator, which must exist or the access
    /// throws.
    /// </summary>
    public void FixPos()
    {
        LeanTween.cancel(Ball1.gameObject);
        GetComponent<Animator>().enabled = false;
        Debug.Log("fix pos started");
    }

    public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType)
    {
        // Whatever the arguments, it only calls UIManager.OpenPanel with false.
        UIManager.Instance.OpenPanel(false);
    }

    public void Reset()
    {
        // Fixed local start position for Ball, set before it is hidden.
        Ball.transform.localPosition = new Vector3(-0.01501465f, 1.6670f, -7.270f);
        Ball.gameObject.SetActive(false);
        Ball1.gameObject.SetActive(false);
    }
}
