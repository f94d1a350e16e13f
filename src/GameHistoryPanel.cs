using System.Collections.Generic;
using UnityEngine;
using Aptitude;

// RT2 history: this session's rounds as GameController keeps them in gameHistoryList (emptied by
// GameR2.Init, one entry added per "lucky"), newest first, one LastGameHistory row each.
public class GameHistoryPanel : MonoBehaviour
{
    public GameObject historyPrefab;    // a row: carries LastGameHistory
    public Transform historyContent;

    public void OnHistoryPressed()
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
        gameObject.SetActive(true);

        // Destroy takes effect at the end of the frame, so the old rows are still children while
        // the new ones are added below.
        foreach (Transform child in historyContent)
        {
            Destroy(child.gameObject);
        }

        List<GameHistory> rounds = GameController.Instance.gameHistoryList;
        // Rounds are appended as they play, so walking backwards lists the newest first.
        for (int i = rounds.Count - 1; i >= 0; i--)
        {
            GameHistory x = rounds[i];
            LastGameHistory row = Instantiate(historyPrefab, historyContent).GetComponent<LastGameHistory>();
            // LastGameHistory.SetData parses a server date string that a session round doesn't carry:
            // the draw time is shown as kept (InfoPanel does the same with DrawTime)
            row.timeTxt.text = x.DrawTime;
            row.betAmtTxt.text = x.playedChips.ToString();
            row.winAmtTxt.text = x.winChips.ToString();
            // A lucky number of "37" is shown as "00".
            row.spinTxt.text = x.luckyNo == "37" ? "00" : x.luckyNo;
        }
    }
}
