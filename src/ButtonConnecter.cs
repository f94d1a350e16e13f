using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A group bet spot covering the cells named in ConnectButtons; its own name is both the bet key
/// and the groupBetDict key.
/// </summary>
public class ButtonConnecter : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,IPointerClickHandler
{
    public bool isButtonGroup;                  // For differenciating the ButtonConenter and ButtonConnecterGroup
    [Header("Buttons")]
    public string[] ConnectButtons;             // Used to hold the Buttons (0,1...,12)
    [Space]
    Aptitude.GameController gameController;
    public GameObject chipV;                    // Visibility of Chip in this bet spot
    public GroupBetType _groupBetTypes;         // These are the category of group bets , ButtonConnecter uses Nr2 group types
    public LinkedList<int> betHistory { get; set; }
    int lastBet;                                // LastBet the sum of chip history 
    public string seat;                         // the acutal name will be used to subscibe
    public int ChipValue { get; set; }
    void Start()                                // called on the first frame
    {
        seat = name;
        gameController = Aptitude.GameController.Instance;
        betHistory = new LinkedList<int>();

        if (UIManager.Instance != null && UIManager.Instance.game)          // If the UIManager is not null and the game is not null
        {
            chipV = Instantiate(UIManager.Instance.betChipPrefab);          // Initialize the betChipPrefab from UIManager 
            // The chip view is named after this spot plus "CV".
            chipV.name = name + "CV";
            chipV.transform.SetParent(transform);                           // Setting the Parent of chipV to the ButtonConnecter
            chipV.transform.SetAsLastSibling();
            chipV.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
            chipV.transform.localPosition = new Vector3(0, 0, 0);
            chipV.SetActive(false);
            chipV.transform.GetComponent<BetChip>().seat = false;           // false indicates that this is ButtonConnecter
            chipV.transform.GetComponent<BetChip>().seatNo = seat;          // For the Undo method to get the respective Bet/ButtonConnecter
        }
        if (isButtonGroup == true)                                           // If its the ButtonConnecterGroup Class the image will be disable in editor so that 
                                                                            // we can see where the bet has been placed after the programs run
        {
            GetComponent<Image>().enabled = false;
        }
        else
        {
            // The alpha of 0 hides the image but leaves it able to catch clicks, while the group
            // version above disables it so it catches none.
            GetComponent<Image>().color = new Color(255, 255, 255, 0);
        }
          
    }
    public void OnPointerEnter(PointerEventData eventData)
    {

    }
    public void OnPointerExit(PointerEventData eventData)
    {

    }
    /// <summary>
    /// Only left clicks bet: RT2 always, RT1 and RT3 only while betting is allowed, and other types
    /// are ignored.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        switch (eventData.button)                                           // Onclick
        {
            case PointerEventData.InputButton.Left:                         // Get the left button click
                switch (UIManager.Instance.gameType)                        // To make it specific for RaceTrackNr2
                {
                    case UIManager.GameType.RT2:
                       ClickBtn();
                        break;
                    case UIManager.GameType.RT1:
                    case UIManager.GameType.RT3:
                        if (gameController.allowBetting)
                        {
                            ClickBtn();
                        }
                        break;
                }
                break;
            case PointerEventData.InputButton.Right:
                break;
            default:
                break;
        }
    }
    void updateChipV()                                                      // Updation of chip 
    {
        chipV = Instantiate(UIManager.Instance.betChipPrefab);
        chipV.name = name + "CV";
        chipV.transform.parent = transform;                                   

        chipV.transform.SetAsLastSibling();

        chipV.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        chipV.transform.localPosition = new Vector3(0, 0, 0);

        chipV.SetActive(false);

        chipV.transform.GetComponent<BetChip>().seat = false;
        chipV.transform.GetComponent<BetChip>().seatNo = seat;
    }
    void ClickBtn()                                                             // Method responsible for Removing or placing chip
    {
        int currentChipValue = gameController.curChip;                          // currentChipvalue as stored
        // Unlike BetButton, removing here needs allowBetting in every game type.
        if (UIManager.Instance.RemoveMode)                                      // In remove mode the chip is undone only while betting is allowed
        {
            if (gameController.allowBetting)
            {
                Undo();
            }
            else
            {
                return;
            }
        }
        else
        {
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.RT2:
                    // A chip under 10 is refused only while the spot holds under 10, e.g. chip 5
                    // on an empty spot shows the message, but chip 5 on a spot holding 10 is sent.
                    if (currentChipValue < 10 && lastBet < 10)                // minimum chip placement set to 10
                    {
                        UIManager.Instance.UpdateStatusMsg(Constants.MIN_ALLOW_BET_10); // Show the minimum bet message
                    }
                    else
                    {
                        gameController.SendGroupBetRequest(gameObject.name, gameObject.name, OnError); 
                                                                                                                                 // passing the name to get the buttonNumbers to where the chip to be placed
                        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);                    // Chip sound
                    }
                    break;

                default:
                    gameController.SendGroupBetRequest(gameObject.name, gameObject.name, OnError); 
                                                                                                                                 // passing the name to get the buttonNumbers to where the chip to be placed
                    AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);                    // Chip sound
                    break;
            }
        }
    }
    /// <summary>
    /// Unlike BetButton, this shows the message even with no game; other exception types show an
    /// empty message.
    /// </summary>
    void OnError(Exception e)                                                           // When the bet request fails the error comes here
    {
        string message = "";
        if (e is NotEnoughCoinsException)                                               // If the player has lesser balance then this error is thrown to prevent using more balance then he has
        {
            message = Constants.NOT_ENOUGH_POINTS;                                      // Show the message as 'NotEnough Balance'
        }
        else if (e is MaxLimitReachedException)                                        // If the chips placed has beyond the limits to prevent more chip placement in one BetButton
        {
            message = Constants.MAX_LIMIT_REACHED;                                     // Show the message as 'MaxBet limit' reached
        }
        UIManager.Instance.UpdateStatusMsg(message);
    }
    /// <summary>
    /// Same reset as BetButton.clear, keyed by name in groupBetDict instead of the seat dictionary.
    /// </summary>
    public void clear()                                                                 // Clear the chip placed at here
    {
        gameController.groupBetDict.Remove(name);                                      // Remove the seat for getting the chipVisiblity 
        ChipValue = 0;

        if (chipV)
        {
            chipV.SetActive(false);
            chipV.transform.GetChild(0).GetComponent<Text>().text = "";                // Set it to ""
        }
        else
        {
            updateChipV();
        }

        // Seen before Undo lowers inPlay, so it checks the amount in play before the undo.
        if (gameController.inPlay == 1)                                                // If the chip in play is 1 then the bet_button is Disabled
        {
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);      // Disbling the 'Bet' button 
        }
        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);       // Disabling the 'double' button 
        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);       // Disabling the 'remove' button
        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);        // Disabling the 'clear' button
        betHistory.Clear();                                                             // Clearing the Bet histroy i.e (10,20 sum to 30 will be in the history stack)
        lastBet = 0;                                                                    // lastbet reset to 0
    }
    /// <summary>
    /// Clears the whole spot and refunds the sum of its history to the balance; the order matches
    /// BetButton.Undo.
    /// </summary>
    public void Undo()                                                                  // method to Remove the Chip/Chips etc
    {
        int total =0;
        foreach (int value in betHistory)                                               // gets the total values placed at that spot
        {
            total += value;
        }
        lastBet -= total;                                                               // Subtract these values in lastBet 
        valueUpdates(total, true);                                                     // Since we are Undoing the value , the param is set to true in valueupdates
        clear();                                                                        // Clear method after or before valueupdates
        gameController.inPlay -= total;                                                // Subtracting the total chip placeholder since we undoing it
        gameController.balance += total;                                               // Updating the balance when the chip is undoed and restituting it back to balance

        Aptitude.GameUI.Instance.UpdateBalance(gameController.balance);
        Aptitude.GameUI.Instance.UpdateInPlayChips(gameController.inPlay);
    }
    /// <summary>
    /// betHistory must not be empty or RemoveLast throws; balance and inPlay are not changed here.
    /// </summary>
    public void OnUndo(int chip)                                                       // Removing chip at this spot by onclicking on the chip visiblity
    {
        int value = betHistory.LastOrDefault();                                         // Get the recent/last Value of the stack
        betHistory.RemoveLast();                                                        // Remove the recent/last Value of the stack
        lastBet -= value;                                                               // Subtract and save in the lastbet

        valueUpdates(chip, true);                                                       // Updating the Chip visibility with Undo method set to true
        if (betHistory.Count <= 0) 
        {   
            clear();                                                                     // Clearing 
            gameController.groupBetDict.Remove(name);                               // removing the seat where the chips are placed
        }
    }
    /// <summary>
    /// chip is the spot's new cumulative total; the step recorded is chip minus lastBet, and 0 or
    /// less clears the spot.
    /// </summary>
    public void valueUpdates(int chip, bool undo = false , bool initBet = false)
    {
        Debug.Log(chip + " bets");
        if (chip > 0)
        {
            if (chip > 0)                                          
            {
                if (!undo)                                          
                {
                    betHistory.AddLast(chip - lastBet);                     
                    lastBet = chip;                                
                }
            }

            if (UIManager.Instance.gameType == UIManager.GameType.RT3)    // Disabling the Bet Button Animation on RT3
            {
                UIManager.Instance.game.GetComponent<GameR3>().DisableBetButtonAnim();
            }

            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.RT2:
                    for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR2>().selectedChip.Length; i++)
                    {
                        if (gameController.curChip == UIManager.Instance.game.GetComponent<GameR2>().selectedChip[i].GetComponent<HoverButton>().chips) 
                                                                                                                                                         //  To set the chip colour when chip updates
                        {
                            chipV.GetComponent<Image>().sprite = UIManager.Instance.game.GetComponent<GameR2>().selectedChip[i].GetComponent<Image>().sprite;
                        }
                    }

                    // With no connected buttons the highlight is never shown; every connected cell
                    // must be active and findable by name.
                    for (int i = 0; i < ConnectButtons.Length; i++)
                    {
                        if (lastBet > 0)    // To Show the value where the chip placed at RT2
                        {
                            chipV.GetComponent<BetChip>().chipHighLightTxt.transform.parent.parent.gameObject.SetActive(true);
                        }
                       
                        // Cell "0" keeps its marker image on its parent's second child.
                        if (ConnectButtons[i] == "0")                                // 0 is a special cell for this reason 
                                                                                     // the behavior of this BetButton won't change , unlike others
                        {
                            GameObject.Find(ConnectButtons[i]).transform.parent.GetChild(1).GetComponent<Image>().enabled = true;
                        }
                        else 
                        { 
                            GameObject.Find(ConnectButtons[i]).transform.parent.GetComponent<Image>().enabled = true;
                        }
                    }
                    break;
            }

            // A missing chip view is rebuilt hidden, so this call shows nothing.
            if (chipV)
            {

                chipV.SetActive(true);                          // To Visualize
                if (UIManager.Instance.gameType == UIManager.GameType.RT2)  
                {
                    chipV.transform.GetChild(0).GetComponent<Text>().text = gameController.curChip.ToString();  // Setting the value to show
                    if (chipV.GetComponent<BetChip>().chipHighLightTxt)
                    {
                        chipV.GetComponent<BetChip>().chipHighLightTxt.text = chip.ToString();                  // To show the total value placed at RT2 of that spot
                    }
                }
                else
                {
                    chipV.transform.GetChild(0).GetComponent<Text>().text = chip.ToString();                    // To show the total chip value at that spot in RT1 or RT3
                }
            }
            else
            {
                updateChipV();                                  // Updating the chipv
            }
            if (!initBet)
            {
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, true);              // To enable bet button
                // RT2 gets only Bet and, after the first run, Clear; Remove is not turned on here
                // for RT2.
                if (UIManager.Instance.gameType != UIManager.GameType.RT2)                        // For all rEST OF will be enabled 
                {
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);       // Enable double
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, true);       // Enable Remove
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);        // Enable Clear
                }
                else
                {
                    if (!UIManager.Instance.firstRun) {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);    // Enable to Remove his bet
                    }
                }
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);            // Enable Clear in all games
                UIManager.Instance.SwitchBet(true);                                               // To Activate the Bet in the Update method 
            }
        }
        else
        {
            clear();                                            // Clear where chip value is Zero 
        }    
    }
    private void OnDestroy() {
        if(betHistory != null) betHistory.Clear();
        // Drops this spot from the shared list so it is not used after being destroyed.
        GameManager.clearBtnC.Remove(this);
    }
    #region groupSetting
    
    // GroupBetType is a enum to differenciate them as a group bet category
    // Based on this groupbet type the server determines if the player has won the round
    public enum GroupBetType 
    {
        /// <summary>
        /// Unity stores enum fields as numbers, so reordering these changes the _groupBetTypes
        /// values saved in scenes and prefabs.
        /// </summary>
        Connecter,
        R1,
        R2,
        R3,
        C1,
        C2,
        C3,
        FH,
        SH,
        EVEN,
        ODD,
        RED,
        BLACK,
        BetButton
    }
    #endregion
}
