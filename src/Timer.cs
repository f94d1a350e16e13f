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
        float _timer = 90 - timer;
        gameObject.GetComponent<Image>().fillAmount = _timer/ 90f;
    }
}
