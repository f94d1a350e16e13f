/*
 * Exposes a scene Timer found on first access and turns a count into the fill of its Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    private static Timer timer;
    public static Timer Instance
    {
        get
        {
            if (timer == null)
            {
                timer = FindObjectOfType<Timer>();
            }
            return timer;
        }
    }

    public void updateImageTimer(int timer)
    {
        // Example: 30 gives (90 - 30) / 90 = 0.67; 0 fills the image fully and 90 empties it.
        gameObject.GetComponent<Image>().fillAmount = (90 - timer) / 90f;
    }
}
