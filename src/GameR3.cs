/*
 * Drives the roulette table screen. Init wires the action buttons to handlers and disables every
 * play button, then re-enables Take only when an unclaimed win exists. The handlers pass bet,
 * clear, repeat and double actions to the GameController on the object named "Main Camera".
 * EnablePlayButton keeps each button's interactable state in step with the blink overlay on its
 * first child. Results arrive through HighLightWonNumber, UpdateGamePlayHistory, UpdateBalance and
 * TimerProgress, which update text, colours and glows. Several delays use Invoke with a method
 * name, so renaming those methods stops them without an error.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Aptitude;
public class GameR3 : MonoBehaviour
{
    public Sprite[] powerSpinImages;
    public Image powerspinImage;
    public Sprite[] winImages;
    public Image winNumberI;
    public Text version;
    /// <summary>
    /// Indexed by pocket number, with 00 stored at index 37, so it needs 38 entries; the first
    /// child of each button's parent holds the win glow Image and Animator.
    /// </summary>
    public Button[] BetButtons;
    /// <summary>
    /// Chip choices; Init makes the first entry the default chip and enlarges it.
    /// </summary>
    public GameObject[] selectedChip;
    public GameObject betChipPrefab;
    public Text WinNumber, txtRoomID, TimerTxt, txtMsg, txtInPlay, Result, balanceTxt;

	[Header("Bet Button Container")]
    public Transform buttonContainer;
    public Transform leftButtonContainer, midButtonContainer, rightButtonContainer;

    public Text splitIndicator;
	[Space]
    public Button clearBtn;
    public Button repeatBtn;
    public Button betButton;
    public Button doubleBtn;
    public Button infoBtn;
    public Button refreshBtn;
    public Button exitBtn;
    public Button muteBtn;
    public Button takeBtn;
    public Sprite muteEnabled, muteDisabled;
    public Transform chipHightLight;
    public bool MuteB = false;
    public Text[] gamePlayHis;
	public Image TimerImage;
    public GameObject wheel, infoPanel, winMarker;
    public GameObject instructionPanel;
    public Animator pillerAnim;
    public Image  ButtonBlocker;
    public Text winText;
    public bool startG { get; set; }

    public float GameTimer = 0;
    public float SpinTime = 15f;
    public bool RemoveMode { get; set; }
    /// <summary>
    /// Shows or hides the wheel only through the alpha of the CanvasGroup on the wheel's parent;
    /// the objects stay active while hidden.
    /// </summary>
    public void OpenPanel(bool open)
    {
        if(open)
            wheel.transform.parent.GetComponent<CanvasGroup>().alpha = 1;
        else
            wheel.transform.parent.GetComponent<CanvasGroup>().alpha = 0;
    }
    /// <summary>
    /// Call once per screen setup: each call adds another listener to each wired button, so a
    /// second call would run each handler twice per click.
    /// </summary>
    public void Init()
    {
        OpenPanel(false);
        winMarker.SetActive(false);
        version.text = "V " + Application.version;

        clearBtn.onClick.AddListener(delegate { ClearBtnPressed(); });
        repeatBtn.onClick.AddListener(delegate
        {
            RepeatBtnpressed();
        });
        doubleBtn.onClick.AddListener(delegate { DoubleBtnPressed(); });
        infoBtn.onClick.AddListener(delegate { InfoBtnPressed(); });
        refreshBtn.onClick.AddListener(delegate { RefreshBtnPressed(); });
        exitBtn.onClick.AddListener(delegate { UIManager.Instance.header.GetComponent<Header>().CloseTripleChance(); });
        betButton.onClick.AddListener(delegate { BetbuttonPressed(); });
        takeBtn.onClick.AddListener(delegate { TakeButtonPressed(); });
        // Starts with Bet shown and Repeat hidden.
        SwitchBet(true);
        // With an unclaimed win the amount is shown here; the Take state set in either branch is
        // overridden further down.
        if (!GameController.Instance.betClaimed)
        {
            UpdateWonChips(GameController.Instance.unClaimedAmount+"");
        }
		else
		{
            EnablePlayButton(UIManager.ButtonType.TAKE, false);
		}
        DisableTimerBlink();

        // The default chip value comes from the first chip, matching the chip that is enlarged
        // below.
        GameController.Instance.curChip = (selectedChip[0].GetComponent<HoverButton>().chips);
        
        // Every play button starts disabled, with its blink overlay off where it has one.
        EnablePlayButton(UIManager.ButtonType.BET, false);
        EnablePlayButton(UIManager.ButtonType.TAKE, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        // Alpha 0 makes the power-spin image invisible while its object stays active.
        powerspinImage.color = new Color(255, 255, 255, 0);
        DisableBetButtonAnim();
        MuteB = true;
        infoPanel.SetActive(false);

        selectedChip[0].transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

        // The ball stays hidden, with its orbit script off, until a spin shows it.
        wheel.GetComponent<WheelR3>().Ball1.gameObject.SetActive(false);

        wheel.GetComponent<WheelR3>().Ball1.GetComponent<BallR3>().enabled = false;
		// This runs after the blanket disables, so Take ends up enabled only when a positive
		// amount is still unclaimed.
		if (GameController.Instance.unClaimedAmount > 0 && !GameController.Instance.betClaimed)
		{
            winText.text = GameController.Instance.unClaimedAmount.ToString();
            EnableWinLabel(true);
            txtInPlay.text = GameController.Instance.unclaimedBetInplay.ToString();
            EnablePlayButton(UIManager.ButtonType.TAKE, true);
        }
    }

    public void SetBallPos(int num)
    {
        wheel.GetComponent<WheelR3>().SetBallToPos(num);
    }
    /// <summary>
    /// Take is disabled as soon as the request is sent, without waiting for a reply, so this button
    /// cannot send the claim twice.
    /// </summary>
    public void TakeButtonPressed()
    {
        AllClaimTicket();
        EnablePlayButton(UIManager.ButtonType.TAKE, false);
    }
    /// <summary>
    /// Empties the local claim ticket list, then sends the SmartFoxServer extension request
    /// PRINTER_CLAIM_TODAY_TICKETS with cmd set to claim_today_tickets.
    /// </summary>
    public void AllClaimTicket()
    {
        var gameController = Aptitude.GameController.Instance;
        gameController.allClaimTickets.Clear();
        Debug.Log($"{gameController.allClaimTickets.Count} all claim length");
        Sfs2X.Entities.Data.SFSObject claimessge = new Sfs2X.Entities.Data.SFSObject();
        claimessge.PutUtfString("cmd", "claim_today_tickets");
        Aptitude.SFSConnect.Instance.SendExtensionRequest("PRINTER_CLAIM_TODAY_TICKETS", claimessge);
    }

    /// <summary>
    /// Keeps Bet and Repeat mutually exclusive: exactly one of the two is active.
    /// </summary>
    public void SwitchBet(bool enable)
	{
		if (enable)
		{
            betButton.gameObject.SetActive(true);
            repeatBtn.gameObject.SetActive(false);
		}
		else
		{
            betButton.gameObject.SetActive(false);
            repeatBtn.gameObject.SetActive(true);
		}
	}
    /// <summary>
    /// GameObject.Find runs on every click and needs an object named exactly "Main Camera"; if it
    /// is missing, Find returns null and the GetComponent call throws.
    /// </summary>
    public void ClearBtnPressed()
    {
        GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>().SendClearRequest(false);
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
    }
    public void RefreshBtnPressed()
    {
        var  gameController = GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>();
    }

    public void SplitIndicatorTxtUpdate(string data)
    {
        splitIndicator.text = data;
    }

    /// <summary>
    /// Submits all placed bets, then locks Clear and Bet until something enables them again.
    /// </summary>
    public void BetbuttonPressed()
	{
        GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>().SendAllBetRequest(true);
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.BET, false);
    }
 
    public void InfoBtnPressed()
    {
    }
    
    /// <summary>
    /// Starts the timer's blink animation and schedules DisableTimerBlink by name to run 8 seconds
    /// later.
    /// </summary>
    public void EnableTimerBlink()
	{
        TimerImage.transform.GetChild(0).GetComponent<Animator>().enabled = true;
        Invoke("DisableTimerBlink", 8.0f);
	}
    /// <summary>
    /// Disables both the Animator and the Image on the timer's first child, so the blink overlay
    /// disappears instead of freezing on a frame.
    /// </summary>
    public void DisableTimerBlink()
    {
        TimerImage.transform.GetChild(0).GetComponent<Animator>().enabled = false;
        TimerImage.transform.GetChild(0).GetComponent<Image>().enabled = false;

    }
    /// <summary>
    /// Requests a rebet with OnError as the failure callback, then shows Bet again instead of
    /// Repeat.
    /// </summary>
    public void RepeatBtnpressed()
    {
        GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>().SendRebetRequest(OnError);
        SwitchBet(true);
    }
    public void DoubleBtnPressed()
    {
        GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>().SendDoubleRequest(OnError);
    }
    /// <summary>
    /// Clear, Repeat, Bet and Take also switch their blink overlay along with interactable; Double
    /// and Info change only interactable, and EXIT changes nothing.
    /// </summary>
    public void EnablePlayButton(UIManager.ButtonType buttonType, bool enable)
    {
        switch (buttonType)
        {
            case UIManager.ButtonType.CLEAR:
                    clearBtn.interactable = enable;

                if (enable)
                    EnableBlink(clearBtn.transform);
                else
                    DisableBlink(clearBtn.transform);
                break;

            case UIManager.ButtonType.DOUBLE:
                doubleBtn.interactable = enable;
                break;

            case UIManager.ButtonType.REPEAT:
                repeatBtn.interactable = enable;
                if (enable)
                    EnableBlink(repeatBtn.transform);
                else
                    DisableBlink(repeatBtn.transform);
                break;

            case UIManager.ButtonType.INFO:
                    infoBtn.interactable = enable;
                break;

            case UIManager.ButtonType.BET:
                betButton.interactable = enable;
                if (enable)
                    EnableBlink(betButton.transform);
                else
                    DisableBlink(betButton.transform);
                break;
            case UIManager.ButtonType.TAKE:
                takeBtn.interactable = enable;
                if (enable)
                    EnableBlink(takeBtn.transform);
                else
                    DisableBlink(takeBtn.transform);
                break;
            case UIManager.ButtonType.EXIT:
                break;
        }
    }
    /// <summary>
    /// Expects the button's first child to hold the blink Animator; activates that child and starts
    /// its animation.
    /// </summary>
    public void EnableBlink(Transform button)
    {
        button.transform.GetChild(0).gameObject.SetActive(true);
        button.transform.GetChild(0).GetComponent<Animator>().enabled = true;
    }
    /// <summary>
    /// Leaves the child active but disables its Animator and Image, which hides the overlay.
    /// </summary>
    public void DisableBlink(Transform button)
    {
        button.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = false;
        button.transform.GetChild(0).GetComponent<Image>().enabled = false;

    }
    /// <summary>
    /// Any exception from a rebet or double request is shown as the not-enough-points message,
    /// whatever its cause.
    /// </summary>
    private void OnError(Exception e)
    {
        UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
    }
    public int singleBetWinChips { get; set; }
    public int doubleBetWinChips { get; set; }
    public int tripleBetWinChips { get; set; }
    public int totalBetWinChips { get; set; }
    /// <summary>
    /// Lights the glow on the winning number's bet button, shows totalWin as the win text and hides
    /// the wheel two seconds later. Example: "00" maps to BetButtons[37] and "17" to
    /// BetButtons[17]; a totalWin of 0 or less shows "0".
    /// </summary>
    public void HighLightWonNumber(string number,int totalWin,int s, int d, int t)
    {
        totalBetWinChips = 0;
        // An object named after the number must exist; otherwise reading gameObject on the null
        // result throws.
        var winObj = GameObject.Find(number).gameObject;
        totalBetWinChips = totalWin;
        string id = number == "00" ? "37" : number;
        BetButtons[int.Parse(id)].transform.parent.GetChild(0).GetComponent<Image>().enabled = true;
        BetButtons[int.Parse(id)].transform.parent.GetChild(0).GetComponent<Animator>().enabled = true;
        if (totalBetWinChips > 0)
            winText.text = totalBetWinChips + "";
        else
            winText.text = "0";

        Invoke("HideWheel", 2);
    }
    void HideWheel()
	{
        OpenPanel(false);
    }

    /// <summary>
    /// Stops the glow animators on all bet buttons but leaves their images on; DisableWinButtonGlow
    /// hides the images.
    /// </summary>
    public void DisableBetButtonAnim()
	{
		foreach (var item in BetButtons)
		{
            item.transform.parent.GetChild(0).GetComponent<Animator>().enabled = false;
        }
	}
    /// <summary>
    /// Hides each bet button's glow image and cancels any LeanTween tweens on the button's
    /// RectTransform.
    /// </summary>
    public void DisableWinButtonGlow()
	{
		foreach (var item in BetButtons)
		{
            var buttonRect = item.GetComponent<RectTransform>();
            buttonRect.transform.parent.GetChild(0).GetComponent<Image>().enabled = false;
            LeanTween.cancel(buttonRect);
        }
	}

    /// <summary>
    /// The red and black sets follow the standard roulette colour layout; UpdateGamePlayHistory
    /// uses them to colour history entries.
    /// </summary>
    public string[] redButtonID = new string[] { "1", "3", "5", "7", "9", "12", "14", "16", "18", "19", "21", "23", "25", "27", "30", "32", "34", "36" };
    public string[] blackButtonID = new string[] { "2", "4", "6", "8", "10", "11", "13", "15", "17", "20", "22", "24", "26", "28", "29", "31", "33", "35" };
    public string[] greenButtonID = new string[] { "0", "00" };
    /// <summary>
    /// Payout multiple for a bet covering length numbers: a single number pays 35, a 4-number bet
    /// pays 8 and a 12-number bet pays 2; counts not listed return 0.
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
            default:
                return 0;

        }
    }

    // Helper Methods
    public void UpdateGamePlayHistory(int index, string data ,string time = "")
    {
        // An index past the history array is ignored, so results beyond the last slot are dropped.
        if (index >= gamePlayHis.Length)
            return;
        // 00 arrives as 37 and is turned back into "00" before it is coloured and displayed.
        if(data == "37")
		{
            data = "00";
        }

		// Black numbers get white text, red numbers red and 0 or 00 green; any other text keeps
		// the slot's previous colour.
		for(int i = 0; i < blackButtonID.Length; i++)
		{
            if (data == blackButtonID[i])
            {
                gamePlayHis[index].color = Color.white;
            }
        }
        for (int i = 0; i < redButtonID.Length; i++)
        {
            if (data == redButtonID[i])
            {
                gamePlayHis[index].color = Color.red;
            }
        }

        if (data == "0" || data == "00")
		{
            gamePlayHis[index].color = Color.green;
        }

        if (index < gamePlayHis.Length)
        {
            gamePlayHis[index].text = data;
        }
    }
    public void UpdateBalance(string balance)
    {
        balanceTxt.text = balance;
    }

    public void EnableWinLabel(bool enable)
	{
    }

    //Time Related Functions
    public void TimerProgress(int progress)
    {
        // Treats the countdown as 90 units: progress 30 gives (90-30)/90 = 0.67 fill, progress 0 a
        // full ring and progress 90 an empty one.
        float newprogress = 90 - progress;
        TimerImage.fillAmount = newprogress / 90;
    }
    public void UpdateStatusMsg(string data)
    {
        txtMsg.text = data;
    }
    /// <summary>
    /// Shows the instruction panel and hides it three seconds later through hideIns, invoked by
    /// name.
    /// </summary>
    private void ShowInstructionPanel()
    {
        instructionPanel.SetActive(true);
        Invoke("hideIns", 3f);
    }

    private void hideIns()
    {
        instructionPanel.SetActive(false);
    }

    private void Quit()
    {
        UIManager.Instance.header.GetComponent<Header>().CloseTripleChance();
    }

    public void UpdateWonChips(string chips)
    {
        winText.text = chips;
    }

    /// <summary>
    /// The highlight is reparented first, so that copying the chip's localPosition places it
    /// exactly over the chip.
    /// </summary>
    public void SetChipHighLightPos(Transform chip)
    {
        chipHightLight.SetParent(chip.parent);
        chipHightLight.localPosition = chip.localPosition;
    }
}
