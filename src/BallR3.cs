/*
 * Moves the object around an ellipse in local space, advancing its angle by speedBall radians per
 * second; SetballParameters retunes it mid-orbit.
 */
using UnityEngine;
public class BallR3 : MonoBehaviour
{
    public float speedBall = 5;
    public float width = 200;
    public float height = 200;
    float counter;
    public void SetballParameters(float w, float h, float s)
    {
        width = w;
        height = h;
        speedBall = s;
    }

    private void Update()
    {
        counter += Time.deltaTime * speedBall;

        var x = Mathf.Cos(counter) * width;
        var y = Mathf.Sin(counter) * height;
        var z = 0f;
        // Sine goes to x and cosine to y, so width scales the vertical axis.
        transform.localPosition = new Vector3(y, x, z);
    }

}
