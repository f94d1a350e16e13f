/*
 * Holds one bet tray's play and win labels and highlights. ButtonControl calls it to write "PLAY:
 * " and "WIN: " text and to toggle each highlight object.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonTray : MonoBehaviour { 

    public GameObject playHightlight;
    public GameObject winHightlight;
    public Text PlayTxt;
    public Text winTxt;

    public void UpdateWin(string text)
    {
        winTxt.text = "WIN: "+text;
    }

    public void UpdatePlay(string text)
    {
        PlayTxt.text = "PLAY: "+text;
    }


    public void EnableWinHightlight(bool enable)
    {
        winHightlight.SetActive(enable);

    }
    public void EnablePlayHightlight(bool enable)
    {
        playHightlight.SetActive(enable);

    }
}
