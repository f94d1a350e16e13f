/*
 * Moves the object around an ellipse every frame, and separately offers a node-by-node path walk.
 * Update advances the angle counter by deltaTime times speedBall and places the object using the
 * cosine scaled by width and the sine scaled by height. MoveBalll steps toward
 * movePath[currentNodeID] and advances the index once within reachDis. After the last node it
 * clears moveBall and sets fixPos. UpdateBallPos runs the walk and then snaps to target once no
 * LeanTween tween is running on the object.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

    public float speedBall = 5f;
    public float width = 200;
    public float height = 200;


    /// <summary>
    /// Replaces the radii and angular speed but keeps counter, so the motion carries on from the
    /// current angle.
    /// </summary>
    public void SetballParameters(float w, float h , float s)
    {
        width = w;
        height = h;
        speedBall = s;
    }

    float counter;

    // Update is called once per frame
    void Update()
    {
        counter += Time.deltaTime * speedBall;

        // The cosine goes into the vector's y slot and the sine into x. With counter 0 this gives
        // localPosition (0, width, 0).
        float x = Mathf.Cos(counter) * width;
        float y = Mathf.Sin(counter) * height;
        float z = 0;

        transform.localPosition = new Vector3(y, x, z);
    }

    [Space]
    public Transform target;

    public bool moveBall;
    public Transform[] movePath;
    public int currentNodeID;
    public float reachDis = .1f;

    public float speed = 1;
    public float alternateSpeed = 2;
    public float rotSpeed = 10;

    public bool longPath;

    public bool startPosFix;

    public bool fixPos;

    public void MoveBalll()
    {

        // Snaps to the first node once, then clears the flag so later calls move normally.
        if (startPosFix)
        {
            transform.localPosition = movePath[0].localPosition;
            startPosFix = false;
        }

        Vector3 dirToTarget = (movePath[currentNodeID].position - transform.position);

        if (currentNodeID <= 24)
        {
            longPath = false;
        }

        // Outside reachDis the object moves at speed units per second. Inside it, the node counts
        // as reached and the next call targets the following node.
        if (dirToTarget.magnitude > reachDis)
        {

            dirToTarget = dirToTarget.normalized;
            transform.Translate(dirToTarget * speed * Time.deltaTime, Space.World);
            Quaternion targetDir = Quaternion.LookRotation(dirToTarget);
        }
        else
        {
            Debug.Log(currentNodeID + " offset max" + dirToTarget.sqrMagnitude);
            ChangeDestNode();
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position, reachDis);
    }

    void ChangeDestNode()
    {
        currentNodeID++;

        Debug.Log(currentNodeID + " nodesC");

        // Reaching an index equal to the node count ends the walk and hands over to the fixPos
        // snap.
        if (currentNodeID == movePath.Length)
        {
            moveBall = false;
            fixPos = true;
        }
    }

    void UpdateBallPos()
    {
        if (moveBall)
        {

            // Cancels tweens every call so they do not fight the manual movement.
            LeanTween.cancel(gameObject);

            MoveBalll();
        }

        // Waits until no tween is running before snapping onto target.
        if (fixPos && !LeanTween.isTweening(gameObject))
        {
            LeanTween.cancel(gameObject);

            transform.position = target.position;

        }
    }


}
