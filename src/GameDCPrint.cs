/*
 * Drives the betting table screen of a digit game. It builds a 10-slot single-digit grid and a
 * 100-slot two-digit grid from prefabs, and wires the clear, rebet, double, info, remove and
 * random-bet buttons. Init must be called once; it fills both grids, sets the starting button
 * states and looks up the wheel parts. Button presses forward bet actions to the GameController on
 * the "Main Camera" object. UIManager gets alerts and the blink, and the ButtonControlDC on
 * buttonControl gets per-seat in-play and win figures. HighlightWonNumber ends a spin and
 * schedules the win texts, the win dialog and its closing with timed Invoke calls and coroutines.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Aptitude;
using Sfs2X.Entities.Data;

public class GameDCPrint : MonoBehaviour
{
    public UnityEngine.Sprite redImg;
    public UnityEngine.Sprite greenImg;
    public UnityEngine.Sprite redSelectedImg;
    public UnityEngine.Sprite greenSelectedImg;


    public UnityEngine.GameObject singleBetSlotPrefab;
    public UnityEngine.GameObject doubleBetSlotPrefab;
    public UnityEngine.GameObject betSlotInfoLayer;
    public UnityEngine.GameObject singleBetContainer;
    public UnityEngine.GameObject doubleBetContainer;
    public UnityEngine.GameObject winDialog { get; set; }


    public UnityEngine.Sprite randSpritesDisabled;
    public UnityEngine.Sprite randSpritesEnabled;

    public int singleBetWinChips { get; set; }
    public int doubleBetWinChips { get; set; }
    public int totalBetWinChips { get; set; }

    public UnityEngine.UI.Button clearBtn;
    public UnityEngine.UI.Button rebetBtn;
    public UnityEngine.UI.Button infoBtn;
    public UnityEngine.UI.Button doubleUpBtn;
    public UnityEngine.UI.Button removeBtn;
    public UnityEngine.Sprite ButtonEnabledSprite;
    public UnityEngine.Sprite btnEnabled;

    public UnityEngine.UI.Button[] secLeftRandom;

    public UnityEngine.GameObject wheel;
    public UnityEngine.UI.Text winTxt;
    public GameObject highlight;
    private Animator infoAnimator;

    public UnityEngine.UI.Text txtInPlay;
    public UnityEngine.UI.Text txtTimer;
    public UnityEngine.UI.Text txtMsg;
    public UnityEngine.UI.Text txtRoomID;
    public UnityEngine.UI.Image ButtonBlocker;
    public UnityEngine.UI.Image ButtonBlocker2;
    public UnityEngine.UI.Text gameBalTxt;

    public UnityEngine.GameObject centreImage;

    public UnityEngine.UI.Text nextSpin;
    public UnityEngine.UI.Text Result;
    public UnityEngine.UI.Text[] gamePlayHis;
    public UnityEngine.UI.Text[] spinTime;
    public UnityEngine.UI.Text HandIDTxt;

    public UnityEngine.GameObject[] selectedChip;
    public GameObject chipHighLight;

    /// <summary>
    /// Chip values for the random-bet buttons, matched to secLeftRandom by index, so button 0 bets
    /// 5 and button 6 bets 75. There must be at least as many values as buttons.
    /// </summary>
    int[] sec2RandBetChips = new int[] { 5, 10, 15, 20, 25, 50, 75 };

    [HideInInspector]
    public UnityEngine.GameObject spinWheelCtrl2;
    [HideInInspector]
    public SpinWheelnew spinScriptCS2;
    [HideInInspector]

    public UnityEngine.GameObject spinWheelCtrl3;
    [HideInInspector]
    public SpinWheelnew spinScriptCS3;

    public UnityEngine.Animator blinkAnimator;
    public UnityEngine.Animator frameSparkle;
    public UnityEngine.Animator highlightAnimator;

    public GameObject infoPanel;


    public GameObject winDialogPrefab;
    public GameObject buttonControl;

    public UnityEngine.UI.Button muteButton;
    public UnityEngine.Sprite muteOn;
    public UnityEngine.Sprite muteOff;
    public UnityEngine.UI.Text currentDate;
    public UnityEngine.UI.Text currentTime;
    public UnityEngine.UI.Image timerBg;
    /// <summary>
    /// Turned on by RemoveBtnPressed; this class only ever sets it to true.
    /// </summary>
    public bool RemoveMode = false;

    public UnityEngine.UI.Text gameVersion;
    public void UpdateGameVersion()
    {
        gameVersion.text = "V " + Application.version;
    }

    /// <summary>
    /// Fills in the version label but keeps it hidden, flags the first run in UIManager and hides
    /// the win amount label until something enables it.
    /// </summary>
    void Start()
    {
        gameVersion.gameObject.SetActive(false);
        UpdateGameVersion();
        UIManager.Instance.firstRun = true;
        EnableWinLabel(false);
    }
    /// <summary>
    /// Refreshes the clock labels every frame, with the time in 12-hour form plus AM/PM, e.g.
    /// 03:07:45 PM.
    /// </summary>
    void Update()
    {
        currentDate.text = DateTime.Now.ToString("dd-MM-yyyy");
        currentTime.text = DateTime.Now.ToString("hh:mm:ss tt");
    }
    /// <summary>
    /// fraction is expected in the 0 to 1 range, so 0.25 shows a quarter-filled timer background.
    /// </summary>
    public void UpdateTimerBar(float fraction)
    {
        timerBg.fillAmount = fraction;
    }
    /// <summary>
    /// Sets up the table; gameType is not read. Call it once: every call adds another listener to
    /// each button, so a second call would make one press run its action twice.
    /// </summary>
    public void Init(UIManager.GameType gameType)
    {
        
        InitSingleBetContainer();
        InitDoubleBetContainer();
        infoPanel.SetActive(false);
        // Brings the mute icon in line with the stored mute state before any press.
        MuteButtonPressed(UIManager.Instance.muteB);
        clearBtn.onClick.AddListener(() => { 
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
            ClearBtnPressed();
        });
        rebetBtn.onClick.AddListener(() => { 
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            RepeatBtnPressed();
        });
        doubleUpBtn.onClick.AddListener(() => { 
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            DoubleBtnPressed();
        });
        muteButton.onClick.AddListener(GameManager.instatnce.Mute);
        infoBtn.onClick.AddListener(() => { 
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            InfoBtnPressed();
        });
        removeBtn.onClick.AddListener(() => { 
            AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
            RemoveBtnPressed();
        });
        
        // All bet-related buttons start non-interactive; ClearBtnPressed and RepeatBtnPressed turn
        // some of them back on.
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
        EnablePlayButton(UIManager.ButtonType.REMOVE, false);
        highlight.SetActive(false);
        infoAnimator = infoBtn.GetComponent<Animator>();

        initRandomBetUI(secLeftRandom, sec2RandBetChips, 2);

        // The first chip is preselected and its value becomes the current chip, so a bet can be
        // placed without choosing a chip first.
        selectedChip[0].GetComponent<HoverButton>().selected = true;
        frameSparkle.Play("FrameWinIdle");
        highlightAnimator.Play("HighLightSparkleIdle");
        GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;
        // The wheel must have children named exactly "midWheel" and "innerWheel"; otherwise
        // Transform.Find returns null and reading gameObject throws.
        spinWheelCtrl2 = wheel.transform.Find("midWheel").gameObject;
        spinScriptCS2 = (SpinWheelnew)spinWheelCtrl2.GetComponent(typeof(SpinWheelnew));

        spinWheelCtrl3 = wheel.transform.Find("innerWheel").gameObject;
        spinScriptCS3 = (SpinWheelnew)spinWheelCtrl3.GetComponent(typeof(SpinWheelnew));
       
        // The dialog object set in the inspector is used directly, not instantiated. It is hidden,
        // moved under the bet slot info layer and destroyed along with this component in
        // OnDestroy.
        winDialog = winDialogPrefab;
        winDialog.GetComponent<WinDialog>().EnableDialog(false);
        winDialog.transform.SetParent(betSlotInfoLayer.transform);

        // Starts with the double button showing and rebet hidden; SwitchDoubleBtn keeps exactly
        // one of the two active.
        SwitchDoubleBtn(true);
    }

    /// <summary>
    /// Copies randomChip and randButton into locals inside the loop so each listener captures its
    /// own values; capturing i instead would leave every lambda reading the final loop value.
    /// secRandBetChips must be at least as long as randButtons or the indexing throws.
    /// </summary>
    private void initRandomBetUI(UnityEngine.UI.Button[] randButtons, int[] secRandBetChips, int section)
    {
        for (int i = 0; i < randButtons.Length; i++)
        {
            int randomChip = secRandBetChips[i];
            var randButton = randButtons[i];
            randButtons[i].onClick.AddListener(() => { RandBet(section, randomChip, randButton); });
        }
    }

    /// <summary>
    /// Asks the controller for a random bet of randomChip in the given section, passing OnError for
    /// failures it reports, and maps the result. FULL is success, PARTIAL is success with a
    /// warning, and NONE is failure.
    /// </summary>
    public void RandBet(int section, int randomChip, Button button)
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);

        var genResult = Aptitude.GameController.Instance.GenRandomBet(section, randomChip, OnError);
        bool success = false;
        bool showWarning = false;

    
        switch (genResult)
        {
            case Aptitude.GameController.RandomBet.FULL:
                success = true;
                break;

            case Aptitude.GameController.RandomBet.PARTIAL:
                success = true;
                showWarning = true;
                break;

            case Aptitude.GameController.RandomBet.NONE:
                success = false;
                break;
        }

        // On success in section 2, every left random button is first reset to the disabled sprite,
        // so only the button just pressed shows as enabled.
        if (success)
        {
            if (section == 2)
            {
                OnClearLeftRandom();
                
            }
            button.GetComponent<Image>().sprite = randSpritesEnabled;
        }

        // Both a failed and a partial random bet show the not-enough-points alert, but only while
        // UIManager has a game set.
        if (!success || showWarning)
        {
            Debug.Log("show warning");
            if(UIManager.Instance.game != null){
                UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
                UIManager.Instance.alertDialog.SetActive(true);
                UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText(
                    "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
                UIManager.Instance.Blink();
            }
        }
    }

    

    /// <summary>
    /// Callback for failed bet requests. A MaxLimitReachedException shows the max-limit message,
    /// and any other exception is reported as not enough points; both paths set the status text,
    /// open the alert and blink.
    /// </summary>
    public void OnError(Exception e)
    {
        if (e is MaxLimitReachedException)
        {
            UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            UIManager.Instance.alertDialog.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText(
                Constants.MAX_LIMIT_REACHED);
            UIManager.Instance.Blink();
            
        }
        else
        {
            UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            UIManager.Instance.alertDialog.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText(
                "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
            UIManager.Instance.Blink();
        }
    }

    /// <summary>
    /// Gives every left random-bet button the disabled sprite; RandBet calls this before marking
    /// the chosen one.
    /// </summary>
    public void OnClearLeftRandom()
    {
        foreach (var button in secLeftRandom)
        {
            button.GetComponent<Image>().sprite = randSpritesDisabled;
        }
    }

    #region Bet Slots

    /// <summary>
    /// Rebuilds the ten single-digit slots 0 to 9. color flips on each even i, so each pair of
    /// slots swaps the colour order: 0 green, 1 red, 2 red, 3 green, 4 green, 5 red, 6 red, 7
    /// green, 8 green, 9 red. Red slots also get redBtn set on their ButtonDC.
    /// </summary>
    public void InitSingleBetContainer()
    {
        // Destroy takes effect at the end of the frame, so the old slots still exist, and can
        // still be found by name, for the rest of this frame.
        foreach (Transform child in singleBetContainer.transform)
        {
            GameObject.Destroy(child.gameObject);
        }

        string color = "";

        for (int i = 0; i < 10; i++)
        {
            if(i%2 == 0)
                color = color == "" ? "red" : "";
            //Creating a betslot for every bet
            GameObject newBetSlot = GameObject.Instantiate(singleBetSlotPrefab);
            newBetSlot.transform.SetParent(singleBetContainer.transform); //Setting newbetslot parent
            // SetParent keeps the world transform by default, which can change the local scale
            // under a scaled canvas; resetting it to 1 gives the slot the prefab's size inside the
            // container.
            newBetSlot.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            if (color == "")
            {
                if(i%2 == 0)
                {
                    newBetSlot.GetComponent<ButtonDC>().redBtn = true;
                    newBetSlot.GetComponent<Image>().sprite = redImg;
                } 
                else
                {
                    newBetSlot.GetComponent<Image>().sprite = greenImg;
                }
            }
            else
            {
                if(i%2 == 0)
                {
                    newBetSlot.GetComponent<Image>().sprite = greenImg;
                } 
                else
                {
                    newBetSlot.GetComponent<ButtonDC>().redBtn = true;
                    newBetSlot.GetComponent<Image>().sprite = redImg;
                }

            }

            // The label and the object name are both the bare digit, e.g. "7"; HighlightWonNumber
            // finds the single slot by this name.
            newBetSlot.transform.GetChild(0).GetComponent<Text>().text = i.ToString();
            newBetSlot.transform.GetChild(0).GetComponent<Outline>().enabled = false;
            newBetSlot.name = i.ToString();
        }
    }

    /// <summary>
    /// Builds the 100 two-digit slots 00 to 99. color flips every ten slots, so each row of ten
    /// reverses the colour order. Row 0 (00 to 09) has even slots green and odd slots red, and row
    /// 1 (10 to 19) has even red and odd green, giving a checkerboard. Red slots get redBtn set.
    /// </summary>
    public void InitDoubleBetContainer() //Creating the BetSlot grid for dobule
    {
        foreach (Transform child in doubleBetContainer.transform) //Child Betslots
        {
            GameObject.Destroy(child.gameObject);
        }

        string color = "";

        for (int i = 0; i < 100; i++)
        {
            if(i%10 == 0)
                color = color == "" ? "red" : "";
            //Creating a betslot for every bet
            GameObject newBetSlot = GameObject.Instantiate(doubleBetSlotPrefab);
            newBetSlot.transform.SetParent(doubleBetContainer.transform); //Setting newbetslot parent
            newBetSlot.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            if (color == "")
            {
                if(i%2 == 0)
                {
                    newBetSlot.GetComponent<ButtonDC>().redBtn = true;
                    newBetSlot.GetComponent<Image>().sprite = redImg;
                } 
                else
                {
                    newBetSlot.GetComponent<Image>().sprite = greenImg;
                }
            }
            else
            {
                if(i%2 == 0)
                {
                    newBetSlot.GetComponent<Image>().sprite = greenImg;
                } 
                else
                {
                    newBetSlot.GetComponent<ButtonDC>().redBtn = true;
                    newBetSlot.GetComponent<Image>().sprite = redImg;
                }

            }

            // The label shows the plain number (5) while the name is zero-padded ("05"), so name
            // lookups must use two-digit strings.
            newBetSlot.transform.GetChild(0).GetComponent<Text>().text = i.ToString();
            newBetSlot.transform.GetChild(0).GetComponent<Outline>().enabled = false;
            newBetSlot.name = i.ToString("D2");
        }
    }

    /// <summary>
    /// Searches the whole scene for an active object with this name, so "7" finds the single slot
    /// and "07" the double slot; returns null when nothing matches.
    /// </summary>
    public GameObject GetSeatBySeatNo(string seatNo)
    {
        return GameObject.Find(seatNo);
    }

    /// <summary>
    /// number is the winning two-digit result, e.g. "47". totalwin, s and d are the total, single
    /// and double winnings, and t is not read. The double slot is found by the full string and the
    /// single slot by its second character ("47" gives "7"). So number must have at least two
    /// characters and match existing slot names, or Find returns null and the lookup throws.
    /// </summary>
    public void HighlightWonNumber(string number, int totalwin, int s, int d, int t)
    {
        var controller = GameController.Instance;
        singleBetWinChips = 0;
        doubleBetWinChips = 0;
        totalBetWinChips = 0;

        string winNumber = number;
        string singleNumber = number.Substring(1, 1);

        GameObject doubleWon = doubleBetContainer.transform.Find(winNumber).gameObject;
        GameObject singleWon = singleBetContainer.transform.Find(singleNumber).gameObject;
        
        totalBetWinChips = totalwin;
        singleBetWinChips = s;
        doubleBetWinChips = d;
        
        // With winnings, the status message and blink happen now. winHighLight sets both section
        // win texts and ShowWinDialog opens the dialog after 3 seconds, and the dialog starts
        // closing 7 seconds after that. With no winnings, none of this is scheduled.
        if(totalBetWinChips > 0)
        {
            UpdateStatusMsg(Constants.YOU_WIN);
            UIManager.Instance.Blink();
            StartCoroutine(winHighLight(1, singleBetWinChips.ToString()));
            StartCoroutine(winHighLight(2, doubleBetWinChips.ToString()));
            Invoke("ShowWinDialog", 3);
        }
            
        
        // Runs whether or not the player won: the second blocker is hidden, info is enabled and
        // the wheel is marked as stopped.
        ButtonBlocker2.gameObject.SetActive(false);
        EnablePlayButton(UIManager.ButtonType.INFO, true);
        UIManager.Instance.isWheelSpinning = false;
    }

    /// <summary>
    /// Waits 3 seconds, then passes the section number (1 single, 2 double) and its win amount as
    /// text to ButtonControlDC.
    /// </summary>
    private System.Collections.IEnumerator winHighLight(int seat, string bet)
    {
        yield return new WaitForSeconds(3f);
        buttonControl.GetComponent<ButtonControlDC>().UpdateWinText(seat, bet);
    }

    #endregion

    /// <summary>
    /// Fills the dialog with the total, single and double amounts stored by the last
    /// HighlightWonNumber call. It shows the dialog with a pop tween, up to 1.3 scale in 0.3 s and
    /// back to 1 in 0.15 s, and schedules CloseWinDialog 7 seconds later.
    /// </summary>
    public void ShowWinDialog()
    {
        WinDialog dialog = winDialog.GetComponent<WinDialog>();
        winDialog.SetActive(false);
        dialog.SetWinData(totalBetWinChips.ToString(), singleBetWinChips.ToString(), doubleBetWinChips.ToString(), "");
        dialog.EnableDialog(true);
        // The win sound plays only for totals from 1 to 999; a total of 1000 or more plays nothing
        // here.
        if (totalBetWinChips > 0 && totalBetWinChips < 1000)
            AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN);
        LeanTween.scale(winDialog, new Vector3(1.3f, 1.3f, 1), 0.3f).setOnComplete(() => {
            LeanTween.scale(winDialog, new Vector3(1f, 1f, 1), 0.15f);
        });
        Invoke("CloseWinDialog", 7f);
    }

    /// <summary>
    /// Shrinks the dialog to 0.1 scale over 0.4 seconds and only then disables it; ShowWinDialog
    /// scales it back up next time.
    /// </summary>
    public void CloseWinDialog()
    {
        LeanTween.scale(winDialog, new Vector3(0.1f, 0.1f, 1), 0.4f).setOnComplete(() =>{
            winDialog.GetComponent<WinDialog>().EnableDialog(false);
        });
    }

    #region SETTERS

    /// <summary>
    /// Enabling also swaps in the enabled sprite, while disabling only turns off interaction and
    /// leaves the current sprite. Button types not listed in the switch do nothing.
    /// </summary>
    public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
    {
        switch (bttonType)
        {
            case UIManager.ButtonType.CLEAR:
                if (enable)
                {
                    clearBtn.GetComponent<Image>().sprite = ButtonEnabledSprite;
                }
                clearBtn.interactable = enable;
                break;
            case UIManager.ButtonType.DOUBLE:
                if (enable)
                {
                    doubleUpBtn.GetComponent<Image>().sprite = ButtonEnabledSprite;
                }
                doubleUpBtn.interactable = enable;
                break;
            case UIManager.ButtonType.INFO:
                if (enable)
                {
                    infoBtn.GetComponent<Image>().sprite = ButtonEnabledSprite;
                }
                infoBtn.interactable = enable;
                break;
            case UIManager.ButtonType.REPEAT:
                if (enable)
                {
                    rebetBtn.GetComponent<Image>().sprite = ButtonEnabledSprite;
                }
                rebetBtn.interactable = enable;
                break;
            case UIManager.ButtonType.REMOVE:
                if (enable)
                {
                    removeBtn.GetComponent<Image>().sprite = ButtonEnabledSprite;
                }
                removeBtn.interactable = enable;
                break;
        }
    }

    /// <summary>
    /// A zero-length cross-fade switches the info button at once between the InfoBtnAnimation and
    /// InfoIdleAnimation states.
    /// </summary>
    public void EnableInfoAnimation(bool enable)
    {
        if(enable)
        {
            infoAnimator.CrossFade("InfoBtnAnimation", 0f);
        }
        else
        {
            infoAnimator.CrossFade("InfoIdleAnimation", 0f);
        }
    }

    public void EnableWinLabel(bool enable)
    {
        winTxt.gameObject.SetActive(enable);
    }

    /// <summary>
    /// index must be valid for both gamePlayHis and spinTime. A null, empty or whitespace time
    /// leaves the previous time label unchanged, but the result text is still replaced.
    /// </summary>
    public void UpdateGamePlayHistory(int index, string data, string time = "")
    {
        gamePlayHis[index].text = data;
        if (!string.IsNullOrEmpty(time) && time.Trim().Length != 0)
        {
            spinTime[index].text = time;
        }
    }

    public void UpdatePlayForChips(string chips)
    {
        txtInPlay.text = chips;
    }

    public void UpdateWonChips(string chips)
    {
        winTxt.text = chips;
    }
    #endregion SETTERS

    #region Button Callbacks
    /// <summary>
    /// Sends a clear request and closes open trays. If a previous bet is recorded, it shows an
    /// enabled rebet button in place of double.
    /// </summary>
    public void ClearBtnPressed()
    {
        GameObject.Find("Main Camera").GetComponent<GameController>().SendClearRequest(false);
        UIManager.Instance.CloseActiveTrays();

        if (GameController.Instance.previousBet.Count > 0)
        {
            EnablePlayButton(UIManager.ButtonType.REPEAT, true);

            SwitchDoubleBtn(false);
        }
    }
    /// <summary>
    /// Swaps the rebet button back for an enabled double button, then sends the rebet request with
    /// OnError handling its failures.
    /// </summary>
    public void RepeatBtnPressed()
    {
        EnablePlayButton(UIManager.ButtonType.DOUBLE, true);

        SwitchDoubleBtn(true);
        GameObject.Find("Main Camera").GetComponent<GameController>().SendRebetRequest(OnError);
    }

    public void InfoBtnPressed()
    {
        UIManager.Instance.CloseActiveTrays();
        UIManager.Instance.OnInfoPressed();
    }

    public void DoubleBtnPressed()
    {
        GameObject.Find("Main Camera").GetComponent<GameController>().SendDoubleRequest(OnError);
    }

    /// <summary>
    /// Enters remove mode and disables both the remove button and the chip highlight.
    /// </summary>
    public void RemoveBtnPressed()
    {
        RemoveMode = true;
        removeBtn.interactable = false;
        chipHighLight.SetActive(false);
    }

    /// <summary>
    /// Only updates the icon; muting itself is done by GameManager's Mute listener added in Init.
    /// </summary>
    public void MuteButtonPressed(bool mute)
    {
        if (mute)
        {
            muteButton.GetComponent<Image>().sprite = muteOn;
        }
        else
        {
            muteButton.GetComponent<Image>().sprite = muteOff;
        }
    }
    #endregion Button Callbacks

    /// <summary>
    /// Shows msg until 5 seconds after the latest call. Cancelling the pending HideMsg first stops
    /// an older timer from blanking a newer message: messages at t=0 and t=3 stay until t=8, not
    /// t=5.
    /// </summary>
    public void UpdateStatusMsg(string msg)
    {
        txtMsg.text = msg;
        CancelInvoke("HideMsg");
        Invoke("HideMsg", 5);
    }
    private void HideMsg(){
        txtMsg.text = "";
    }

    /// <summary>
    /// This and the next two methods forward to the ButtonControlDC on buttonControl, looking it up
    /// on every call.
    /// </summary>
    public void UpdateButtonControlInplay(int Seat, int curbet, bool enable)
    {
        buttonControl.GetComponent<ButtonControlDC>().Inplay(Seat, curbet, enable);
    }

    public void ResetInplayBets()
    {
        buttonControl.GetComponent<ButtonControlDC>().ResetInplayBets();
    }

    public void CloseActiveTrays()
    {
        buttonControl.GetComponent<ButtonControlDC>().CloseActiveTrays();
    }
    /// <summary>
    /// true shows double and hides rebet, and false does the reverse; exactly one of the two is
    /// active after any call.
    /// </summary>
    public void SwitchDoubleBtn(bool switchs)
    {
        if(switchs)
        {
            doubleUpBtn.gameObject.SetActive(true);
            rebetBtn.gameObject.SetActive(false);
        }
        else
        {
            doubleUpBtn.gameObject.SetActive(false);
            rebetBtn.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// winDialog is the scene object set up in Init, so it is destroyed together with this
    /// component.
    /// </summary>
    void OnDestroy()
    {
        Destroy(winDialog);
    }

    public void UpdateNextSpinTxt(string nextSpin){
    }
}
