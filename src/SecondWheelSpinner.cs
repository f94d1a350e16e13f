/*
 * Shows one result image; StartSpin flickers random images every timerWaitTime seconds for five
 * seconds, then settles on the given index. SetImage indexes resultImages directly, so the index
 * must lie inside the array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SecondWheelSpinner : MonoBehaviour {

    public Image spinnerImage;
    public float timerWaitTime = 0.1f;
    public Sprite[] resultImages;
    private bool spin;
    private float timer;
    public void SetImage(int index)
    {
        spinnerImage.sprite = resultImages[index];
    }

    public void StartSpin(int index)
    {
        StartCoroutine(StartSpinner(index));
    }

    IEnumerator StartSpinner(int index)
    {
        spin = true;
        timer = timerWaitTime;
        yield return new WaitForSeconds(5f);
        spin = false;
        SetImage(index);
    }

    private void Update()
    {
        if(spin)
        {
            // The countdown runs after this check, so the first random image appears about one
            // wait after the spin starts.
            if (timer <= 0)
            {
                SetImage(Random.Range(0, resultImages.Length));
                timer = timerWaitTime;
            }
            timer -= Time.deltaTime;
        }
    }
}
