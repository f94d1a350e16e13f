/*
 * Handles one betting seat button. numberSelection sends a bet request to the GameController by
 * object name, and valueUpdates and OnUndo take the seat's new total and redraw the chip, label
 * and sprite on this button and on the paired wheelButton. betHistory keeps the size of each added
 * bet. parentName and groupBetCount record whether each bet came from this seat ("S") or from a
 * named group button, so UndoBet can roll back the group's counters as well. clear resets all of
 * this, and once the controller holds no bets it also resets the shared play buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Linq;
using Aptitude;
public class ButtonJJ : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Holds one entry per bet, in order: "S" for a bet made directly on this seat, otherwise the
    /// name of a GroupButtonJJ game object that UndoBet looks up with GameObject.Find.
    /// </summary>
    public List<string> parentName = new List<string>();
    /// <summary>
    /// Seat identifier sent with clear requests; Start copies it from the game object's name.
    /// </summary>
    [HideInInspector]
    public string seat;
    /// <summary>
    /// Amount added by each bet in order, stored as differences between successive totals, so the
    /// last node is what one undo takes back; it is created in Start.
    /// </summary>
    public LinkedList<int> betHistory { get; set; }
    /// <summary>
    /// Total currently shown on this seat; valueUpdates sets it and clear resets it to zero.
    /// </summary>
    [HideInInspector]
    public int chipValue { get; set; }
    /// <summary>
    /// Running total from the last recorded bet, which valueUpdates uses to turn a new total into
    /// an increment.
    /// </summary>
    protected int lastBet;
    public GameObject valueChipG { get; set; }
    private GameController gameController;
    /// <summary>
    /// Matching button on the wheel; its children 1 and 3 are updated in step with this button's
    /// own children 1 and 3.
    /// </summary>
    public Transform wheelButton;
    /// <summary>
    /// Number of parentName entries still to be undone; UndoBet uses this count minus one as the
    /// index of the newest entry.
    /// </summary>
    public int groupBetCount;
    void Start()
    {
        gameController = GameController.Instance;
        // Registers in the shared list so GameManager can reach this seat button; OnDestroy
        // removes it again.
        GameManager.clearbtnJJ.Add(this);
        seat = this.name;
        betHistory = new LinkedList<int>();
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // Only the right mouse button undoes; other clicks are ignored here.
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            UndoBet();
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
        }
    }
    public virtual void numberSelection()
    {
        // In remove mode a selection takes a bet off instead of placing one.
        if (UIManager.Instance.game.GetComponent<GameJoker>().RemoveMode == false)
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
            // Failures of the request are reported to OnError.
            GameController.Instance.SendBetRequest(this.gameObject.name, OnError);
            // Marks this bet as placed directly on the seat, so undoing it leaves every group
            // button untouched.
            groupBetCount++;
            parentName.Add("S");
        }
        else
        {
            UndoBet();
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
        }

    }
    public virtual void UndoBet()
    {
        // Nothing is undone and no request is sent while no bet is recorded.
        if (betHistory.Count > 0)
        {
            // Pops the newest origin entry; if that entry names a group, the group's per-child
            // counter and chip history are reduced before the seat bet itself is cleared.
            if (parentName.Count>0 && groupBetCount > 0)
            {
                groupBetCount--;
                if (parentName[groupBetCount] != "S")
                {
                    var parentRemove = GameObject.Find(parentName[groupBetCount]).GetComponent<GroupButtonJJ>();
                    // The digit that indexes childBetValue comes from this button's name: the
                    // first character for a row group, the second otherwise. For a seat named "37"
                    // that is index 3 for a row and 7 otherwise; int.Parse throws if that
                    // character is not a digit.
                    if (parentRemove.row)
                    {
                        if (parentRemove.childBetValue[int.Parse(this.name.Substring(0, 1))] > 0)
                        {
                            parentRemove.childBetValue[int.Parse(this.name.Substring(0, 1))] -= 1;
                            if (parentRemove.chipValueHistory.Count > 0)
                            {
                                parentRemove.chipValueHistory.Remove(parentRemove.chipValueHistory.Last());
                            }
                        }
                        parentRemove.UpdateTotalAmount();
                    }
                    else
                    {
                        if (parentRemove.childBetValue[int.Parse(this.name.Substring(1, 1))] > 0)
                        {
                            parentRemove.childBetValue[int.Parse(this.name.Substring(1, 1))] -= 1;

                            if (parentRemove.chipValueHistory.Count > 0)
                            {
                                parentRemove.chipValueHistory.Remove(parentRemove.chipValueHistory.Last());
                            }
                        }
                        parentRemove.UpdateTotalAmount();
                    }
                    Debug.Log(parentName[groupBetCount] + " last of list");
                    UIManager.Instance.game.GetComponent<GameJoker>().UpdateTotalBalanceGroup();
                }
                // Removed only after the group handling, because the lookups above read this same
                // index.
                parentName.RemoveAt(groupBetCount);
            }
            // Asks the controller to clear the newest increment for this seat; the history node
            // itself is removed by OnUndo, not here.
            gameController.SendClearSingleBetRequest(betHistory.LastOrDefault(), seat);
        }

    }
    public void OnError(System.Exception e)
    {
        // Messages are shown only while a game view exists; any other exception type still blinks,
        // but without a message.
        if (UIManager.Instance.game != null)
        {
            if (e is NotEnoughCoinsException)
            {
                UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            }
            else if (e is MaxLimitReachedException)
            {
                UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            }
            UIManager.Instance.Blink();
        }
    }
    public virtual void clear()
    {
        GameJoker game = UIManager.Instance.game.GetComponent<GameJoker>();
        // Resets this seat's display and undo state on both this button and the wheel button.
        chipValue = 0;
        groupBetCount = 0;
        parentName.Clear();
        transform.GetChild(3).GetComponent<Image>().enabled = false;
        transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "Play";
        transform.GetChild(1).GetComponent<Image>().sprite = game.normalSprite;
        wheelButton.GetChild(3).GetComponent<Image>().enabled = false;
        wheelButton.GetChild(3).GetChild(0).GetComponent<Text>().text = "Play";
        wheelButton.GetChild(1).GetComponent<Image>().sprite = game.normalSprite;
        wheelButton.GetChild(1).GetComponent<SpriteChangeJJ>().currentSprite = game.normalSprite;
        betHistory.Clear();
        lastBet = 0;
        UIManager.Instance.game.GetComponent<GameJoker>().UpdateTotalBalanceGroup();
        // Shared buttons are reset only once the controller holds no single or group bets, since
        // other seats may still carry bets.
        if (gameController.seatBetDict.Count <= 0 && gameController.groupBetDict.Count<=0)
        {
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
            game.chipHighlight.gameObject.SetActive(true);
            game.RemoveMode = false;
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
    /// Takes back every bet on this seat at once: the increments are summed, for example a history
    /// of 10 and 20 gives 30, which is subtracted from lastBet and from the controller's inPlay
    /// amount.
    /// </summary>
    public void Undo()
    {
        int total = 0;
        foreach (var value in betHistory)
        {
            total = total + value;
        }
        lastBet = lastBet - total;
        // Redraws with undo set, so the sum is not added to the history; clear then blanks the
        // seat and empties the history.
        valueUpdates(total, true);
        clear();
        gameController.inPlay = gameController.inPlay - total;
        GameUI.Instance.UpdateInPlayChips(gameController.inPlay);
    }
    /// <summary>
    /// Takes back only the newest increment and redraws the given total without recording it.
    /// betHistory must not be empty, because LinkedList.RemoveLast throws on an empty list.
    /// </summary>
    public void OnUndo(int chip)
    {
        int undoValue = betHistory.LastOrDefault();
        betHistory.RemoveLast();
        lastBet = lastBet - undoValue;
        valueUpdates(chip, true);

        // When the last increment is gone, the seat is removed from seatBetDict before clear runs,
        // so clear's empty-dictionary check already sees it gone.
        if (betHistory.Count <= 0)
        {
            gameController.seatBetDict.Remove(seat);
            clear();
        }
    }
    /// <summary>
    /// chip is the seat's new total, not the size of a single bet.
    /// </summary>
    public virtual void valueUpdates(int chip, bool undo = false)
    {
        chipValue = chip;
        GameJoker game = UIManager.Instance.game.GetComponent<GameJoker>();
        // A total of zero or less clears the seat instead of drawing it.
        if (chip > 0)
        {
            valueChipG.transform.GetChild(0).GetComponent<Text>().text = chip.ToString();
            valueChipG.GetComponent<Image>().enabled = true;
            transform.GetChild(3).GetComponent<Image>().enabled = true;
            transform.GetChild(3).GetChild(0).GetComponent<Text>().text = chip.ToString();
            betButtonChipUpdate();
            transform.GetChild(1).GetComponent<Image>().sprite = game.betSprite;
            wheelButton.GetChild(3).GetComponent<Image>().enabled = true;
            wheelButton.GetChild(3).GetChild(0).GetComponent<Text>().text = chip.ToString();
            wheelButton.GetChild(1).GetComponent<Image>().sprite = game.betSprite;
            wheelButton.GetChild(1).GetComponent<SpriteChangeJJ>().currentSprite = game.betSprite;
            if (undo == false)
            {
                // Stores only the growth since the last total: going from 10 to 30 records 20 and
                // sets lastBet to 30. Undo calls skip this step so the history is not refilled.
                betHistory.AddLast(chip - lastBet);
                lastBet = chip;
            }
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, true);
        }
        else
        {
            clear();
        }
        // Runs on both branches, so after clear it repeats the update that clear already made.
        UIManager.Instance.game.GetComponent<GameJoker>().UpdateTotalBalanceGroup();
    }
    /// <summary>
    /// Blanks the "Play" label on this button and on the wheel button when enable is true; a label
    /// showing an amount, or enable set to false, leaves everything unchanged.
    /// </summary>
    public virtual void clearPlay(bool enable)
    {
        if (gameObject.transform.GetChild(3).GetChild(0).GetComponent<Text>().text == "Play")
        {
            if (enable)
            {
                transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "";
                wheelButton.GetChild(3).GetChild(0).GetComponent<Text>().text = "";
            }
        }
    }
    /// <summary>
    /// Picks the chip sprite for chipValue from the selected chip denominations. Index i is used
    /// when selectedChip[i] &lt;= value &lt; selectedChip[i+1], and index 6 for any value at or
    /// above selectedChip[6]. With denominations 1, 5, 10, a total of 7 uses chipSprite[1]. Totals
    /// below selectedChip[0] leave the sprites unchanged, and at least seven denominations must
    /// exist.
    /// </summary>
    private void betButtonChipUpdate()
    {
        int value = chipValue;
        var game = UIManager.Instance.game.GetComponent<GameJoker>();
        if (value >= game.selectedChip[0].GetComponent<HoverButton>().chips && value < game.selectedChip[1].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[0];
            transform.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[0];
            wheelButton.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[0];
            value = value - game.selectedChip[0].GetComponent<HoverButton>().chips;
        }
        else if (value >= game.selectedChip[1].GetComponent<HoverButton>().chips && value < game.selectedChip[2].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[1];
            transform.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[1];
            wheelButton.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[1];
            value = value - game.selectedChip[1].GetComponent<HoverButton>().chips;
        }
        else if (value >= game.selectedChip[2].GetComponent<HoverButton>().chips && value < game.selectedChip[3].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[2];
            transform.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[2];
            wheelButton.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[2];
            value = value - game.selectedChip[2].GetComponent<HoverButton>().chips;
        }
        else if (value >= game.selectedChip[3].GetComponent<HoverButton>().chips && value < game.selectedChip[4].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[3];
            transform.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[3];
            wheelButton.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[3];
            value = value - game.selectedChip[3].GetComponent<HoverButton>().chips;
        }
        else if (value >= game.selectedChip[4].GetComponent<HoverButton>().chips && value < game.selectedChip[5].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[4];
            transform.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[4];
            wheelButton.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[4];
            value = value - game.selectedChip[4].GetComponent<HoverButton>().chips;
        }
        else if (value >= game.selectedChip[5].GetComponent<HoverButton>().chips && value < game.selectedChip[6].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[5];
            transform.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[5];
            wheelButton.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[5];
            value = value - game.selectedChip[5].GetComponent<HoverButton>().chips;
        }
        else if (value >= game.selectedChip[6].GetComponent<HoverButton>().chips)
        {
            valueChipG.GetComponent<Image>().sprite = game.chipSprite[6];
            transform.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[6];
            wheelButton.GetChild(3).GetComponent<Image>().sprite = game.chipSprite[6];
            value = value - game.selectedChip[6].GetComponent<HoverButton>().chips;
        }
    }
    private void OnDestroy()
    {
        // betHistory is null if Start never ran.
        if (betHistory != null)
        {
            betHistory.Clear();
        }
        // Keeps the shared list from holding destroyed buttons.
        GameManager.clearbtnJJ.Remove(this);
    }
}
