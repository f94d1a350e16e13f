/*
 * A clickable bet seat on the table UI: its game object's name is the seat key, and it shows that
 * seat's running bet total. It also records each raise so bets can be undone one step at a time. A
 * click goes through numberSelection, which either asks the GameController to place a bet or, in
 * remove mode, to clear the last step. valueUpdates sets the shown total, OnUndo rolls back one
 * recorded step and OnError reports a refused bet. valueUpdates and clear rewrite the seat's child
 * texts and images in a layout picked by UIManager's game type, and clear also drops the seat from
 * the controller's seatBetDict, disabling shared play buttons once no seat holds a bet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aptitude;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISetup : MonoBehaviour, IPointerClickHandler {

    /// <summary>
    /// Cached in Start; clear reads seatBetDict and unClaimedAmount from it, and the GameS2W branch
    /// of numberSelection reads allowBetting.
    /// </summary>
    GameController gameController;
    /// <summary>
    /// Picks the red rather than the green sprite pair, both for the selected look in changeBtnBG
    /// and for the plain look restored by clear.
    /// </summary>
    public bool redBtn;
    [HideInInspector]
    public string seat;
    /// <summary>
    /// Holds one raise amount per node, not running totals: totals of 10 then 30 store 10 and then
    /// 20. The last node is what UndoBet and a right click ask to remove.
    /// </summary>
    public LinkedList<int> betHistory { get; set; }
    /// <summary>
    /// The total at the last recorded raise, used to derive the next increment. clear sets it to 0
    /// and OnUndo lowers it by the removed step.
    /// </summary>
    private int lastBet;
    [HideInInspector]
    public int chipValue { get; set; }

    /// <summary>
    /// Holds chip objects shown on the seat; only the GameS2W2 branch of clear empties it.
    /// </summary>
    public GameObject ChipContainer;

    /// <summary>
    /// Registers with GameManager.clearbtn, which OnDestroy undoes. The seat key is taken from the
    /// object's name, and betHistory is only created here, so valueUpdates, OnUndo or clear running
    /// before Start would find it null.
    /// </summary>
    void Start() {
        gameController = GameController.Instance;
        GameManager.clearbtn.Add(this);
        seat = name;
        betHistory = new LinkedList<int>();
        // Per-game layout tweak: GameS2W stops the animator on the second child, GameS2W2 sets the
        // first child's offsetMax to zero so its top-right corner meets the parent's, and the
        // other listed types keep the layout as built.
        switch (UIManager.Instance.gameType) {
            case UIManager.GameType.GameS2W:
                transform.GetChild(1).GetComponent<Animator>().enabled = false;
                break;
            case UIManager.GameType.GameS2W2:
                gameObject.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                break;
            case UIManager.GameType.TRIPLE_CHANCE:
            case UIManager.GameType.GameJJ:
            case UIManager.GameType.DOUBLE_CHANCE:
                break;

        }
    }

    /// <summary>
    /// betHistory is null if the object is destroyed before Start ran, hence the check.
    /// </summary>
    void OnDestroy() {
        if(betHistory != null)
            betHistory.Clear();
        GameManager.clearbtn.Remove(this);
    }

    /// <summary>
    /// The global remove mode takes priority over every game type. GameJJ has no case in the
    /// switch, so outside remove mode a click on it does nothing here.
    /// </summary>
    public void numberSelection() {
        if (UIManager.Instance.RemoveMode) {
            UndoBet();
        } else {
            switch (UIManager.Instance.gameType) {
                case UIManager.GameType.TRIPLE_CHANCE:
                case UIManager.GameType.DOUBLE_CHANCE:
                    {
                        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
                        // Unlike GameS2W, these two types send the bet without checking
                        // allowBetting.
                        GameController.Instance.SendBetRequest(this.gameObject.name, OnError);
                    }
                    break;
                case UIManager.GameType.GameS2W:
                    {
                        // Bets are only sent while the controller allows betting; REPEAT is
                        // disabled as soon as a new bet is placed.
                        if (gameController.allowBetting) {
                            AudioManager.Instance.PlayMusic(AudioManager.Music.BET_FD);
                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                            GameController.Instance.SendBetRequest(this.gameObject.name, OnError);
                        }
                    }
                    break;
                case UIManager.GameType.GameS2W2:
                    {
                        // GameS2W2 also consults its own GameSpin2 remove flag, separate from
                        // UIManager's.
                        if (UIManager.Instance.game.GetComponent<GameSpin2>().RemoveMode) {
                            UndoBet();
                        } else {
                            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
                            UIManager.Instance.game.GetComponent<GameSpin2>().EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                            GameController.Instance.SendBetRequest(this.gameObject.name, OnError);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Does nothing unless a game is loaded. Only the two known exception types open the alert
    /// dialog, but any exception still triggers Blink.
    /// </summary>
    public void OnError(System.Exception e) {
        if (UIManager.Instance.game != null) {
            if (e is NotEnoughCoinsException) {
                UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
                UIManager.Instance.alertDialog.SetActive(true);
                UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
            } else if (e is MaxLimitReachedException) {
                UIManager.Instance.alertDialog.SetActive(true);
                UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("MAXIMUN BET LIMIT REACHED");
                UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            }
            UIManager.Instance.Blink();
        }
    }
    
    /// <summary>
    /// chip is the seat's new total, not an increment. undo set to true skips recording a history
    /// step because OnUndo has already adjusted it; initBet only matters for GameS2W, where it
    /// leaves the play buttons untouched.
    /// </summary>
    public void valueUpdates(int chip, bool undo = false, bool initBet = false) {
        // Sizes are used only by the default branch: a three- or two-character seat gets 16/15,
        // one character gets 20/18, and any other length keeps 25/18.
        int chipFontSize = 25;
        int nameFontSize = 18;
        if (seat.Length == 3) {
            chipFontSize = 16;
            nameFontSize = 15;
        } else if (seat.Length == 2) {
            chipFontSize = 16;
            nameFontSize = 15;
        } else if (seat.Length == 1) {
            chipFontSize = 20;
            nameFontSize = 18;
        }

        switch (UIManager.Instance.gameType) {
            case UIManager.GameType.GameS2W:
                {
                    // GameS2W layout: the second child holds the seat image with the name text
                    // under it, and the first child's text shows the total.
                    gameObject.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = name;
                    gameObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = chip.ToString();
                    chipValue = chip;
                    if (chip > 0) {
                        //switch seat picture
                        transform.GetChild(1).GetComponent<Image>().sprite = UIManager.Instance.game.GetComponent<GameSpinPrint>().selectedBG;
                        // An initial bet fills the seat display without switching on the play
                        // buttons.
                        if (!initBet) {
                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, true);
                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
                            Debug.Log("Clearrrrr");
                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, true);
                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                            UIManager.Instance.SwitchBet(true);
                        }

                        // The step stored is the rise since the last recorded total: lastBet 10
                        // and chip 30 store 20 and move lastBet to 30.
                        if (!undo) {
                            int curChip = chip - lastBet;
                            betHistory.AddLast(curChip);
                            lastBet = chip;
                        }
                    } else {
                        // A total of zero or less resets the whole seat, history included.
                        clear();
                    }
                    RefreshSuggestionBox();
                }
                break;
            case UIManager.GameType.GameS2W2:
                {
                    // GameS2W2 layout is the reverse of GameS2W: the name is on the first child,
                    // and the total is under the second.
                    gameObject.transform.GetChild(0).GetComponent<Text>().text = name;
                    gameObject.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = chip.ToString();
                    chipValue = chip;
                    if (chip > 0) {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, true);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, true);
                        UIManager.Instance.SwitchDouble(true);

                        if (!undo) {
                            int curChip = chip - lastBet;
                            betHistory.AddLast(curChip);
                            lastBet = chip;
                        }
                    } else {
                        clear();
                    }
                    RefreshSuggestionBox();
                }
                break;
            default:
                {
                    //tweak rec tab label
                    if (name.Length == 1) {
                        gameObject.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, -20);
                    } else {
                        gameObject.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, -5);
                    }

                    gameObject.transform.GetChild(0).GetComponent<Text>().alignment = TextAnchor.LowerCenter;
                    gameObject.transform.GetChild(0).GetComponent<Text>().text = name;
                    gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = nameFontSize;
                    gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.white;

                    gameObject.transform.GetChild(1).GetComponent<Text>().fontSize = chipFontSize;
                    gameObject.transform.GetChild(1).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;

                    gameObject.transform.GetChild(1).GetComponent<Text>().text = chip.ToString();
                    gameObject.transform.GetChild(1).GetComponent<Text>().color = Color.black;
                    chipValue = chip;
                    if (chip > 0) {

                        // Three-character seats must be digits, since Convert.ToInt32 parses the
                        // name. The hundreds digit picks the tab: "347" gives index 3 and
                        // "Panel/tab300 triple tab name", and "047" gives 0 and "tab000" because
                        // of the D3 padding.
                        if (name.Length == 3) {
                            int index = Convert.ToInt32(name) / 100;
                            tripleNumberPanelSwitch triplePanel = UIManager.Instance.game.GetComponent<Game>().rightPanel.GetComponent<tripleNumberPanelSwitch>();
                            string tabName = "Panel/tab" + (index * 100).ToString("D3") + " triple tab name";
                            for (int i = 0; i < triplePanel.tripleBetTabHeader.Length; i++) {
                                var tab = triplePanel.tripleBetTabHeader[i].GetComponent<Tab>();
                                if (tab.name == tabName) {
                                    tab.tabState = tripleNumberPanelSwitch.TabState.BET;
                                }
                            }
                            triplePanel.ChangeTabSprite(index, tripleNumberPanelSwitch.TabState.BET);
                        }
                        // Switches the button to its selected sprite before enabling the
                        // bet-dependent buttons.
                        changeBtnBG();
                        UIManager.Instance.SwitchDouble(true);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, true);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
                        if (!undo) {
                            int curChip = chip - lastBet;
                            betHistory.AddLast(curChip);
                            lastBet = chip;
                        }
                    } else {
                        clear();
                    }
                    RefreshSuggestionBox();
                }
                break;
        }

    }
	
	/// <summary>
	/// Shows the selected sprite, red or green according to redBtn; clear restores the unselected
	/// one.
	/// </summary>
	public void changeBtnBG ()
	{
        var uIManager = UIManager.Instance;
        if (!redBtn) {
			GetComponent<Image> ().sprite = uIManager.greenSelectedImg;
		} else {
			GetComponent<Image> ().sprite = uIManager.redSelectedImg;
		}
		
	}
		

	/// <summary>
	/// Resets the seat to its no-bet look for the current game type. Each branch also removes the
	/// seat from seatBetDict, empties betHistory and zeroes lastBet, then disables the shared
	/// buttons if no seat is left holding a bet.
	/// </summary>
	public void clear()
	{
        int nameFontSize = 25;
        var uIManager = UIManager.Instance;
        switch (UIManager.Instance.gameType) {
            case UIManager.GameType.GameS2W:
                {
                    if (this.gameObject.name.Length == 3) {
                        nameFontSize = 18;
                    } else if (this.gameObject.name.Length == 2) {
                        nameFontSize = 18;
                    } else if (this.gameObject.name.Length == 1) {
                        nameFontSize = 25;
                    }
                    transform.GetChild(1).GetComponent<Image>().sprite = UIManager.Instance.game.GetComponent<GameSpinPrint>().normalBG;
                    gameObject.transform.GetChild(1).GetChild(0).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    gameObject.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = this.gameObject.name;
                    gameObject.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                    gameObject.transform.GetChild(1).GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                    gameObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "";
                    chipValue = 0;
                    // Removing the seat before the count check lets the last cleared seat see an
                    // empty dictionary.
                    gameController.seatBetDict.Remove(seat);
                    RefreshSuggestionBox();
                    betHistory.Clear();
                    lastBet = 0;
                    if (gameController.seatBetDict.Count <= 0) {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
                        // TAKE stays enabled while an unclaimed amount remains, even with no bets
                        // on the table.
                        if (gameController.unClaimedAmount <= 0) {
                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.TAKE, false);
                        }

                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                    }
                }
                break;
            case UIManager.GameType.GameS2W2:
                {
                    if (this.gameObject.name.Length == 3) {
                        nameFontSize = 18;
                    } else if (this.gameObject.name.Length == 2) {
                        nameFontSize = 18;
                    } else if (this.gameObject.name.Length == 1) {
                        nameFontSize = 25;
                    }
                    gameObject.transform.GetChild(0).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    gameObject.transform.GetChild(0).GetComponent<Text>().text = this.gameObject.name;
                    gameObject.transform.GetChild(0).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                    gameObject.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                    gameObject.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "";
                    // Unity's Destroy takes effect after the current update, so childCount stays
                    // fixed and indexing by i reaches every chip.
                    for (int i = 0; i < ChipContainer.transform.childCount; i++) {
                        Destroy(ChipContainer.transform.GetChild(i).gameObject);
                    }
                    chipValue = 0;
                    gameController.seatBetDict.Remove(seat);
                    RefreshSuggestionBox();
                    betHistory.Clear();
                    lastBet = 0;
                    if (gameController.seatBetDict.Count <= 0) {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        uIManager.SwitchDouble(false);
                        uIManager.RemoveMode = false;
                    }
                }
                break;
            default:
                {
                    //reset Text
                    if (this.gameObject.name.Length == 3) {
                        nameFontSize = 18;
                    } else if (this.gameObject.name.Length == 2) {
                        nameFontSize = 18;
                    } else if (this.gameObject.name.Length == 1) {
                        nameFontSize = 25;
                    }

                    gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = nameFontSize;
                    gameObject.transform.GetChild(0).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    gameObject.transform.GetChild(0).GetComponent<Text>().text = this.gameObject.name;
                    gameObject.transform.GetChild(0).GetComponent<Text>().color = new Color32(0, 0, 0, 255);
                    gameObject.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

                    gameObject.transform.GetChild(1).GetComponent<Text>().text = "";
                    gameObject.transform.GetChild(1).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;

                    // Restores the unselected sprite that matches the seat's colour.
                    if (!redBtn) {
                        GetComponent<Image>().sprite = uIManager.greenImg;
                    } else {
                        GetComponent<Image>().sprite = uIManager.redImg;
                    }

                    chipValue = 0;
                    gameController.seatBetDict.Remove(seat);
                    RefreshSuggestionBox();
                    betHistory.Clear();
                    lastBet = 0;
                    if (gameController.seatBetDict.Count <= 0) {
                        uIManager.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
                        uIManager.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        uIManager.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        uIManager.RemoveMode = false;
                        uIManager.SwitchDouble(false);
                        (uIManager.gameType == UIManager.GameType.DOUBLE_CHANCE ? uIManager.game.GetComponent<GameDCPrint>().chipHighLight : uIManager.game.GetComponent<Game>().chipHighLight).SetActive(true);
                        UIManager.Instance.ResetInplayBets();
                    }
                }
                break;
        }
    }

	/// <summary>
	/// chip is the total after the undo. With history [10, 20] and lastBet 30, OnUndo(10) drops 20,
	/// sets lastBet to 10 and redraws 10 without recording a step. RemoveLast throws
	/// InvalidOperationException on an empty list, so history must hold a step.
	/// </summary>
	public void OnUndo (int chip)
	{
		int curBet = betHistory.LastOrDefault ();
		betHistory.RemoveLast ();
		lastBet -= curBet;
		valueUpdates (chip, true);
		// Undoing the only step clears the seat; on a first run the double button is switched back
		// on afterwards.
		if (betHistory.Count <= 0) {
			clear ();
			gameController.seatBetDict.Remove(seat);
            if (UIManager.Instance.firstRun)
            {
                UIManager.Instance.SwitchDouble(true);
            }
        }
	}

	/// <summary>
	/// Changes nothing locally: it sends the most recent raise amount and the seat to the
	/// controller, and does nothing but play the sound when there is no history.
	/// </summary>
	public void UndoBet()
	{
		AudioManager.Instance.PlayMusic (AudioManager.Music.UNDO);
		int chip = 0;
		if (betHistory.Count > 0) {
			chip = betHistory.LastOrDefault ();
			GameController.Instance.SendClearSingleBetRequest (chip, seat, false);
		}
	}

	/// <summary>
	/// Only the right button undoes here; left and middle clicks are ignored by this handler.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		if ((eventData.button == PointerEventData.InputButton.Left) ||
			(eventData.button == PointerEventData.InputButton.Middle)) {
		} else if (eventData.button == PointerEventData.InputButton.Right) {
			AudioManager.Instance.PlayMusic (AudioManager.Music.UNDO);
			int chip = 0;
			if (betHistory.Count > 0) {
				chip = betHistory.LastOrDefault ();
				GameController.Instance.SendClearSingleBetRequest (chip, seat, false);
			}
		}
	}

    private void RefreshSuggestionBox() {
    }

}
