/*
 * Drives the roulette table screen. Init wires the action buttons to handlers and puts the play
 * buttons, the win total and the wheel ball into a start state. The handlers then pass bets,
 * clears, rebets and doubles to the GameController on the object named "Main Camera", or send
 * claims straight to the server through SFSConnect. EnablePlayButton is the single switch for
 * button state, pairing interactable with a blinking child for BET, TAKE, REPEAT and REMOVE. The
 * public update methods, such as UpdateBalance, UpdateWonChips, HighLightWonNumber,
 * UpdateGamePlayHistory and TimerProgress, only write values into the bound UI elements. Delayed
 * steps run through Invoke by method name.
 */
using Aptitude;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameR : MonoBehaviour
{
    /// <summary>
    /// The 18 red numbers, and on the next line the 18 black ones, stored as strings.
    /// UpdateGamePlayHistory matches a result against them by exact string, so "07" would match
    /// neither list.
    /// </summary>
    public string[] redButtonID = new string[] { "1", "3", "5", "7", "9", "12", "14", "16", "18", "19", "21", "23", "25", "27", "30", "32", "34", "36" };
    public string[] blackButtonID = new string[] { "2", "4", "6", "8", "10", "11", "13", "15", "17", "20", "22", "24", "26", "28", "29", "31", "33", "35" };
    /// <summary>
    /// UpdateGamePlayHistory tests "0" and "00" as literals rather than reading this array.
    /// </summary>
    public string[] greenButtonID = new string[] { "0", "00" };

    public float SpinTime = 15;
    public Sprite[] powerSpinImages;
    public UnityEngine.UI.Image powerspinImage;
    public Sprite[] winImages;
    public UnityEngine.UI.Image winNumberI;
    public Text version;
    public UnityEngine.UI.Button[] BetButtons;
    public UnityEngine.UI.Button[] selectedChip;
    public GameObject betChipPrefab;
    public GameObject wheelBetChipPrefab;
    public Text WinNumber;
    public Text txtRoomID;
    public Text TimerTxt;
    public Text txtMsg;
    public Text txtInPlay;
    public Text winText;
    public Text Result;
    public Text balanceTxt;
    public Text splitIndicator;

    [Header("Bet Button Container")]
    public Transform buttonContainer;
    public Transform leftButtonContainer;
    public Transform midButtonContainer;
    public Transform rightButtonContainer;
    [Space]
    public UnityEngine.UI.Button betBtn;
    public UnityEngine.UI.Button takeBtn;
    public UnityEngine.UI.Button clearBtn;
    public UnityEngine.UI.Button repeatBtn;
    public UnityEngine.UI.Button doubleBtn;
    public UnityEngine.UI.Button infoBtn;
    public UnityEngine.UI.Button refreshBtn;
    public UnityEngine.UI.Button exitBtn;
    public UnityEngine.UI.Button muteBtn;
    public UnityEngine.UI.Button removeBtn;

    /// <summary>
    /// Set true by RemoveBtnPressed; nothing in this class sets it back to false.
    /// </summary>
    public bool RemoveMode = false;

    public Sprite muteEnabled;
    public Sprite muteDisabled;
    public bool MuteB;

    public Text[] gamePlayHis;
    public Sprite blackHisSprite;
    public Sprite redHisSprite;
    public Sprite greenHisSprite;

    public Transform chipHighlight;

    public Image TimerImage;
    public GameObject wheel;
    public GameObject infoPanel;

    public GameObject winMarker;
    public GameObject instructionPanel;
    public Animator pillerAnim;
    public UnityEngine.UI.Image ButtonBlocker;

    public float GameTimer = 0f;
    public bool startG { get; set; }

    public void OpenPanel(bool open)
    {

    }

    public void QuitGame()
    {
        Debug.Log("Close clicked");
        // Closes through the header's CloseTripleChance with no connection check or alert, unlike
        // Quit.
        UIManager.Instance.header.GetComponent<Header>().CloseTripleChance();
    }
    /// <summary>
    /// Run this once: each AddListener call adds another listener, so a second Init would make
    /// every click run its handler twice.
    /// </summary>
    public void Init()
    {
        winMarker.SetActive(false);
        version.text = "V " + Application.version;

        betBtn.onClick.AddListener(BetbuttonPressed);
        takeBtn.onClick.AddListener(TakeButtonPressed);
        clearBtn.onClick.AddListener(ClearBtnPressed);
        repeatBtn.onClick.AddListener(RepeatBtnpressed);
        doubleBtn.onClick.AddListener(DoubleBtnPressed);
        infoBtn.onClick.AddListener(InfoBtnPressed);
        refreshBtn.onClick.AddListener(RefreshBtnPressed);
        exitBtn.onClick.AddListener(delegate { QuitGame(); });
        removeBtn.onClick.AddListener(delegate { RemoveBtnPressed(); });
        instructionPanel.SetActive(false);

        // Shows a still-unclaimed amount. The TAKE state chosen here is overwritten by the blanket
        // disable below and decided again at the end of Init.
        if (!GameController.Instance.betClaimed)
        {
            UpdateWonChips(GameController.Instance.unClaimedAmount.ToString());
        }
        else
        {
            EnablePlayButton(UIManager.ButtonType.TAKE, false);
        }
        // The first entry of selectedChip becomes the current chip, so that array needs at least
        // one element that has a HoverButton.
        GameController.Instance.curChip = (selectedChip[0].GetComponent<HoverButton>().chips);
        DisableTimerBlink();
        EnablePlayButton(UIManager.ButtonType.BET, false);
        EnablePlayButton(UIManager.ButtonType.TAKE, false);
        EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        EnablePlayButton(UIManager.ButtonType.REMOVE, false);
        // Alpha 0 makes the power spin image invisible.
        powerspinImage.color = new Color(255, 255, 255, 0);
        MuteB = true;
        infoPanel.SetActive(false);
        // The spin ball stays hidden, with its Ball script off, until WheelR1 turns them on for a
        // spin.
        wheel.GetComponent<WheelR1>().Ball1.gameObject.SetActive(false);
        wheel.GetComponent<WheelR1>().Ball1.GetComponent<Ball>().enabled = false;
        // Must stay after the EnablePlayButton calls above, or TAKE would be switched off again. A
        // player with a positive unclaimed win sees that amount, its bet in play and a blinking
        // TAKE.
        if (GameController.Instance.unClaimedAmount > 0 && !GameController.Instance.betClaimed)
        {
            winText.text = GameController.Instance.unClaimedAmount.ToString();
            txtInPlay.text = GameController.Instance.unclaimedBetInplay.ToString();
            EnablePlayButton(UIManager.ButtonType.TAKE, true);

        }
        else
        {
            winText.text = "0";
        }       
    }

    public void SetBallPos(int num)
    {
        wheel.GetComponent<WheelR1>().SetBallToPos(num);
    }

    public void TakeButtonPressed()
    {
        AllClaimTicket();
        EnablePlayButton(UIManager.ButtonType.TAKE, false);
    }
    /// <summary>
    /// Sends a claim_today_tickets command as an extension request. Nothing here waits for the
    /// reply; TakeButtonPressed disables TAKE straight after sending.
    /// </summary>
    public void AllClaimTicket()
    {
        GameController gameCon = GameController.Instance;
        SFSObject request = new SFSObject(); //Request Data Object
        request.PutUtfString("cmd", "claim_today_tickets");

        SFSConnect.Instance.SendExtensionRequest("PRINTER_CLAIM_TODAY_TICKETS", request);
    }

    public void BetbuttonPressed()
    {
        // GameObject.Find looks the camera up by name on every press. If that object is renamed,
        // Find returns null and GetComponent throws a NullReferenceException.
        GameObject.Find("Main Camera").GetComponent<GameController>().SendAllBetRequest(true);
        // BET, CLEAR and REMOVE stay off after the bets are sent until another caller turns them
        // back on.
        EnablePlayButton(UIManager.ButtonType.BET, false);
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.REMOVE, false);
    }

    public void ClearBtnPressed()
    {
        GameObject.Find("Main Camera").GetComponent<GameController>().SendClearRequest(false);

        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.BET, false);
    }

    public void RefreshBtnPressed()
    {
        GameController gc = GameObject.Find("Main Camera").GetComponent<GameController>();
    }



    public void SplitIndicatorTxtUpdate(string data) => splitIndicator.text = data;

    public void InfoBtnPressed() => UIManager.Instance.OnInfoPressed();

    /// <summary>
    /// Starts the animator on the timer's parent and schedules DisableTimerBlink 8 seconds later.
    /// Invoke finds that method by name, so renaming it stops the blink from ever ending.
    /// </summary>
    public void EnableTimerBlink() {

        TimerImage.transform.parent.GetComponent<Animator>().enabled = true;
        Invoke("DisableTimerBlink", 8);
    }
    /// <summary>
    /// Stops the animator and hides the parent's Image; Init calls this so the timer starts without
    /// a blink.
    /// </summary>
    public void DisableTimerBlink() {
        TimerImage.transform.parent.GetComponent<Animator>().enabled = false;
        TimerImage.transform.parent.GetComponent<UnityEngine.UI.Image>().enabled = false;
    }

    public void RepeatBtnpressed()
    {
        // The error callback never inspects the exception and always reports not enough points
        // through OnError.
        GameObject.Find("Main Camera").GetComponent<GameController>().SendRebetRequest(delegate (System.Exception ex)
        {
            OnError(ex);
        });
        // REPEAT is turned off as soon as the request is sent, whatever the outcome.
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
    }

    public void DoubleBtnPressed()
    {
        GameObject.Find("Main Camera").GetComponent<GameController>().SendDoubleRequest(delegate (System.Exception ex)
        {
            OnError(ex);
        });
    }

    /// <summary>
    /// Every case sets interactable. BET, TAKE, REPEAT and REMOVE also start or stop their blink
    /// child, while CLEAR, DOUBLE and INFO have no blink. EXIT and any other type change nothing.
    /// </summary>
    public void EnablePlayButton(UIManager.ButtonType buttonType, bool enable)
    {
        switch (buttonType)
        {
            case UIManager.ButtonType.CLEAR:
                clearBtn.interactable = enable;
                break;
            case UIManager.ButtonType.DOUBLE:
                doubleBtn.interactable = enable;
                break;
            case UIManager.ButtonType.REPEAT:
                repeatBtn.interactable = enable;
                if (enable)
                {
                    EnableBlink(repeatBtn.transform);
                }
                else
                {
                    DisableBlink(repeatBtn.transform);
                }
                break;
            case UIManager.ButtonType.INFO:
                infoBtn.interactable = enable;
                break;

            case UIManager.ButtonType.REMOVE:
                removeBtn.interactable = enable;
                if (enable)
                {
                    EnableBlink(removeBtn.transform);
                }
                else
                {
                    DisableBlink(removeBtn.transform);
                }
                break;
            case UIManager.ButtonType.BET:
                betBtn.interactable = enable;
                if (enable)
                {
                    EnableBlink(betBtn.transform);
                }
                else
                {
                    DisableBlink(betBtn.transform);
                }
                break;
            case UIManager.ButtonType.TAKE:
                takeBtn.interactable = enable;
                if (enable)
                {
                    EnableBlink(takeBtn.transform);
                }
                else
                {
                    DisableBlink(takeBtn.transform);
                }
                break;

            case UIManager.ButtonType.EXIT:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Expects the button's first child to carry an Animator; this activates that child and starts
    /// its animation.
    /// </summary>
    public void EnableBlink(Transform button)
    {
        button.GetChild(0).gameObject.SetActive(true);
        button.GetChild(0).GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// Stops the animation and hides the child's Image, but leaves the child GameObject active.
    /// </summary>
    public void DisableBlink(Transform button)
    {
        button.GetChild(0).GetComponent<Animator>().enabled = false;
        button.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;
    }

    /// <summary>
    /// Enters remove mode and hides the chip highlight. REMOVE is disabled, blink included, until
    /// something enables it again.
    /// </summary>
    public void RemoveBtnPressed()
    {
        RemoveMode = true;
        removeBtn.interactable = false;
        chipHighlight.gameObject.SetActive(false);
        EnablePlayButton(UIManager.ButtonType.REMOVE, false);
    }

    /// <summary>
    /// Every failure shows Constants.NOT_ENOUGH_POINTS in txtMsg, whatever the exception.
    /// </summary>
    private void OnError(System.Exception e)
    {
        UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
    }
    public int singleBetWinChips { get; set; }
    public int doubleBetWinChips { get; set; }
    public int tripleBetWinChips { get; set; }

    public int totalBetWinChips { get; set; }

    /// <summary>
    /// Stores totalWIn and shows it in winText. UIManager.Blink is called only when the value is
    /// above 0; otherwise winText shows "0". HideWheel runs 2 seconds later, found by name.
    /// </summary>
    public void HighLightWonNumber(string number, int totalWIn)
    {
        totalBetWinChips = 0;
        totalBetWinChips = totalWIn;
        Debug.Log(totalBetWinChips + " totalWinCips");
        if (totalBetWinChips > 0)
        {

            winText.text = totalBetWinChips.ToString();
            UIManager.Instance.Blink();
        }
        else
        {
            winText.text = "0";
        }
        Invoke("HideWheel", 2);
    }

    void HideWheel()
    {
        OpenPanel(false);
    }

    /// <summary>
    /// Maps a length to a multiplier: 1 gives 35, 2 gives 17, 6 gives 5, 12 gives 2 and 18 gives 1.
    /// Any length not listed, such as 7 or 0, gives 0.
    /// </summary>
    private int winPrizes(int length)
    {
        switch (length)
        {
            case 1:
                return 35;
            case 2:
                return 17;
            case 3:
                return 11;
            case 4:
                return 8;
            case 5:
                return 6;
            case 6:
                return 5;
            case 12:
                return 2;
            case 18:
                return 1;
        }

        return 0;
    }

    /// <summary>
    /// Colours one history slot by tinting its grandparent Image and giving its parent Image the
    /// matching sprite, then sets the slot's text.
    /// </summary>
    public void UpdateGamePlayHistory(int index, string data, string time = "")
    {
        // An index past the end of gamePlayHis is ignored, but a negative index still throws.
        if (index >= gamePlayHis.Length)
            return;
        // A result of "37" is both displayed and coloured as "00".
        if (data.Equals("37"))
        {
            data = "00";
        }
        // A value that is in neither list and is not "0" or "00", for example "38", keeps the
        // slot's previous colours but still gets its text.
        for (int i = 0; i < blackButtonID.Length; i++)
        {
            if (data.Equals(blackButtonID[i]))
            {
                gamePlayHis[index].transform.parent.parent.GetComponent<Image>().color = Color.black;
                gamePlayHis[index].transform.parent.GetComponent<Image>().sprite = blackHisSprite;
            }
        }
        for (int i = 0; i < redButtonID.Length; i++)
        {
            if (data.Equals(redButtonID[i]))
            {
                gamePlayHis[index].transform.parent.parent.GetComponent<Image>().color = Color.red;
                gamePlayHis[index].transform.parent.GetComponent<Image>().sprite = redHisSprite;
            }
        }
        if (data.Equals("0") || data.Equals("00"))
        {
            gamePlayHis[index].transform.parent.parent.GetComponent<Image>().color = Color.green;
            gamePlayHis[index].transform.parent.GetComponent<Image>().sprite = greenHisSprite;
        }
        if (index < gamePlayHis.Length)
            gamePlayHis[index].text = data;

    }

    public void UpdateBalance(string balance)
    {
        balanceTxt.text = balance;

    }

    public void UpdateWonChips(string chips)
    {
        winText.text = chips;

    }

    public void EnableWinLabel(bool enable)
    {
    }

    /// <summary>
    /// Fill is (60 - progress) / 60, so progress 15 gives 0.75 and progress 60 gives 0. Unity
    /// clamps fillAmount to the range 0 to 1, so any progress above 60 leaves the dial empty.
    /// </summary>
    public void TimerProgress(int progress)
    {
        float timer = 60 - progress;
        TimerImage.fillAmount = (timer) / 60;
    }

    public void UpdateStatusMsg(string data)
    {
        txtMsg.text = data;
    }

    /// <summary>
    /// Shows the instruction panel for 3 seconds. hideIns is invoked by name, so it must keep that
    /// name.
    /// </summary>
    private void ShowInstructionPanel()
    {
        instructionPanel.SetActive(true);
        Invoke("hideIns", 3);
    }
    void hideIns()
    {
        instructionPanel.SetActive(false);
    }

    /// <summary>
    /// When the server connection is down, shows the retry panel and an alert with its button
    /// enabled. The header close happens either way.
    /// </summary>
    private void Quit()
    {
        if (!SFSConnect.IsConnected)
        {
            UIManager.Instance.retryConPanel.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("Unable to connect server...");
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().ButtonEnable(true);
            UIManager.Instance.alertDialog.SetActive(true);
        }
        UIManager.Instance.header.GetComponent<Header>().CloseTripleChance();
    }

    /// <summary>
    /// Reparents the highlight to the chip's parent first, so that copying localPosition places it
    /// over the chip in the same coordinate space.
    /// </summary>
    public void SetChipHighLightPos(Transform chip)
    {
        chipHighlight.gameObject.SetActive(true);
        chipHighlight.SetParent(chip.parent);
        chipHighlight.localPosition = chip.localPosition;
    }

}
