using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A single betting cell; its GameObject name is the seat key for bet requests and for the
/// WheelMarker named seat plus "WP".
/// </summary>
public class BetButton : MonoBehaviour, IPointerClickHandler {

    public bool red;             // If this field is true it will take the color red else black
    [HideInInspector]
    public string seat;          // this field will get the number of BetButton from Its name(game object name)
    Aptitude.GameController gameController;  // Reference to the GameController instance
    /// <summary>
    /// lastBet is the running total on this seat, and betHistory holds the steps that make it up,
    /// e.g. 10 then 20 for a total of 30.
    /// </summary>
    int lastBet;                // this Field will hold the total sum of chip history which aren't undoed 
    public GameObject chipV;     // chipView which is visible at Games
    public GameObject wheelPlaceHolder;

    public LinkedList<int> betHistory { get; set; }

    public int ChipValue { get; set; }// Property to get and set ChipValue
    private void Start()         // Called during the first frame
    {
        // Without a Button, none of this runs: betHistory and gameController stay unset and seat
        // is not taken from the name, yet the image switch below still runs.
        if (GetComponent<Button>())
        {
            gameController = Aptitude.GameController.Instance;
            betHistory = new LinkedList<int>();
            // Zero offsets make the first child's rect fill this button exactly.
            transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(0, 0); //Resetting the Min and Max Scale of Image
            transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, 0); //Resetting the Min and Max Scale of Image
            seat = name;                                                                       //Get the name to seat

            WheelMarker[] markers = FindObjectsOfType<WheelMarker>();                          //Find the all WheelMarker Script (Wheel Number)
            for (var i = 0; i < markers.Length; i++)
            {
                // If several markers match, the last one found is kept.
                if (markers[i].name == seat + "WP")                                            //Finding the Number Marker Prefab and Assigning it to the gameobject
                {
                    wheelPlaceHolder = markers[i].gameObject;
                }
            }
            if (UIManager.Instance.game)                                              //If the game is not null
            {
                chipV = Instantiate(UIManager.Instance.betChipPrefab);                 // Instantiate the BetChipPrefab from UIManager 
                chipV.transform.GetComponent<BetChip>().seatNo = seat;                 // Get the seatno to BetChip script where Undo(Chip Button long hold) is done
                chipV.transform.GetComponent<BetChip>().seat = true;                   // Bool if true then the undo is done through clicking the chip

                chipV.transform.SetParent(transform);                                  // Setting the parent to BetButton

                chipV.transform.SetAsLastSibling();                                    // Setting as Last sibling

                chipV.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);            // set the localScale to Identity

                chipV.transform.localPosition = new Vector3(0, 0, 0);

                chipV.gameObject.SetActive(false);                                     // Disabling the chip visibility
            }
            // With no game, chipV stays null and the per-type offsets are skipped.
            if (chipV)                                                                 // no chip view without a game
            switch (UIManager.Instance.gameType)                                       //Some minor change like Text Offsets or so
            {
                case UIManager.GameType.RT1:
                    chipV.transform.localPosition = new Vector3(0, 0, 0);
                    break;
                case UIManager.GameType.RT3:
                    chipV.transform.localPosition = new Vector3(5, 0, 0);
                    break;
                case UIManager.GameType.RT2:
                    if (seat == "0")
                    {
                        chipV.transform.localPosition = new Vector3(5, 10, 0);
                    }
                    else
                    {
                        chipV.transform.localPosition = new Vector3(0, 0, 0);
                    }
                    break;
            }
            GetComponent<Button>().onClick.AddListener(numberSelection);                 // Subscribing the method numberSelection when BetButton Onclicked
        }
        // The image hidden here for each game type is the same one valueUpdates turns back on in
        // RT2, so both places must pick the same child.
        switch (UIManager.Instance.gameType)                                             // to disable the Image at the mini table which isn't neccessary for a particualar game mode
        {
            case UIManager.GameType.RT3:
                transform.parent.GetChild(0).GetComponent<Image>().enabled = false;
                break;
            case UIManager.GameType.RT2:
                if (seat == "0")
                {
                    transform.parent.GetChild(1).GetComponent<Image>().enabled = false;   // Cell Zero in Race Track 2 looks different
                }
                else
                {
                    transform.parent.GetComponent<Image>().enabled = false;
                }
                break;
            case UIManager.GameType.RT1:
                transform.parent.GetComponent<Image>().enabled = false;
                break;
        }
    }
    /// <summary>
    /// Rebuilds a hidden chip view when clear finds the old one destroyed.
    /// </summary>
    void updateChip()                                                                     // Update when the user Undo's a chip 
    {
        chipV = Instantiate(UIManager.Instance.betChipPrefab);
        chipV.transform.GetComponent<BetChip>().seatNo = seat;
        chipV.transform.GetComponent<BetChip>().seat = true;
        chipV.transform.parent = transform;

        chipV.transform.SetAsLastSibling();

        chipV.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        chipV.transform.localPosition = new Vector3(0, 0, 0);

        chipV.gameObject.SetActive(false);
    }
    /// <summary>
    /// Clicks are handled by the Button listener added in Start, so this handler does nothing.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)                    //To resolve the error because of IPointerClickHandler
    {
        switch (eventData.button)
        {
            case PointerEventData.InputButton.Left:
                break;
            case PointerEventData.InputButton.Right:
                break;
            default:
                break;
        }
    }
    // if the BetButton is clicked  method which will handle the click
    public void numberSelection()
    {
        Debug.Log("button clicked " + name);
        // In remove mode RT2 undoes even when betting is closed, while RT1 and RT3 need
        // allowBetting; any other type does nothing.
        if (UIManager.Instance.RemoveMode)                                      // If the RemoveMode is On then throw the undo 
        {
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.RT2:
                    Undo();
                    break;
                case UIManager.GameType.RT1:
                case UIManager.GameType.RT3:
                    if(gameController.allowBetting) Undo();
                    break;
                default:
                    return;
            }
        }
        else
        {
            // This only sends the request; the chip display is not touched here.
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.RT2:
                    gameController.SendBetRequest(gameObject.name, OnError);
                    AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);      // clip played when bet is placed
                    break;

                case UIManager.GameType.RT1:
                case UIManager.GameType.RT3:
                    if (gameController.allowBetting)
                    {
                        gameController.SendBetRequest(gameObject.name,OnError);
                        AudioManager.Instance.PlayMusic(AudioManager.Music.BET_FD);
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// The message is shown only while a game exists; any other exception type shows an empty
    /// message.
    /// </summary>
    public void OnError(Exception e) {
        string message = "";
        if (UIManager.Instance.game != null) {
            if (e is NotEnoughCoinsException) {
                message = Constants.NOT_ENOUGH_POINTS;
            } else if (e is MaxLimitReachedException)
            {
                message = Constants.MAX_LIMIT_REACHED;
            }
            UIManager.Instance.UpdateStatusMsg(message);
        }
    }
    /// <summary>
    /// Leaves the seat with no chips shown, no history and lastBet 0; it also turns off Remove,
    /// Double and Clear for the whole table.
    /// </summary>
    public void clear()                                         // Method which will clear the visibility and reset the values
    {
        gameController.seatBetDict.Remove(seat);                                     // Removing the Seat for the Chip Visibility at the Update Method
        ChipValue = 0;

        if (chipV)
        {
            chipV.SetActive(false);
            chipV.transform.GetChild(0).GetComponent<Text>().text = "";
        }
        else
        {
            // A destroyed chip view is rebuilt hidden, so the next bet has something to show.
            updateChip();
        }

        if (wheelPlaceHolder)                                   // Disabling the chipVisibility on the wheel and resetting the text to zero where chip was visible after the 
                                                                // Undo (Clear) operation
        {
            wheelPlaceHolder.GetComponent<WheelMarker>().chip.gameObject.SetActive(false);
            wheelPlaceHolder.GetComponent<WheelMarker>().chip.transform.GetChild(0).GetComponent<Text>().text = "0";
        }

        // Bet is turned off only when exactly 1 is in play; in Undo this runs before inPlay is
        // reduced, so it sees the value before the undo.
        if (gameController.inPlay == 1)                           // If the chip in play is Total 1 (i.e) the total sum of chips which the player has placed at that point
        {
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);       // Disable the Bet button 
        }

        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);      // Disable the Remove button
        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);      // Disable the Double Button
        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);        // Disable the Clear button
        betHistory.Clear();                                      // Making the Bet History Zero 
        lastBet = 0;                                             // lastbet to Zero
      
    }
    /// <summary>
    /// Removes every chip on this seat and refunds it, e.g. history 10 and 20 gives total 30,
    /// returned to the balance and taken from inPlay.
    /// </summary>
    public void Undo()                                           // If the Chip is Undoed or for RT2 User can undo through clicking the chip 
    {
        int total = 0;
        foreach (int value in betHistory) {
            total += value;
        }
        lastBet -= total;                                        // Subtracting the lastbet
        // Redraws with the old total before clear hides it; with an empty history the total is 0,
        // so valueUpdates clears too and clear runs twice.
        valueUpdates(total, true);                               // In valueUpdates it has conditions for undo
        clear();                                                 // Clear the visibility (Method)
        gameController.inPlay -= total;                          // Subtracting the inPlayChips to the It's current chip
        gameController.balance += total;                         // Returning the chips to the balance Which were undoed(Removed) and Updating the UI
        Aptitude.GameUI.Instance.UpdateBalance(gameController.balance);
        Aptitude.GameUI.Instance.UpdateInPlayChips(gameController.inPlay);
    }
    /// <summary>
    /// Removes only the newest step; betHistory must not be empty, because RemoveLast on an empty
    /// LinkedList throws, and balance and inPlay are left unchanged.
    /// </summary>
    public void OnUndo(int chip)                               // Longhold on the Chip will throw the undo like Removing the chip and restituting it to the balance
    {
        int value = betHistory.LastOrDefault();
        betHistory.RemoveLast();
        lastBet -= value;

        // chip is the new total to display, not the removed step.
        valueUpdates(chip, true);                              // To Update the Chip visibility with the undo argument as true
        if (betHistory.Count <= 0) { 
            clear();
            gameController.seatBetDict.Remove(seat);
        }
    }
    /// <summary>
    /// chip is the seat's new cumulative total, not the added amount, e.g. lastBet 20 and chip 50
    /// records a step of 30 and sets lastBet to 50; a total of 0 or less clears the seat.
    /// </summary>
    public void valueUpdates(int chip,bool undo = false , bool initBet = false)
    {
        if (chip > 0)                                          // If the total chip value placed at that BetButton is greater than zero
        {
            // On undo, history and lastBet have already been adjusted by the caller.
            if (!undo)                                         // If the action is not an undo operation
            {
                betHistory.AddLast(chip - lastBet);           // Update the betHistory stack with the chip value
                lastBet = chip;                               // update the lastBet value with chip value
            }
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.RT2:
                    // The sprite comes from the selectable chip whose value equals curChip; if
                    // none matches, the old sprite stays.
                    for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR2>().selectedChip.Length; i++)    
                    {
                        if (gameController.curChip == UIManager.Instance.game.GetComponent<GameR2>().selectedChip[i].GetComponent<HoverButton>().chips)          //Loop for assigning the color of the chip as per the value of chip placed
                        {
                            chipV.GetComponent<Image>().sprite = UIManager.Instance.game.GetComponent<GameR2>().selectedChip[i].GetComponent<Image>().sprite; 
                        }
                    }

                    if (lastBet > 0)                                // To activate the txt which holds total value of chip placed at that BetButton
                    {
                        chipV.GetComponent<BetChip>().chipHighLightTxt.transform.parent.parent.gameObject.SetActive(true);
                    }

                    // Cell "0" uses its parent's second child, matching the image Start hid.
                    if (seat == "0")                                // to activate the Image which indicate's the player palced the bet 
                    {
                        transform.parent.GetChild(1).GetComponent<Image>().enabled = true;
                    }
                    else
                    {
                        transform.parent.GetComponent<Image>().enabled = true;
                    }
                    break;
            }

            if (UIManager.Instance.gameType == UIManager.GameType.RT3)      // Disabling the Animation of the Bet Button 
            {
                UIManager.Instance.game.GetComponent<GameR3>().DisableBetButtonAnim();
            }

            // initBet shows the chip without touching the play buttons.
            if (!initBet)                                                     // If initBet is not true
            {

                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, true);            // Enable Bet button
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, true);         // Enable Remove button
                // In RT2, Double is never turned on here and Clear only after the first run.
                if (UIManager.Instance.gameType != UIManager.GameType.RT2)                       // If it is not RT2 then enable
                {
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);      // Enable Double to save his Bet
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);       // Enable Clear for Removing the chip
                }
                else
                {
                    if (!UIManager.Instance.firstRun) {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);       // Enable Clear Thats It (RT2)
                    }
                }
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);        // Disable Repeat since the chip is Placed
                UIManager.Instance.SwitchBet(true);                                              // Enable or Disable the Player Bet switch to on
            }
            // chipV must exist by now; Start creates it only when a game exists.
            chipV.SetActive(true);                                                              // keep's the chip visibility
            // In RT2 the chip face shows the current denomination and the highlight shows the seat
            // total; other types show the total on the chip.
            if (UIManager.Instance.gameType == UIManager.GameType.RT2)                          // For RT2 Enable the txt which has total sum of chip at that BetButton
            {
                chipV.transform.GetChild(0).GetComponent<Text>().text = gameController.curChip.ToString();
                if (chipV.GetComponent<BetChip>().chipHighLightTxt)
                {
                    chipV.GetComponent<BetChip>().chipHighLightTxt.text = chip.ToString();
                }
            }
            else
            {
                chipV.transform.GetChild(0).GetComponent<Text>().text = chip.ToString();        // CHip value is displayd in RT1 or RT3
            }
        }
        else                                                                                    // If the chip value is zero then clear
        {
            clear();
        }
    }
    private void OnDestroy() {
        if(betHistory != null) betHistory.Clear();
        // Drops this button from the shared list so it is not used after being destroyed.
        GameManager.clearBtn.Remove(this);
    }
}
