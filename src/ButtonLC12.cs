using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Aptitude;

// LC12 seat ("00".."23"): a ButtonJJ on the GameLC12 screen. The stake shows in child 1's text (which
// GameLC12.Init clears); LC12 has no remove mode, no wheel twin button, no chip highlight.
public class ButtonLC12 : ButtonJJ
{
    // true when the last group bet on this seat came from a row GroupBtnLC (set with parentName)
    public bool lastbetGroup;

    /// <summary>
    /// The "S" entry, pushed together with the count, marks a direct bet, so UndoBet pops it
    /// without touching a row group. It is pushed when the request is sent, not when it is
    /// answered.
    /// </summary>
    public override void numberSelection()
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        GameController.Instance.SendBetRequest(this.gameObject.name, OnError);
        groupBetCount++;
        parentName.Add("S");
    }

    public override void valueUpdates(int chip, bool undo = false)
    {
        chipValue = chip;
        if (chip > 0)
        {
            transform.GetChild(1).GetChild(0).GetComponent<Text>().text = chip.ToString();
            if (undo == false)
            {
                // betHistory keeps increments. chip is the seat's new total, so totals 10 then 25
                // record 10 and 15. An undo update sets the total without adding an entry.
                betHistory.AddLast(chip - lastBet);
                lastBet = chip;
            }
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, true);
        }
        else
        {
            clear();
        }
        UIManager.Instance.game.GetComponent<GameLC12>().UpdateTotalBalanceGroup();
    }

    // right click (ButtonJJ.OnPointerClick): the seat's last bet back; when it came with a row group's bet,
    // that group loses its share of it, as ButtonJJ.UndoBet does for GroupButtonJJ
    public override void UndoBet()
    {
        if (betHistory.Count > 0)
        {
            // parentName is a stack indexed by groupBetCount, and the decrement makes it point at
            // the last entry.
            if (parentName.Count > 0 && groupBetCount > 0)
            {
                groupBetCount--;
                if (parentName[groupBetCount] != "S")
                {
                    var parentRemove = GameObject.Find(parentName[groupBetCount]).GetComponent<GroupBtnLC>();
                    // The child index is a digit of the seat name. For seat "17", a row group
                    // takes 1 and any other group takes 7.
                    int child = int.Parse(this.name.Substring(parentRemove.row ? 0 : 1, 1));
                    if (parentRemove.childBetValue[child] > 0)
                    {
                        parentRemove.childBetValue[child] -= 1;
                        if (parentRemove.chipValueHistory.Count > 0)
                        {
                            parentRemove.chipValueHistory.RemoveAt(parentRemove.chipValueHistory.Count - 1);
                        }
                    }
                    parentRemove.UpdateTotalAmount();
                }
                parentName.RemoveAt(groupBetCount);
            }
            GameController.Instance.SendClearSingleBetRequest(betHistory.LastOrDefault(), seat);
        }
    }

    // GameManager.DisablePlay at betting time over: LC12 seats carry no "Play" caption to blank
    public override void clearPlay(bool enable)
    {
    }

    public override void clear()
    {
        GameController gameController = GameController.Instance;
        chipValue = 0;
        groupBetCount = 0;
        parentName.Clear();
        transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "";
        betHistory.Clear();
        lastBet = 0;
        UIManager.Instance.game.GetComponent<GameLC12>().UpdateTotalBalanceGroup();
        // The play buttons switch off only once no seat or group bet remains. REPEAT comes back on
        // if the previous round had bets.
        if (gameController.seatBetDict.Count <= 0 && gameController.groupBetDict.Count <= 0)
        {
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT,
                gameController.previousBet.Count > 0 || gameController.previousGroupBet.Count > 0);
        }
    }
}
