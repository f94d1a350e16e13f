/*
 * Caches the frame's Animator in Start; PlayHighlightAnim enables it and jumps straight to
 * "FrameAnim" at normal speed, while Reset only deactivates the frame.
 */
using Aptitude;
using UnityEngine;

public class HighLightJJ : MonoBehaviour
{
    public GameObject frame;
    Animator animator;
    public GameObject HighLightBG;

    // Start is called before the first frame update
    void Start()
    {
        animator = frame.GetComponent<Animator>();
    }

    public void Reset()
    {
        frame.SetActive(false);
    }

    public void PlayHighlightAnim()
    {
        animator.enabled = true;
        animator.speed = 1;
        animator.CrossFade("FrameAnim", 0);
    }
}
