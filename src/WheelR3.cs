/*
 * Rolls the RT3 ball to the winning pocket. SpinWheel starts a coroutine that puts the ball under
 * the wheel and steps its three parameters down once a second for four seconds. It then waits
 * frame by frame until the ball is within mDFT of the pocket's place holder, and fixes it there.
 */
using System.Collections;
using UnityEngine;

// RT3 wheel: WheelR2's wheel (place holders, Ball1, the turning wheel image, SetBallToPos) rolling a BallR3.
// placeHolders are indexed by number, 37 being 00: the server sends "37" for 00.
public class WheelR3 : WheelR2
{
    public void SpinWheel(string luckyNo, int totalWon)
    {
        StartCoroutine(RollBall(luckyNo));
    }

    IEnumerator RollBall(string luckyNo)
    {
        // luckyNo must parse as an index into placeHolders, so "37" gives the 00 holder;
        // non-numeric text or a number past the holders throws.
        int targetNumber = int.Parse(luckyNo);
        BallR3 ball = Ball1.GetComponent<BallR3>();
        Transform target_T = placeHolders[targetNumber];
        ball.gameObject.SetActive(true);
        ball.transform.SetParent(transform);
        ball.enabled = true;

        ball.SetballParameters(250, 250, 5);
        yield return new WaitForSeconds(1);

        ball.SetballParameters(250, 250, 4);
        yield return new WaitForSeconds(1);

        ball.SetballParameters(220, 220, 4);
        yield return new WaitForSeconds(1);
        ball.SetballParameters(220, 220, 3);
        yield return new WaitForSeconds(1);
        ball.SetballParameters(200, 200, 3);
        distance = Vector3.Distance(target_T.position, ball.transform.position);
        while (distance > mDFT)
        {
            yield return null;
            distance = Vector3.Distance(target_T.position, ball.transform.position);
        }
        ball.transform.SetParent(target_T);

        ball.enabled = false;

        ball.transform.localPosition = Vector3.zero;
    }
}
