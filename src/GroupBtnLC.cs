/*
 * Drives one group bet button that spans a row or column of connected seat buttons, which are
 * named in ConnectButtons. A left click asks GameController to place the group bet, and refused
 * bets come back through OnError. A right click builds an undo array with one entry per connected
 * seat that holds a bet and sends it. Confirmed amounts arrive through valueUpdates and OnUndo,
 * which keep betHistory as per-step deltas against lastBet, while clear resets the button and the
 * shared table controls. Each instance registers in GameManager.clearbtnGLC in Start and leaves it
 * in OnDestroy.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.EventSystems;
using Sfs2X.Entities.Data;
using Aptitude;
using UnityEngine.UI;
using UnityEngine;

public class GroupBtnLC : MonoBehaviour,IPointerClickHandler
{
    public enum GroupType
    {
        R1,
        R2,
        R3,
    };

    /// <summary>
    /// Set to the GameObject's name in Start.
    /// </summary>
    public string seat;
    public int ChipValue { get; set; }

    GameController gameController;

    public GroupType _groupType;

    /// <summary>
    /// Names of the connected seat GameObjects. hasAllConnectbuttons reads the first three when row
    /// is true and the first four otherwise, so the array needs at least that many entries.
    /// </summary>
    public string[] ConnectButtons;

    /// <summary>
    /// Amount of each group bet placed, newest last. Undo sends and pops the last entry, and
    /// GetTotalWinAmt sums the whole list.
    /// </summary>
    public List<int> chipValueHistory = new List<int> ();

    public GameObject valueChipG { get; set; }

    /// <summary>
    /// Running total at the last update; valueUpdates records each new total minus this value as
    /// one betHistory step.
    /// </summary>
    int lastBet;

    /// <summary>
    /// Per-step changes of ChipValue, so OnUndo can step back one change at a time.
    /// </summary>
    public LinkedList<int> betHistory { get; set; }

    public bool row;

    public int tab;

    public bool isGroupbet;

    /// <summary>
    /// One counter per connected seat, sized in Start. Undo lowers each positive entry by one, and
    /// clearV zeroes them all.
    /// </summary>
    public int[] childBetValue;

    public Sprite betSprite;
    public Sprite normalSprtie;

    /// <summary>
    /// Count of placed group bets. Undo stops it at zero, and GetTotalWinAmt reports 0 while it is
    /// zero.
    /// </summary>
    public int GroupbetCount;

    int[] childValues;

    /// <summary>
    /// Holds the smallest childBetValue entry after each GetTotalWinAmt call.
    /// </summary>
    public int temp;

    public int totalWinAmt;

    void Start()
    {
        // Sized here, so GetTotalWinAmt and Undo must not run before Start.
        childBetValue = new int[ConnectButtons.Length];
        GroupbetCount = 0;
        chipValueHistory.Clear ();
        seat = gameObject.name;
        gameController = GameController.Instance;
        betHistory = new LinkedList<int>();
        // Registration that OnDestroy removes.
        GameManager.clearbtnGLC.Add(this);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A right click undoes the latest group bet instead of placing one.
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            Undo();
            return;
        }

        if (eventData.button == PointerEventData.InputButton.Left)
        {
            ClickBtn();
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
        }
    }

    private void ClickBtn()
    {
        // lastBet holds the selected chip until valueUpdates records the confirmed chip minus it
        // as the next betHistory step.
        lastBet = gameController.curChip;
        // The request carries the group's row flag, tab and type name; failures are reported
        // through the OnError callback rather than a return value.
        gameController.SendBetArrayRequest(2, row, tab, _groupType.ToString(), OnError);
    }

    private void OnError(Exception e)
    {
        string msg = "";
        // Only the two bet-limit exceptions get specific text; any other exception type gets none.
        if (e is NotEnoughCoinsException)
        {
            msg = Constants.NOT_ENOUGH_POINTS;
        }
        else if (e is MaxLimitReachedException)
        {
            msg = Constants.MAX_LIMIT_REACHED;
        }

        // The status line is updated only while a game view exists.
        if (UIManager.Instance.game != null)
        {
            UIManager.Instance.UpdateStatusMsg(msg);
        }
    }

  

    private void Undo()
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
        // Collects one seat/bet object per connected seat that currently holds a bet, all sent in
        // a single undo request at the end.
        ISFSArray sfsArray = new SFSArray();
        // The counters stop at zero, so repeated undos on an empty group never go negative.
        if (GroupbetCount > 0)
        {
            GroupbetCount--;
        }
        for (int i = 0; i < childBetValue.Length; i++)
        {
            if (childBetValue[i] > 0)
            {
                childBetValue[i] -= 1;
            }
        }

        // With group history present, every seat is undone by the amount of the last group bet;
        // otherwise each seat's own last bet step is used.
        if (chipValueHistory.Count > 0)
        {
            foreach (string seatNo in ConnectButtons)
            {
                if (gameController.seatBetDict.ContainsKey(seatNo))
                {
                    // Only ButtonLC12 seats track group membership: their group count drops and
                    // this group's name leaves their parentName.
                    if (GameObject.Find(seatNo).GetComponent<ButtonLC12>())
                    {
                        GameObject.Find(seatNo).GetComponent<ButtonLC12>().groupBetCount--;
                        GameObject.Find(seatNo).GetComponent<ButtonLC12>().parentName.Remove(_groupType.ToString());
                        UpdateTotalAmount();
                    }

                    // Every seat in this pass gets the same amount; the history entry is popped
                    // only after the loop.
                    int chipValue = chipValueHistory[chipValueHistory.Count - 1];
                    ISFSObject sfsBet = new SFSObject();
                    sfsBet.PutText("seat", seatNo);
                    sfsBet.PutInt("bet", chipValue);
                    sfsArray.AddSFSObject(sfsBet);
                }
            }

            chipValueHistory.RemoveAt(chipValueHistory.Count - 1);
        }
        else
        {
            foreach (string seatNo in ConnectButtons)
            {
                if (gameController.seatBetDict.ContainsKey(seatNo))
                {
                    ButtonLC12 btn12 = null;

                    if (GameObject.Find(seatNo).GetComponent<ButtonLC12>())
                    {
                        btn12 = GameObject.Find(seatNo).GetComponent<ButtonLC12>();
                      btn12.groupBetCount--;
                        btn12.parentName.Remove(_groupType.ToString());
                        UpdateTotalAmount();
                    }
                    // In this branch, seats without a ButtonLC12 are left out of the request,
                    // unlike in the history branch above.
                    if (btn12 == null) continue;

                    // LastOrDefault yields 0 when the seat has no bet steps, so a zero bet is sent
                    // for that seat.
                    int chipValue = btn12.betHistory.LastOrDefault();
                    ISFSObject sfsBet = new SFSObject();
                    sfsBet.PutText("seat", seatNo);
                    sfsBet.PutInt("bet", chipValue);
                    sfsArray.AddSFSObject(sfsBet);
                }
            }
        }

        isGroupbet = false;
        // Sent even when no seat qualified, in which case the array has no entries.
        gameController.SendUndoGroupBetRequest(sfsArray);
    }

    /// <summary>
    /// With timeOver set, the chip and badge labels are left blank; otherwise they read Play, which
    /// clearPlay later checks for.
    /// </summary>
    public void  clear(bool timeOver = false)
    {
        transform.GetChild(0).GetComponent<Image>().sprite = normalSprtie;
        // This entry is removed first so the check below can see whether any bet is left on the
        // table.
        gameController.groupBetDict.Remove(gameObject.name);
        valueChipG.GetComponent<Image>().enabled = false;
        valueChipG.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        transform.GetChild(3).GetComponent<Image>().enabled = false;
        if(timeOver)
        {
            valueChipG.transform.GetChild(0).GetComponent<Text>().text = "";
            transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "";
        }
        else
        {
            valueChipG.transform.GetChild(0).GetComponent<Text>().text = "Play";
            transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "Play";
        }
      
        ChipValue = 0;
        betHistory.Clear();
        lastBet = 0;
        
        // Clear, double and bet are disabled only when no seat or group bet remains; repeat stays
        // available if bets from a previous round are stored.
        if (gameController.seatBetDict.Count <= 0 && gameController.groupBetDict.Count <= 0)
        {
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
            UIManager.Instance.SwitchDouble(false);
  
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


    public void OnUndo(int chip)
    {
        // Example: after totals 10 and then 30 the history is [10, 20]. OnUndo(10) takes 20 off
        // lastBet, leaving 10, and redraws 10 without adding a new step.
        int undoValue = betHistory.LastOrDefault();
        betHistory.RemoveLast();
        lastBet -= undoValue;
        // Passing undo as true keeps valueUpdates from appending a step for this change.
        valueUpdates(chip, true);

        // An emptied history means the group no longer holds a bet, so the button is reset.
        if(betHistory.Count<=0)
        {
            clear();
            gameController.groupBetDict.Remove(gameObject.name);
        }
    }

    public void valueUpdates(int chip, bool undo = false)
    {
        // chip is the new total for this group, not an increment; zero or less resets the button
        // through clear.
        ChipValue = chip;
        if (chip > 0)
        {
            transform.GetChild(0).GetComponent<Image>().sprite = betSprite;
            valueChipG.transform.GetChild(0).GetComponent<Text>().text = chip.ToString();
            valueChipG.GetComponent<Image>().enabled = true;
            valueChipG.transform.GetChild(0).GetComponent<Text>().color = Color.black;
         transform.GetChild(3).GetComponent<Image>().enabled = true;
            transform.GetChild(3).GetChild(0).GetComponent<Text>().text = chip.ToString();
            betButtonChipUpdate();
            if (!undo)
            {
                // Stores the increase over the previous total: with lastBet 10 and chip 30, a step
                // of 20 is recorded.
                betHistory.AddLast(chip - lastBet);
                lastBet = chip;
            }

            // Any shown group bet enables the table's double, clear and bet controls.
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE,true);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, true);
            UIManager.Instance.SwitchDouble(true);

        }
        else
        {
            clear();
        }
    }

    /// <summary>
    /// Forgets all group bet counts and amounts without touching the display.
    /// </summary>
    public void clearV()
    {
        for (int i = 0; i < childBetValue.Length; i++)
        {
            childBetValue[i] = 0;
        }
        chipValueHistory.Clear();
    }
   public void clearPlay(bool enable)
    {
        // Blanks the label only when it still shows the Play placeholder and enable is true; real
        // amounts are left alone.
        if(valueChipG.transform.GetChild(0).GetComponent<Text>().text == "Play")
        {
            if(enable)
            {
                valueChipG.transform.GetChild(0).GetComponent<Text>().text = "";
            }
        }
    }

    /// <summary>
    /// Picks the chip sprite whose value band holds the group total. For example, with selected
    /// chips 10, 50, 100, 500 and 1000, a total of 120 falls in [100, 500) and gets chipSprite[2].
    /// The bands assume rising chip values, and a total below the first chip leaves the sprite
    /// unchanged.
    /// </summary>
    void betButtonChipUpdate()
    {
        int bet = GetTotalWinAmt();
        GameLC12 game = UIManager.Instance.game.GetComponent<GameLC12>();
        if (bet >= game.selectedChip[0].GetComponent<HoverButton>().chips && bet < game.selectedChip[1].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[0];
            bet -= game.selectedChip[0].GetComponent<HoverButton>().chips;
        }

        else if (bet >= game.selectedChip[1].GetComponent<HoverButton>().chips && bet < game.selectedChip[2].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[1];
            bet -= game.selectedChip[1].GetComponent<HoverButton>().chips;
        }

        else if (bet >= game.selectedChip[2].GetComponent<HoverButton>().chips && bet < game.selectedChip[3].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[2];
            bet -= game.selectedChip[2].GetComponent<HoverButton>().chips;
        }

        else if (bet >= game.selectedChip[3].GetComponent<HoverButton>().chips && bet < game.selectedChip[4].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[3];
            bet -= game.selectedChip[3].GetComponent<HoverButton>().chips;
        }
        else if (bet >= game.selectedChip[4].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[4];
            bet -= game.selectedChip[4].GetComponent<HoverButton>().chips;
        }
    }

    /// <summary>
    /// Switches the button face between the bet look and the normal look depending on whether the
    /// group total is positive.
    /// </summary>
    public void UpdateTotalAmount()
    {
        if(GetTotalWinAmt()>0)
        {
            transform.GetChild(0).GetComponent<Image>().sprite = betSprite;
            transform.GetChild(0).GetChild(0).GetComponent<Text>().color = Color.black;
        }
        else
        {
            transform.GetChild(0).GetComponent<Image>().sprite = normalSprtie;
            transform.GetChild(0).GetChild(0).GetComponent<Text>().color = Color.white;
        }
    }

    /// <summary>
    /// Returns the sum of chipValueHistory only when every connected seat holds a positive bet and
    /// GroupbetCount is above zero; otherwise it returns 0.
    /// </summary>
    public int GetTotalWinAmt()
    {
        totalWinAmt = 0;

       // childValues refers to the same array as childBetValue, and that array needs at least one
       // entry for the read of index 0.
       childValues = childBetValue;
       // The minimum is left in the public temp field; the returned total does not use it.
       temp = childValues[0];
        foreach (int value in childValues)
        {
            if (value < temp)
                temp = value;
        }
      
        if (hasAllConnectbuttons())
        {
            if (GroupbetCount > 0)
            {
                for(int i = 0; i < chipValueHistory.Count; i++)
                {
                    totalWinAmt += chipValueHistory[i];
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
    /// A row group checks the first three connected seats and a column group checks the first four;
    /// each must be in seatBetDict with a value above zero.
    /// </summary>
    bool hasAllConnectbuttons()
    {
        
        bool hasAll = false;
        if (row)
        {   
           int value1;
           // TryGetValue leaves 0 for a missing seat, and the ContainsKey test below also rejects
           // it.
           gameController.seatBetDict.TryGetValue(ConnectButtons[0], out value1);
           int value2;
           gameController.seatBetDict.TryGetValue(ConnectButtons[1], out value2);
           int value3;
           gameController.seatBetDict.TryGetValue(ConnectButtons[2], out value3);

            if (gameController.seatBetDict.ContainsKey(ConnectButtons[0]) && gameController.seatBetDict.ContainsKey(ConnectButtons[1]) && gameController.seatBetDict.ContainsKey(ConnectButtons[2]))
            {
                if (value1 > 0 && value2>0 && value3>0)
                {
                    hasAll = true;
                }
                else
                {
                    hasAll = false;
                }
                
            }
            else
            {
                hasAll = false;
            }
        }
        else
        {
            int value1;
            gameController.seatBetDict.TryGetValue(ConnectButtons[0], out value1);
            int value2;
            gameController.seatBetDict.TryGetValue(ConnectButtons[1], out value2);
            int value3;
            gameController.seatBetDict.TryGetValue(ConnectButtons[2], out value3);
            int value4;
            gameController.seatBetDict.TryGetValue(ConnectButtons[3], out value4);

            if (gameController.seatBetDict.ContainsKey(ConnectButtons[0]) && gameController.seatBetDict.ContainsKey(ConnectButtons[1]) && gameController.seatBetDict.ContainsKey(ConnectButtons[2]) && gameController.seatBetDict.ContainsKey(ConnectButtons[3]))
            {
                if (value1 > 0 && value2 > 0 && value3 > 0 && value4 >0)
                {
                    hasAll = true;
                }
                else
                {
                    hasAll = false;
                }   
            }
            else
            {
                hasAll = false;
            }
        }
        

        return hasAll;
    }


    /// <summary>
    /// Removes the registration added in Start.
    /// </summary>
    void OnDestroy()
    {
        if (betHistory != null)
        {
            betHistory.Clear();
        }
        GameManager.clearbtnGLC.Remove(this);
    }

   
}
