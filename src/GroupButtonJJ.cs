/*
 * Drives one group-bet button: a click sends a bet for its row or column of seats through
 * GameController or, in remove mode, undoes the latest one, and the button shows the resulting
 * total on its own child chip, on valueChipG and on wheelButton's chip. That total comes from
 * GetTotalWinAmt, which sums chipValueHistory only while every connect seat holds a positive bet
 * in seatBetDict and GroupbetCount is above zero. valueUpdates and OnUndo keep betHistory and
 * lastBet in step as a list of increments, and clear resets both together with the UI. Start must
 * run before any other call, since it allocates childBetValue and betHistory and registers the
 * button in GameManager.clearbtnCJJ; valueChipG and wheelButton must be set from outside.
 */
using Aptitude;
using Sfs2X.Entities.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class GroupButtonJJ : MonoBehaviour
{
    public enum GroupBetType
    {
        AH,
        AS,
        AD,
        AC,
        AJ,
        AQ,
        AK
    }

    public bool isButtonGroup;
    [Header("Buttons")]
    public string[] ConnectButtons;
    [Space]

    public List<int> chipValueHistory = new List<int>();
    GameController gameController;
    public int ChipValue { get; set; }
    public GroupBetType _groupBetTypes;
    /// <summary>
    /// Running total behind betHistory: valueUpdates records chip minus lastBet and then sets
    /// lastBet to chip, OnUndo subtracts the popped increment, and ClickBtn sets it to the current
    /// chip.
    /// </summary>
    int lastBet;
    public GameObject valueChipG { get; set; }
    public LinkedList<int> betHistory { get; set; }
    public string seat;
    /// <summary>
    /// True makes Undo walk four seats keyed index then tab and makes hasAllConnectbuttons check
    /// three keys; false walks five seats keyed tab then index and checks four keys. Row and tab
    /// are also sent in ClickBtn's request.
    /// </summary>
    public bool row;
    public int tab;
    public Transform wheelButton;
    public bool isGroupbet;
    public int[] childBetValue;
    /// <summary>
    /// Undo lowers it but never below zero; while it is zero GetTotalWinAmt returns 0.
    /// </summary>
    public int GroupbetCount;
    public int totalGroupAmount;

    private void Start()
    {
        childBetValue = new int[ConnectButtons.Length];
        GroupbetCount = 0;
        chipValueHistory.Clear();
        seat = gameObject.name;
        gameController = GameController.Instance;
        betHistory = new LinkedList<int>();
        GameManager.clearbtnCJJ.Add(this);
    }

    /// <summary>
    /// In remove mode it runs Undo without the button sound; otherwise it records the current chip
    /// in lastBet and asks GameController to place the bet, with OnError handling any failure.
    /// </summary>
    public void ClickBtn()
    {
        if (UIManager.Instance.RemoveMode)
        {
            Undo();
        }
        else
        {
            AudioManager.Instance.PlayMusic(
            AudioManager.Music.BUTTON);
            lastBet = gameController.curChip;
            gameController.SendBetArrayRequest(
                2,
                row,
                tab,
                name,
                OnError
            );
        }
    }

    /// <summary>
    /// Sends one seat-and-bet entry for each seat of this row or column found in seatBetDict, after
    /// lowering that seat's groupBetCount, removing this button from its parentName and refreshing
    /// the total. GroupbetCount and every positive childBetValue counter drop by one first, even if
    /// no seat matches, and isGroupbet is cleared before sending.
    /// </summary>
    private void Undo()
    {
        Debug.Log(chipValueHistory.Count + " chipvalue history");
        AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
        var seats = new SFSArray();
        if (GroupbetCount > 0)
        {
            GroupbetCount--;
        }
        for (int i = 0; i < childBetValue.Length; i++)
        {
            if (childBetValue[i] > 0)
            {
                childBetValue[i]--;
            }
        }
        if (chipValueHistory.Count > 0)
        {
            string seat = null;
            if (row == true)
            {
                // Row keys are index then tab: with tab 3 the loop tries "03", "13", "23" and
                // "33".
                for (int i = 0; i < 4; i++)
                {
                    seat = i + tab.ToString();
                    if (GameController.Instance.seatBetDict.ContainsKey(seat))
                    {
                        // Each matched key must also be the name of a GameObject in the scene,
                        // since GameObject.Find returns null otherwise and GetComponent then
                        // throws.
                        if (GameObject.Find(seat).GetComponent<ButtonJJ>())
                        {
                            GameObject.Find(seat).GetComponent<ButtonJJ>().groupBetCount--;
                            GameObject.Find(seat).GetComponent<ButtonJJ>().parentName.Remove(name);
                            UpdateTotalAmount();
                        }

                        // Every seat in this payload gets the same newest group chip value, and
                        // here a seat is added even when its GameObject has no ButtonJJ.
                        int chipValue = chipValueHistory[chipValueHistory.Count - 1];
                        var seatBet = new SFSObject();
                        seatBet.PutText("seat", seat);
                        seatBet.PutInt("bet", chipValue);
                        seats.AddSFSObject(seatBet);
                    }
                }
            }
            else
            {
                // Column keys are tab then index: with tab 3 the loop tries "30" through "34".
                for (int i = 0; i < 5; i++)
                {
                    seat = tab + i.ToString();
                    if (GameController.Instance.seatBetDict.ContainsKey(seat))
                    {
                        if (GameObject.Find(seat).GetComponent<ButtonJJ>())
                        {
                            GameObject.Find(seat).GetComponent<ButtonJJ>().groupBetCount--;
                            GameObject.Find(seat).GetComponent<ButtonJJ>().parentName.Remove(name);
                            UpdateTotalAmount();
                        }
                        int chipValue = chipValueHistory[chipValueHistory.Count - 1];
                        var seatBet = new SFSObject();
                        seatBet.PutText("seat", seat);
                        seatBet.PutInt("bet", chipValue);
                        seats.AddSFSObject(seatBet);
                    }
                }
            }
            // Popped once after the loop, so all seats share one value and one undo consumes
            // exactly one entry.
            chipValueHistory.RemoveAt(chipValueHistory.Count - 1);
        }
        else
        {
            string seat = null;
            if (row == true)
            {
                for (int i = 0; i < 4; i++)
                {
                    seat = i + tab.ToString();
                    if (GameController.Instance.seatBetDict.ContainsKey(seat))
                    {
                        // Without group history each seat's own newest increment is sent, 0 via
                        // LastOrDefault if its betHistory is empty; seats without a ButtonJJ are
                        // skipped.
                        ButtonJJ betBtn = null;
                        if (GameObject.Find(seat).GetComponent<ButtonJJ>())
                        {
                            betBtn = GameObject.Find(seat).GetComponent<ButtonJJ>();
                            betBtn.groupBetCount--;
                            betBtn.parentName.Remove(name);
                            UpdateTotalAmount();
                        }
                        if (betBtn == null) continue;
                        int chipValue = betBtn.betHistory.LastOrDefault();
                        var seatBet = new SFSObject();
                        seatBet.PutText("seat", seat);
                        seatBet.PutInt("bet", chipValue);
                        seats.AddSFSObject(seatBet);
                    }
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    seat = tab + i.ToString();
                    if (GameController.Instance.seatBetDict.ContainsKey(seat))
                    {
                        ButtonJJ betBtn = null;
                        if (GameObject.Find(seat).GetComponent<ButtonJJ>())
                        {
                            betBtn = GameObject.Find(seat).GetComponent<ButtonJJ>();
                            betBtn.groupBetCount--;
                            betBtn.parentName.Remove(name);
                            UpdateTotalAmount();
                        }
                        if (betBtn == null) continue;
                        int chipValue = betBtn.betHistory.LastOrDefault();
                        var seatBet = new SFSObject();
                        seatBet.PutText("seat", seat);
                        seatBet.PutInt("bet", chipValue);
                        seats.AddSFSObject(seatBet);
                    }
                }
            }
        }
        isGroupbet = false;
        gameController.SendUndoGroupBetRequest(
            seats);
        Debug.Log(chipValueHistory.Count + " chipvalue history after after");
    }

    /// <summary>
    /// Maps the two known failure types to their status messages; any other exception leaves error
    /// empty, and that empty text still goes to the status line when a game is open.
    /// </summary>
    private void OnError(Exception e)
    {
        var error = "";
        if (e is NotEnoughCoinsException)
            error = Constants.NOT_ENOUGH_POINTS;
        else if (e is MaxLimitReachedException)
            error = Constants.MAX_LIMIT_REACHED;

        if (UIManager.Instance.game != null)
            UIManager.Instance.UpdateStatusMsg(error);
    }

    /// <summary>
    /// Drops the key from groupBetDict, hides the chips on valueChipG and wheelButton with a white
    /// "Play" label, and zeroes ChipValue, betHistory and lastBet. Only when no seat or group bet
    /// is left does it also disable Clear, Double and Remove, show the chip highlight and leave
    /// remove mode, enabling Repeat only if a previous bet of either kind is stored.
    /// </summary>
    public void clear()
    {
        GameJoker gj = UIManager.Instance.game.GetComponent<GameJoker>();
        Debug.Log("clear called");
        gameController.groupBetDict.Remove(gameObject.name);
        valueChipG.GetComponent<Image>().enabled = false;

        valueChipG.transform.GetChild(0).GetComponent<Text>().text = "Play";
        valueChipG.transform.GetChild(0).GetComponent<Text>().GetComponent<Text>().color = Color.white;

        wheelButton.GetChild(3).GetComponent<Image>().enabled = false;
        wheelButton.GetChild(3).GetChild(0).GetComponent<Text>().text = "Play";
        wheelButton.GetChild(3).GetChild(0).GetComponent<Text>().color = Color.white;

        ChipValue = 0;
        betHistory.Clear();
        lastBet = 0;

        if (gameController.seatBetDict.Count <= 0 && gameController.groupBetDict.Count <= 0)
        {
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
            gj.chipHighlight.gameObject.SetActive(true);
            gj.RemoveMode = false;
            if (gameController.previousBet.Count > 0 || gameController.previousGroupBet.Count > 0)
            {
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
            }
            else
            {
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
            }
        }
    }
    /// <summary>
    /// Pops the newest increment, subtracts it from lastBet and redraws chip, the caller's new
    /// total, in undo mode so nothing new is recorded. Example: history 100, 50 with lastBet 150
    /// and chip 100 leaves history 100 and lastBet 100. betHistory must not be empty, as
    /// LinkedList.RemoveLast throws then; once it empties, clear runs.
    /// </summary>
    public void OnUndo(int chip)
    {
        int betGain = betHistory.LastOrDefault();
        betHistory.RemoveLast();
        lastBet -= betGain;

        valueUpdates(chip, true);

        // RETURN AND CLEAR UI CHIP VALUE HERE
        if (betHistory.Count <= 0)
        {
            clear();
            gameController.groupBetDict.Remove(gameObject.name);
        }
    }

    /// <summary>
    /// chip is the new total, not an added amount: it is drawn on valueChipG and both child-3
    /// chips, the sprite is picked, and unless undo is set the increment over lastBet is appended.
    /// Example: lastBet 100 and chip 150 append 50 and set lastBet to 150. A chip of zero or less
    /// goes to clear instead.
    /// </summary>
    public void valueUpdates(int chip, bool undo = false)
    {
        ChipValue = chip;
        GameJoker gj = UIManager.Instance.game.GetComponent<GameJoker>();
        if (chip > 0)
        {
            valueChipG.transform.GetChild(0).GetComponent<Text>().text = chip.ToString();
            valueChipG.GetComponent<Image>().enabled = true;
            valueChipG.transform.GetChild(0).GetComponent<Text>().GetComponent<Text>().color = Color.black;

            transform.GetChild(3).GetComponent<Image>().enabled = true;
            transform.GetChild(3).GetChild(0).GetComponent<Text>().text = chip.ToString();
            transform.GetChild(3).GetChild(0).GetComponent<Text>().color = Color.black;

            wheelButton.GetChild(3).GetComponent<Image>().enabled = true;
            wheelButton.GetChild(3).GetChild(0).GetComponent<Text>().text = chip.ToString();
            wheelButton.GetChild(3).GetChild(0).GetComponent<Text>().color = Color.black;

            betButtonChipUpdate();
            if (!undo)
            {
                betHistory.AddLast(chip - lastBet);
                lastBet = chip;
            }

            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
            UIManager.Instance.SwitchDouble(true);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, true);
        }
        else
        {
            clear();
        }
    }

    /// <summary>
    /// Resets only the counters and chipValueHistory; GroupbetCount, betHistory and the labels are
    /// left as they are.
    /// </summary>
    public void clearV()
    {
        for (int i = 0; i < childBetValue.Length; i++)
        {
            childBetValue[i] = 0;
        }
        chipValueHistory.Clear();
        Debug.Log("clearV called");
    }

    /// <summary>
    /// Blanks both labels only when enable is true and valueChipG still reads "Play"; a shown
    /// amount is never touched.
    /// </summary>
    public void clearPlay(bool enable)
    {
        if (valueChipG.transform.GetChild(0).GetComponent<Text>().text == "Play")
        {
            if (enable == true)
            {
                valueChipG.transform.GetChild(0).GetComponent<Text>().text = "";
                wheelButton.GetChild(3).GetChild(0).GetComponent<Text>().text = "";
            }
        }
    }

    // Chip image of button
    private void betButtonChipUpdate()
    {
        // Picks chipSprite by the band the total falls in among the five selectedChip values,
        // which must ascend. Example: values 10, 50, 100, 500, 1000 and a total of 120 take
        // chipSprite[2]; a total below the first value matches no band and keeps the current
        // sprite.
        int bet = GetTotalWinAmt();

        valueChipG.transform.GetChild(0).GetComponent<Text>().GetComponent<Text>().color = Color.black;

        GameJoker gj = UIManager.Instance.game.GetComponent<GameJoker>();
        if (bet >= gj.selectedChip[0].GetComponent<HoverButton>().chips && bet < gj.selectedChip[1].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = gj.chipSprite[0];
            bet -= gj.selectedChip[0].GetComponent<HoverButton>().chips;
            wheelButton.GetChild(3).GetComponent<Image>().sprite = gj.chipSprite[0];
        }
        else if (bet >= gj.selectedChip[1].GetComponent<HoverButton>().chips && bet < gj.selectedChip[2].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = gj.chipSprite[1];
            bet -= gj.selectedChip[1].GetComponent<HoverButton>().chips;
            wheelButton.GetChild(3).GetComponent<Image>().sprite = gj.chipSprite[1];
        }
        else if (bet >= gj.selectedChip[2].GetComponent<HoverButton>().chips && bet < gj.selectedChip[3].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = gj.chipSprite[2];
            bet -= gj.selectedChip[2].GetComponent<HoverButton>().chips;
            wheelButton.GetChild(3).GetComponent<Image>().sprite = gj.chipSprite[2];
        }
        else if (bet >= gj.selectedChip[3].GetComponent<HoverButton>().chips && bet < gj.selectedChip[4].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = gj.chipSprite[3];
            bet -= gj.selectedChip[3].GetComponent<HoverButton>().chips;
            wheelButton.GetChild(3).GetComponent<Image>().sprite = gj.chipSprite[3];
        }
        else if (bet >= gj.selectedChip[4].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = gj.chipSprite[4];
            bet -= gj.selectedChip[4].GetComponent<HoverButton>().chips;
            wheelButton.GetChild(3).GetComponent<Image>().sprite = gj.chipSprite[4];
        }
    }

    /// <summary>
    /// Stores the total in totalGroupAmount and shows it on valueChipG and this button's child 3,
    /// or hides those chip images and shows "Play" when it is 0 or less.
    /// </summary>
    public void UpdateTotalAmount()
    {
        totalGroupAmount = GetTotalWinAmt();
        valueChipG.transform.GetChild(0).GetComponent<Text>().text = GetTotalWinAmt() <= 0 ? "Play" : GetTotalWinAmt().ToString();
        valueChipG.GetComponent<Image>().enabled = GetTotalWinAmt() > 0;

        transform.GetChild(3).GetComponent<Image>().enabled = GetTotalWinAmt() > 0;

        transform.GetChild(3).GetChild(0).GetComponent<Text>().text = GetTotalWinAmt() <= 0 ? "Play" : GetTotalWinAmt().ToString();
        transform.GetChild(3).GetChild(0).GetComponent<Text>().GetComponent<Text>().color = GetTotalWinAmt() <= 0 ? Color.white : Color.black;

        betButtonChipUpdate();
    }
    public int totalWinAmt;
    int[] childValues;
    public int temp;
    /// <summary>
    /// Recomputed on every call: history 20 and 50 gives 70 when all connect seats hold positive
    /// bets and GroupbetCount is above zero, and 0 if either condition fails.
    /// </summary>
    public int GetTotalWinAmt()
    {
        totalWinAmt = 0;
        childValues = childBetValue;
        temp = childValues[0];
        foreach (var item in childValues)
        {
            if (item < temp) temp = item;
        }
        if (hasAllConnectbuttons())
        {
            if (GroupbetCount > 0)
            {
                foreach (var item in chipValueHistory)
                {
                    totalWinAmt += item;
                }
            }
            else
            {
                totalWinAmt = 0;
            }
        }
        else
        {
            totalWinAmt = 0;
        }

        return totalWinAmt;
    }

    /// <summary>
    /// True only when each checked key, three in row mode and four otherwise, is in seatBetDict
    /// with a value above 0; a missing key fails the check.
    /// </summary>
    bool hasAllConnectbuttons()
    {
        bool result = false;

        if (row == true)
        {
            gameController.seatBetDict.TryGetValue(ConnectButtons[0], out int chip1);
            gameController.seatBetDict.TryGetValue(ConnectButtons[1], out int chip2);
            gameController.seatBetDict.TryGetValue(ConnectButtons[2], out int chip3);

            if (gameController.seatBetDict.ContainsKey(ConnectButtons[0]) &&
               gameController.seatBetDict.ContainsKey(ConnectButtons[1]) &&
               gameController.seatBetDict.ContainsKey(ConnectButtons[2]))
            {
                if (chip1 > 0 && chip2 > 0 && chip3 > 0) result = true;
                else result = false;
            }
            else result = false;
        }
        else
        {
            gameController.seatBetDict.TryGetValue(ConnectButtons[0], out int chip1);
            gameController.seatBetDict.TryGetValue(ConnectButtons[1], out int chip2);
            gameController.seatBetDict.TryGetValue(ConnectButtons[2], out int chip3);
            gameController.seatBetDict.TryGetValue(ConnectButtons[3], out int chip4);

            if (gameController.seatBetDict.ContainsKey(ConnectButtons[0]) &&
               gameController.seatBetDict.ContainsKey(ConnectButtons[1]) &&
               gameController.seatBetDict.ContainsKey(ConnectButtons[2]) &&
               gameController.seatBetDict.ContainsKey(ConnectButtons[3]))
            {
                if (chip1 > 0 && chip2 > 0 && chip3 > 0 && chip4 > 0) result = true;
                else result = false;
            }
            else result = false;
        }
        return result;
    }

    /// <summary>
    /// Unregisters so GameManager.clearbtnCJJ keeps no reference to a destroyed button.
    /// </summary>
    void OnDestroy()
    {
        if (betHistory != null)
        {
            betHistory.Clear();
        }
        GameManager.clearbtnCJJ.Remove(this);
    }
}
