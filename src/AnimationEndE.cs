/*
 * Deactivates the game object it is attached to whenever DisableObject is called.
 */
using UnityEngine;
public class AnimationEndE : MonoBehaviour
{
    public void DisableObject()
    {
        this.gameObject.SetActive(false);
    }
}
