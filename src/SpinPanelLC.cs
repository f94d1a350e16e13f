/*
 * Plays the win reveal on a grid of spin buttons named W followed by a key. StartSpin shows every
 * button, freezes the grid layout and passes the keys other than the lucky one to a coroutine. The
 * coroutine hides one random losing button per second until only the lucky one is left. The lucky
 * button then pulses, the sound stops, a power-spin sprite is chosen from GameController's
 * powerSpinValue, and GameLC12.HighlightWonNumber shows the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aptitude;
using UnityEngine;
using UnityEngine.UI;

public class SpinPanelLC : MonoBehaviour
{
    /// <summary>
    /// The twelve position keys; a button matches a key when its name is W followed by that key.
    /// </summary>
    private List<string> betButtonKeys = new List<string>
    {
        "00", "01", "02", "03",
        "10", "11", "12", "13",
        "20", "21", "22", "23"
    };
    public GameObject[] spinButtons;
    public GameObject anim2X;
    public Image powerSpinImage;

    public void Awake()
    {
        anim2X.SetActive(false);
    }

    public void StartSpin(string lucky,int totalWin,int powerSpin)
    {
        foreach (GameObject spinButton in spinButtons)
        {
            spinButton.SetActive(true);
        }
        // Disabling the layout keeps the remaining buttons in place as others are hidden, since a
        // layout group skips inactive children.
        transform.GetChild(0).GetComponent<GridLayoutGroup>().enabled = false;
        // A copy, so removing keys during the spin never changes betButtonKeys. A lucky key from
        // the list leaves 11 keys, while an unknown key leaves all 12 to be hidden.
        List<string> otherKeys = new List<string>();
        foreach (string s in betButtonKeys)
        {
            otherKeys.Add(s);
        }

        otherKeys.Remove(lucky);
        Debug.Log(otherKeys.Count+ " key list count");
        StartCoroutine(StartSpinAnim(lucky, totalWin, otherKeys,powerSpin));
    }

    IEnumerator StartSpinAnim(string lucky,int totalWin, List<string> otherKeys, int powerSpin)
    {
        // Resets the previous round: base sprite, any running pulse cancelled and scale set back
        // to 1.
        foreach (GameObject spinButton in spinButtons)
        {
            spinButton.GetComponent<Image>().sprite = UIManager.Instance.game.GetComponent<GameLC12>().betSprite;
            LeanTween.cancel(spinButton);
            spinButton.transform.localScale = new Vector3(1f,1f,1f);
        }
       
        GameController.Instance.wheelSpinSound.Play();
        anim2X.SetActive(true);
        powerSpinImage.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);

        // One loser disappears per second, so eleven losers take about eleven seconds. A key is
        // dropped only when a button named W plus that key is found, so every remaining key needs
        // such a button for the loop to end.
        while (otherKeys.Count > 0)
        {
            int keyIndex = UnityEngine.Random.Range(0, otherKeys.Count);
            Debug.Log(keyIndex + " A " + otherKeys.Count);
            foreach (GameObject spinButton in spinButtons)
            {
                if(spinButton.name == "W" + otherKeys[keyIndex])
                {
                    spinButton.SetActive(false);
                    otherKeys.Remove(otherKeys[keyIndex]);
                    break;
                }
            }
            yield return new WaitForSeconds(1f);
        }
        

        foreach (GameObject spinButton in spinButtons)
        {
            if (spinButton.name == "W" + lucky)
            {
                spinButton.GetComponent<Image>().sprite = UIManager.Instance.game.GetComponent<GameLC12>().winSprite;
                // Four scale steps of 0.5 seconds make a 2-second pulse, matching the wait below.
                LeanTween.scale(spinButton, new Vector3(1.1f, 1.1f, 1.1f), 0.5f).setOnComplete(()=> {
                    LeanTween.scale(spinButton, new Vector3(1f, 1f, 1f), 0.5f).setOnComplete(() => {
                        LeanTween.scale(spinButton, new Vector3(1.1f, 1.1f, 1.1f), 0.5f).setOnComplete(() => {
                            LeanTween.scale(spinButton, new Vector3(1f, 1f, 1f), 0.5f);
                        });
                    });
                });
                
            }
        }
        yield return new WaitForSeconds(2f);

        GameController.Instance.wheelSpinSound.Stop();
        foreach (GameObject spinButton in spinButtons)
        {
            if (spinButton.name == "W" + lucky)
            {
                Debug.Log(spinButton.name);
                int order = 0;
                // Maps the power value to a sprite index: 0 and 1 use sprite 4, values 2 to 5 use
                // sprites 0 to 3, and any other value keeps index 0.
                switch (GameController.Instance.powerSpinValue)
                {
                    case 0:
                    case 1:
                        order = 4;
                        break;
                    case 2:
                        order = 0;
                        break;
                    case 3:
                        order = 1;
                        break;
                    case 4:
                        order = 2;
                        break;
                    case 5:
                        order = 3;
                        break;
                }
                powerSpinImage.sprite = UIManager.Instance.game.GetComponent<GameLC12>().powerValSprite[order];

                AudioManager.Instance.PlayEffects(AudioManager.Effects.FINAL_NUMBER_LC);

                // The sprite above comes from GameController.powerSpinValue, while the powerSpin
                // argument is passed on here unchanged.
                UIManager.Instance.game.GetComponent<GameLC12>().HighlightWonNumber(lucky, totalWin, spinButton,powerSpin);
            }
        }

    }
}
