/*
 * Animates a roulette wheel and a ball that lands in the pocket of a given result. Start sets the
 * wheel object and its image rotating forever. SpinWheel then either steps the BallR2 component
 * through its parameters and snaps the ball into placeHolders[number] once it comes within mDFT,
 * or tweens the ball along a LeanTween path through paths that ends at the winning pocket.
 * placeHolders is indexed by the number itself, while paths follows wheel order as listed in
 * numbers, so paths[i] must sit at pocket numbers[i]. FixPos and SetBallToPos stop or place the
 * ball directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WheelR2 : MonoBehaviour
{
    /// <summary>
    /// Pocket positions indexed by number, for example placeHolders[17] is pocket 17.
    /// </summary>
    public Transform[] placeHolders;
    public Transform Ball, Ball1;
    public Transform[] paths;
    public Transform[] outerPaths;
    public int target = 0;
    public int[] pathIndex;
    public Vector3[] finalPath;
    /// <summary>
    /// Pocket labels in single-zero wheel order; SpinWheel(string) uses a label's position in this
    /// list as its index into paths.
    /// </summary>
    private string[] numbers = new string[] {   "0", "32", "15", "19", "4", "21", "2", "25", "17", "34", "6", "27", "13", "36", "11",
                                            "30", "8", "23", "10", "5", "24", "16", "33", "1", "20", "14", "31", "9", "22", "18",
                                            "29", "7", "28", "12", "35", "3", "26" };
    public List<Transform> pointssss = new List<Transform>();
    public GameObject wheelImage;
    public float distance;
    public Transform startPoint;
    private void Start()
    {
        // A loop count of -1 repeats forever: one full turn every 8 seconds, for both the wheel
        // object and wheelImage.
        LeanTween.rotateAroundLocal(this.gameObject, Vector3.back, 360, 8f).setLoopCount(-1);
        LeanTween.rotateAroundLocal(wheelImage, Vector3.back, 360, 8f).setLoopCount(-1);

        int i = 0;
        Vector3[] positions = new Vector3[paths.Length];
        foreach (Transform p in paths)
        {
            positions[i++] = p.position;
        }
        Reset();
    }

    public void SpinWheel(string luckyNo, float totalWon)
    {
        StartCoroutine(startRotation(luckyNo, totalWon));
    }

    /// <summary>
    /// Distance in world units at which the ball counts as having reached its pocket.
    /// </summary>
    public float mDFT = 5;

    /// <summary>
    /// luckyNo must parse to a valid placeHolders index, otherwise the coroutine throws before the
    /// ball is shown; totalWon is not read.
    /// </summary>
    IEnumerator startRotation(string luckyNo, float totalWon)
    {

        int targetNumber = int.Parse(luckyNo);
        BallR2 ball = Ball1.GetComponent<BallR2>();
        Transform target_T = placeHolders[targetNumber];
        ball.gameObject.SetActive(true);
        // Parenting the ball to the wheel makes it turn with the rotating wheel while it orbits.
        ball.transform.SetParent(transform);
        ball.enabled = true;

        // Four one-second stages step the parameters from 250,250,5 down to 200,200,3 before the
        // ball is checked against its target.
        ball.SetballParameters(250, 250, 5);
        ball.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);

        ball.SetballParameters(250, 250, 4);
        yield return new WaitForSeconds(1);

        ball.SetballParameters(220, 220, 4);
        yield return new WaitForSeconds(1);
        ball.SetballParameters(220, 220, 3);
        yield return new WaitForSeconds(1);
        ball.SetballParameters(200, 200, 3);
        distance = Vector3.Distance(target_T.position, ball.transform.position);
        // Checked once per frame; if the ball never comes within mDFT of the pocket, the coroutine
        // keeps waiting.
        while (distance > mDFT)
        {
            distance = Vector3.Distance(target_T.position, ball.transform.position);
            yield return null;
        }
        Debug.Log("Distance between ball and target " + Vector3.Distance(target_T.position, ball.transform.position));
        // Reparenting to the pocket, disabling the orbit script and zeroing localPosition snap the
        // ball into the pocket.
        ball.transform.SetParent(target_T);

        ball.enabled = false;

        ball.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// When several entries of numbers match lucky, the last match wins; a value not found leaves
    /// the index at 0.
    /// </summary>
    public void SpinWheel(string lucky)
    {
        Ball1.gameObject.SetActive(true);
        Debug.Log(lucky + " : lucky number");
        List<Vector3> pathPoints = new List<Vector3>();
        List<Vector3> finalPoints = new List<Vector3>();
        int luckyIndex = 0;
        for (int i = 0; i < numbers.Length; i++)
        {
            if (int.Parse(numbers[i]) == int.Parse(lucky))
            {
                luckyIndex = i;
            }
        }
        Debug.Log(luckyIndex);

        // Example with 37 paths and lucky at index 5: this loop adds paths 5 to 36 (32 points) and
        // the next adds 0 to 3, giving 36. Reversed, the ball runs 3,2,1,0,36,...,5 and ends on
        // the lucky pocket; index luckyIndex-1 is never added.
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
            for (int i = (finalPoints.Count - 1); i > -1; i--)
            {
                pathPoints.Add(finalPoints[i]);
            }
        }
        Vector3[] pathsToFollow = pathPoints.ToArray();
        Debug.Log(pathsToFollow.Length + " points length");
        LTBezierPath ltPath = new LTBezierPath(pathsToFollow);

        // The 2-second tween runs again 3 times; on completion the point list is cleared.
        LeanTween.moveLocal(Ball1.gameObject, ltPath.pts, 2f).setOrientToPath(false).setRepeat(3).setOnComplete(() =>
        {
            pathPoints.Clear();
            Debug.Log("Spin Complete");
        });
    }

    private void StopWheel()
    {
        LeanTween.cancel(this.gameObject);
        LeanTween.cancel(wheelImage);
    }

    /// <summary>
    /// For index above 12, walks the 12 slots before it; otherwise walks from 26+index to 36, then
    /// from 0 to index-1. The counter alternates two placeHolders with two paths entries and
    /// carries over between loops. For example, index 20 yields placeHolders 8 and 9, paths 10 and
    /// 11, then placeHolders 12 and 13. The target pocket is appended, the ball is moved to the
    /// first point and the Ball component gets its target.
    /// </summary>
    private void SpinWheel1(string lucky)
    {
        List<Vector3> path = new List<Vector3>();
        int index = int.Parse(lucky);
        pointssss.Clear();
        Transform target = placeHolders[index];
        int count = 0;

        if (index > 12)
        {
            for (int i = index - 12; i < index; i++)
            {

                if (count == 4)
                {
                    count = 0;
                }
                if (count < 2)
                {
                    pointssss.Add(placeHolders[i]);
                    path.Add(placeHolders[i].localPosition);
                    count++;
                }
                else
                {
                    pointssss.Add(paths[i]);
                    path.Add(paths[i].localPosition);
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
                {
                    count = 0;
                }
                if (count < 2)
                {
                    pointssss.Add(placeHolders[i]);
                    path.Add(placeHolders[i].localPosition);
                    count++;
                }
                else
                {
                    pointssss.Add(paths[i]);
                    path.Add(paths[i].localPosition);
                    count++;
                }
            }
            for (int i = 0; i < index; i++)
            {
                if (count == 4)
                {
                    count = 0;
                }
                if (count < 2)
                {
                    pointssss.Add(placeHolders[i]);
                    path.Add(placeHolders[i].localPosition);
                    count++;
                }
                else
                {
                    pointssss.Add(paths[i]);
                    path.Add(paths[i].localPosition);
                    count++;
                }
            }
        }

        pointssss.Add(target);
        path.Add(target.localPosition);
        Ball1.localPosition = pointssss[0].localPosition;
        Ball1.gameObject.SetActive(true);
        Debug.Log("Lucky Number : " + lucky);
        LeanTween.cancel(Ball1.gameObject);
        Ball1.GetComponent<Ball>().target = placeHolders[int.Parse(lucky)];
    }

    /// <summary>
    /// Stops any ball tween and the wheel's Animator and leaves the ball where it is; the LeanTween
    /// rotations started in Start keep running.
    /// </summary>
    public void FixPos()
    {

        LeanTween.cancel(Ball1.gameObject);
        GetComponent<Animator>().enabled = false;

        Debug.Log("fix pos started");

    }
    /// <summary>
    /// Places the ball at the world position of pocket num with no animation.
    /// </summary>
    public void SetBallToPos(int num)
    {
        Ball1.gameObject.SetActive(true);
        Ball1.transform.position = placeHolders[num].position;
    }
    public void Reset()
    {
    }
}
