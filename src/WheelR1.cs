/*
 * Animates the roulette wheel and its ball so the ball lands on a given result. SpinWheel(luckyNo,
 * totalWon) runs a coroutine that turns the wheel, feeds the Ball script decreasing settings, and
 * snaps the ball into placeHolders[result] once it is within mDFT. SpinWheel(lucky) instead tweens
 * the ball along paths points, starting from the result's position in numbers, then hands the
 * pocket to the Ball script. Both end in StopWheel, which cancels the rotation tweens, and Reset
 * hides the balls. placeHolders is indexed by the number itself, while paths is indexed by
 * position in numbers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class WheelR1 : MonoBehaviour
{
    public Transform ballStartPos;
    public Transform[] placeHolders;
    public Transform Ball;
    public Transform Ball1;
    public Transform[] paths;
    public Transform[] outerPaths;
    /// <summary>
    /// The 37 pockets in wheel order starting at 0. SpinWheel(lucky) looks a result up here to
    /// choose where the ball path begins.
    /// </summary>
    string[] numbers = new string[] { "0", "32", "15", "19", "4", "21", "2", "25", "17", "34", "6", "27", "13", "36", "11", "30", "8", "23", "10", "5", "24", "16", "33", "1", "20", "14", "31", "9", "22", "18", "29", "7", "28", "12", "35", "3", "26" };

    public int target;
    public int[] pathIndex;
    public Vector3[] finalPath;

    public GameObject wheelImage;
    public float distance;

    /// <summary>
    /// Distance, in world units, at which startRotation stops polling and snaps the ball to its
    /// pocket.
    /// </summary>
    public float mDFT = 5;

    public Transform startPoint;

    void Start()
    {
        int index = 0;

        Vector3[] positions = new Vector3[paths.Length];
        foreach (Transform t in paths)
        {
            positions[index++] = t.position;
        }
        Reset();
    }

    public List<Transform> pointssss = new List<Transform>();
    public void SpinWheel(string luckyNo, float totalWon)
    {
        StartCoroutine(startRotation(luckyNo, totalWon));
    }

    IEnumerator startRotation(string luckyNo, float totalWon)
    {
        // Both tweens turn the wheel and its image one full turn every 3 seconds on repeat, until
        // StopWheel cancels them.
        LeanTween.rotateAroundLocal(gameObject, Vector3.forward, 360, 3f).setLoopType(LeanTweenType.animationCurve);
        LeanTween.rotateAroundLocal(wheelImage, Vector3.forward, 360, 3f).setLoopType(LeanTweenType.animationCurve);

        // int.Parse throws on a non-numeric luckyNo, and placeHolders must have an entry at that
        // number's index.
        int targetNum = int.Parse(luckyNo);
        Ball ball = Ball1.GetComponent<Ball>();
        Transform target_T = placeHolders[targetNum];

        ball.gameObject.SetActive(true);
        ball.transform.SetParent(transform);
        ball.enabled = true;

        // The Ball settings step down at 0, 3 and 5 seconds, with the third argument going 10,
        // then 5, then 4.
        ball.SetballParameters(270, 270, 10);
        ball.gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        ball.SetballParameters(270, 270, 5f);
        yield return new WaitForSeconds(2f);
        ball.SetballParameters(270, 270, 4f);

        distance = Vector3.Distance(target_T.position, ball.transform.position);
        // Checked once per frame with no timeout; the coroutine continues only once the ball is
        // within mDFT of the target pocket.
        while (distance > mDFT)
        {
            distance = Vector3.Distance(target_T.position, ball.transform.position);
            yield return null;
        }
        Debug.Log("Distance between ball and target " + Vector3.Distance(target_T.position, ball.transform.position));
        // Parenting the ball to the pocket and zeroing its local position fixes it there, and
        // turning off the Ball script stops any further movement.
        ball.transform.SetParent(target_T);
        ball.enabled = false;
        ball.transform.localPosition = Vector3.zero;

        StopWheel();
    }

    /// <summary>
    /// Turns the wheel the other way, at 8 seconds per turn, and moves the ball along a LeanTween
    /// path instead of through the Ball script.
    /// </summary>
    public void SpinWheel(string lucky)
    {
        Ball1.gameObject.SetActive(true);
        Ball1.GetComponent<Ball>().fixPos = false;
        LeanTween.rotateAroundLocal(gameObject, Vector3.back, 360, 8f).setLoopType(LeanTweenType.animationCurve);
        LeanTween.rotateAroundLocal(wheelImage, Vector3.back, 360, 8f).setLoopType(LeanTweenType.animationCurve);

        Debug.Log(lucky + " : lucky number");
        List<Vector3> pathPoints = new List<Vector3>();
        List<Vector3> finalPoints = new List<Vector3>();

        // If lucky matches no pocket, luckyIndex stays 0 and the path starts at the 0 pocket.
        int luckyIndex = 0;
        for (int i = 0; i < numbers.Length; i++)
        {
            if (int.Parse(numbers[i]) == int.Parse(lucky))
            {
                luckyIndex = i;
            }
        }

        Debug.Log(luckyIndex);
        // With 37 paths and luckyIndex 5, this loop adds indexes 5 to 36 (32 points) and the next
        // adds 0 to 3 (4 points), reaching the cap of 36; index 4 is not added. With luckyIndex 0,
        // the cap stops this loop at index 35.
        for (int i = luckyIndex; i < paths.Length; i++)
        {
            if (finalPoints.Count < 36)
            {
                finalPoints.Add(paths[i].localPosition);
            }
        }
        Debug.Log(finalPoints.Count);
        for (int i = 0; i < luckyIndex - 1; i++)
        {
            if (finalPoints.Count < 36)
            {
                finalPoints.Add(paths[i].localPosition);
            }
        }

        if (finalPoints.Count > 0)
        {
            for (int i = 0; i < finalPoints.Count; i++)
            {
                pathPoints.Add(finalPoints[i]);
            }
        }
        Vector3[] pathsToFollow = pathPoints.ToArray();
        Debug.Log(pathsToFollow.Length + " points length");

        LTBezierPath lTBezierPath = new LTBezierPath(pathsToFollow);

        // The ball runs the path in 2 seconds with 3 repeats. On completion, the Ball script gets
        // the number's pocket and fixPos, and the wheel stops 1.5 seconds later.
        LeanTween.moveLocal(Ball1.gameObject, lTBezierPath.pts, 2f).setOrientToPath(false).setRepeat(3).setOnComplete
            (() => {
                pathPoints.Clear();
                Ball1.GetComponent<Ball>().target = placeHolders[int.Parse(lucky)];
                Ball1.GetComponent<Ball>().fixPos = true;
                Debug.Log("Spin Complete");
                Invoke("StopWheel", 1.5f);
            });
    }

    public void SetBallToPos(int num)
    {
        Ball1.gameObject.SetActive(true);
        Ball1.GetComponent<Ball>().target = placeHolders[num];
        Ball1.GetComponent<Ball>().fixPos = true;
    }


    /// <summary>
    /// Cancels every tween on the wheel and its image. It is also called by name through Invoke, so
    /// it must keep this name.
    /// </summary>
    void StopWheel()
    {
        LeanTween.cancel(gameObject);
        LeanTween.cancel(wheelImage);
    }
    /// <summary>
    /// Builds a path that alternates two placeHolders entries with two paths entries, with count
    /// cycling 0 to 3, and ends at the target pocket. For index 20 it walks 8 to 19. For index 12
    /// or below it walks from 26 + index up to 36, then 0 up to index - 1, carrying count across
    /// both loops, so index 5 gives 31 to 36 then 0 to 4. Ball1 jumps to the first point; no tween
    /// runs here.
    /// </summary>
    void SpinWheel1(string lucky)
    {
        List<Vector3> pathPoints = new List<Vector3>();
        int index = int.Parse(lucky);
        pointssss.Clear();
        Transform target = placeHolders[index];
        int count = 0;
        if (index > 12)
        {
            for (int i = index - 12; i < index; i++)
            {
                if (count == 4)
                    count = 0;
                if (count < 2)
                {
                    pointssss.Add(placeHolders[i]);

                    pathPoints.Add(placeHolders[i].localPosition);

                    count++;
                }
                else
                {
                    pointssss.Add(paths[i]);
                    pathPoints.Add(paths[i].localPosition);
                    count++;
                }
            }
        }
        else
        {
            for (int i = 26 + index; i < 37; i++)
            {
                Debug.Log(i + " i");
                if (count == 4)
                    count = 0;
                if (count < 2)
                {
                    pointssss.Add(placeHolders[i]);
                    pathPoints.Add(placeHolders[i].localPosition);

                    count++;
                }
                else
                {
                    pointssss.Add(paths[i]);
                    pathPoints.Add(paths[i].localPosition);
                    count++;
                }
            }

            for (int i = 0; i < index; i++)
            {
                if (count == 4)
                    count = 0;
                if (count < 2)
                {
                    pointssss.Add(placeHolders[i]);
                    pathPoints.Add(placeHolders[i].localPosition);

                    count++;
                }
                else
                {
                    pointssss.Add(paths[i]);
                    pathPoints.Add(paths[i].localPosition);
                    count++;
                }
            }
        }
        pointssss.Add(target);
        pathPoints.Add(target.localPosition);


        Ball1.localPosition = pointssss[0].localPosition;

        Ball1.gameObject.SetActive(true);
        Debug.Log("Lucky Number : " + lucky);
        LeanTween.cancel(Ball1.gameObject);

        Ball1.GetComponent<Ball>().target = placeHolders[int.Parse(lucky)];
    }

    /// <summary>
    /// The object must have an Animator, or disabling it throws.
    /// </summary>
    public void FixPos()
    {
        LeanTween.cancel(Ball1.gameObject);
        GetComponent<Animator>().enabled = false;
        Debug.Log("fix pos started");
        Ball1.GetComponent<Ball>().fixPos = true;

    }

    /// <summary>
    /// Only Ball1 is moved back to its fixed start position, but both Ball and Ball1 are hidden.
    /// </summary>
    public void Reset()
    {
        Ball1.transform.localPosition = new Vector3(-0.01501465f, 1.667f, -7.27f);
        Ball.gameObject.SetActive(false);
        Ball1.gameObject.SetActive(false);
    }

}
