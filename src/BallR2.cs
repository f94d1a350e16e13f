/*
 * Moves this object along an ellipse in its parent's space, x radius width and y radius height,
 * advancing the angle every frame.
 */
using UnityEngine;

public class BallR2 : MonoBehaviour
{

    private float counter;
    public float speedBall = 5f;
    public float width = 200f;
    public float height = 200f;

    public void SetballParameters(float w, float h, float s)
    {
        width = w;
        height = h;
        speedBall = s;
    }
    void Update()
    {
        // The angle is in radians, so a speed of 5 completes a lap in about 1.26 seconds.
        counter += Time.deltaTime * speedBall;

        float x = Mathf.Cos(counter) * width;
        float y = Mathf.Sin(counter) * height;
        float z = 0.0f;

        transform.localPosition = new Vector3(x, y, z);
    }
}
