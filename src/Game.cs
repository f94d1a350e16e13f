/*
 * Builds and runs the betting screen of a numbers game. It fills the single (0–9), double (00–99)
 * and ten-tab triple (000–999) grids from prefabs, wires the play and random-bet buttons, and
 * passes presses on to the GameController and UIManager singletons. Init does the one-time setup:
 * it adds listeners, sets the default chip, caches the three wheel scripts and parks the win
 * dialog. After a spin, HighlightWonNumber stores the win amounts and starts timed follow-ups:
 * ShowWinDialog schedules CloseWinDialog, and UpdateStatusMsg schedules hideMsg. PayslipSlot is a
 * small serializable record of a seat, a chip and a prize.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using Aptitude;

/// <summary>
/// Scene component that holds every inspector reference the betting screen needs; its public
/// methods are the entry points other controllers call to update labels, buttons and grids.
/// </summary>
public class Game : MonoBehaviour
{
    /// <summary>
    /// redImg and greenImg are the cell backgrounds the Init*Container methods alternate between to
    /// draw the red/green pattern.
    /// </summary>
    public Sprite redImg, greenImg, redSelectedImg, greenSelectedImg;
    public GameObject singleBetSlotPrefab; //Prefabs
    public GameObject doubleBetSlotPrefab; //Prefabs
    public GameObject tripleBetSlotPrefab; //Prefabs
    public GameObject rightPanel; //RightPanel
    public GameObject betSlotInfoLayer;
    public GameObject singleBetContainer; //Containers
    public GameObject doubleBetContainer; //Containers
    public GameObject tripleBetContainer; //Containers
    public Sprite randSpritesDisabled;
    public Sprite randSpritesEnabled;
    public Button clearBtn; //Play buttons
    public Button rebetBtn; //Play buttons
    public Button infoBtn; //Play buttons
    public Button doubleUpBtn; //Play buttons
    public Button RemoveBtn; //Play buttons
    public Sprite clearBtnEnabled;
    public Sprite rebetBtnEnabled;
    public Sprite infoBtnEnabled;
    public Sprite doubleUpBtnEnabled;
    public Sprite removeEnabled;
    /// <summary>
    /// Button i is paired with sec2RandBetChips[i] (or sec3RandBetChips[i] for the right side) in
    /// initRandomBetUI, so neither array may hold more than seven buttons, or that loop throws an
    /// index error.
    /// </summary>
    public Button[] secLeftRandom; //RandomBetButtons Section2
    public Button[] secRightRandom; //RandomBetButtons Section2
    public GameObject wheel; 
    public Text winTxt;
    public GameObject highlight;
    public Text txtInPlay;
    public Text txtTimer;
    public Text txtMsg;
    public Text txtRoomID;
    public Image ButtonBlocker;
    public Image ButtonBlocker2;
    public Text gameBalTxt;
    public GameObject centreImage;
    public Text Result;
    public Text[] gamePlayHis; //last 5 number played
    public GameObject[] selectedChip; // chips 
    public GameObject chipHighLight;
    /// <summary>
    /// These six fields are filled in Init by looking up the children named outerWheel, midWheel
    /// and innerWheel under wheel, so they stay null until Init runs.
    /// </summary>
    [HideInInspector] public GameObject spinWheelCtrl; // Active wheel controller
    [HideInInspector] public SpinWheelnew spinScriptCS; // Active spin wheel script
    [HideInInspector] public GameObject spinWheelCtrl2; // Active wheel2 controller
    [HideInInspector] public SpinWheelnew spinScriptCS2; // Active spin wheel2 script
    [HideInInspector] public GameObject spinWheelCtrl3; // Active wheel3 controller
    [HideInInspector] public SpinWheelnew spinScriptCS3; // Active spin wheel3 script
    public Animator blinkAnimator;
    public Animator frameSparkle;
    public Animator highlightAnimator;
    public GameObject infoPanel;

    public GameObject winDialogPrefab;
    /// <summary>
    /// Init points this at the inspector object itself rather than at a copy, so OnDestroy destroys
    /// that same object.
    /// </summary>
    public GameObject winDialog { get; set; }

    public GameObject buttonControl;
    
    public Button muteButton;
    public Sprite muteOn;
    public Sprite muteOff;
    
    /// <summary>
    /// HighlightWonNumber zeroes and then sets these amounts, and ShowWinDialog reads them 3
    /// seconds later, so a second call within that window changes what the dialog shows.
    /// </summary>
    public int singleBetWinChips { get; set; }
    public int doubleBetWinChips { get; set; }
    public int tripleBetWinChips { get; set; }
    public int totalBetWinChips { get; set; }
    
    // Digital clock
    public Text currentDate;
    public Text currentTime;

    public Text gameVersion;

    public Text nextSpinTxt;
    /// <summary>
    /// RemoveBtnPressed sets this to true; nothing in this class sets it back to false.
    /// </summary>
    public bool RemoveMode;

    public void UpdateGameVersion()
    {
        gameVersion.text = "V " + Application.version;
    }

    /// <summary>
    /// Chip amount for each random-bet button by index: the left section tops out at 75 and the
    /// right section at 100.
    /// </summary>
    int[] sec2RandBetChips = { 5, 10, 15, 20, 25, 50, 75 };
    int[] sec3RandBetChips = { 5, 10, 15, 20, 25, 50, 100 };

    // Start is called before the first frame update
    void Start()
    {
        // The label is hidden first, so the version text set next is filled in but not shown.
        gameVersion.gameObject.SetActive(false);

        
        UpdateGameVersion();

        UIManager.Instance.firstRun = true;
        EnableWinLabel(false);


    }

    // Update is called once per frame
    void Update()
    {
        // Digital clock
        currentDate.text = System.DateTime.Now.ToString("dd-MM-yyyy");
        // "hh" is the 12-hour clock and "tt" the AM/PM marker; both strings are rebuilt every
        // frame and follow the current culture.
        currentTime.text = System.DateTime.Now.ToString("hh:mm:ss tt");

    }

    /// <summary>
    /// One-time setup of grids, listeners and wheel references. Each AddListener call adds to the
    /// existing ones, so calling Init twice would make every button fire its action twice.
    /// </summary>
    public void Init()
    {
        //Create the Prefab of Single Slot
        InitSingleBetContainer();

        //Create the Prefab of Double Slot
        InitDoubleBetContainer();

        //Create the Prefab of Triple Slot
        InitTripleBetContainer();

        // Makes the mute icon match the mute state stored on UIManager before the player can touch
        // it.
        MuteButtonPressed(UIManager.Instance.muteB);
        
        muteButton.onClick.AddListener(() => { GameManager.instatnce.Mute();});

        infoPanel.SetActive(false);

        // Button Listeners
        clearBtn.onClick.AddListener(() => { AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
                                              ClearBtnPressed();
                                              });
        rebetBtn.onClick.AddListener(() => {   AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                                               RepeatBtnPressed();
                                               });
        
        doubleUpBtn.onClick.AddListener(() => {AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                                               DoubleBtnPressed();
                                               });
        infoBtn.onClick.AddListener(() => { AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                                            InfoBtnPressed(); 
                                            });

        RemoveBtn.onClick.AddListener(() =>{AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                                            RemoveBtnPressed(); 
                                            });
                  

        // Disable Play Buttons
        clearBtn.interactable = false;
        // The play buttons start disabled; EnablePlayButton turns them on once there is something
        // to clear, repeat, double or remove.
        rebetBtn.interactable = false;
        doubleUpBtn.interactable = false;
        RemoveBtn.interactable = false;

        highlight.SetActive(false);

        // Assign Left side RandomBetButtons
        initRandomBetUI(secLeftRandom, sec2RandBetChips, 2);

        // Assign Right side RandomBetButtons
        initRandomBetUI(secRightRandom, sec3RandBetChips, 3);
		
        //This is to highlight the default chip on load. 
		selectedChip[0].GetComponent<HoverButton>().selected =true;
        // Selects the first chip as the default, both visually (the HoverButton flag) and as the
        // controller's current chip value.
        Aptitude.GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;

        frameSparkle.Play("FrameWinIdle");
        highlightAnimator.Play("HighLightSparkleIdle");

        // Set Wheel and Wheel controller
        spinWheelCtrl = wheel.transform.Find("outerWheel").gameObject;
        // transform.Find returns null when the child name is missing, so a renamed wheel child
        // makes .gameObject throw here.
        spinScriptCS = (SpinWheelnew)spinWheelCtrl.GetComponent(typeof(SpinWheelnew));

        spinWheelCtrl2 = wheel.transform.Find("midWheel").gameObject;
        spinScriptCS2 = (SpinWheelnew)spinWheelCtrl2.GetComponent(typeof(SpinWheelnew));

        spinWheelCtrl3 = wheel.transform.Find("innerWheel").gameObject;
        spinScriptCS3 = (SpinWheelnew)spinWheelCtrl3.GetComponent(typeof(SpinWheelnew));


        // Starts the dialog hidden and places it under the bet-info layer so it is drawn with that
        // panel.
        winDialog = winDialogPrefab;
        winDialog.GetComponent<WinDialog>().EnableDialog(false);



        winDialog.transform.SetParent(betSlotInfoLayer.transform);

        // Starts with the double button visible and the rebet button hidden.
        SwitchDoubleBtn(true);
    }

    /// <summary>
    /// Attaches a random-bet handler to each button. Each pass copies the chip amount and the
    /// button into fresh locals; a lambda that used i directly would see its final value (the array
    /// length) when clicked.
    /// </summary>
    void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section)
    {
        for (int i = 0; i < randButtons.Length; i++)
        {
            //Capture current buttom with lambda expression
            int randomChip = secRandBetChips[i];
            Button randButton = randButtons[i];

            randButtons[i].onClick.AddListener(() => RandBet(section, randomChip, randButton));
        }
    }

    /// <summary>
    /// Places a random bet of randomChip chips in the given section and updates the button sprites
    /// to match. GenRandomBet reports FULL (bet placed), PARTIAL (placed, but points ran short) or
    /// NONE (nothing placed), and it reports failures through OnError.
    /// </summary>
    public void RandBet(int section, int randomChip, Button button)
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);

        //Find the Game State(FULL, NONE, PARTIAL)

        GameController.RandomBet betType = GameController.Instance.GenRandomBet(section, randomChip, OnError);

        bool isShowImage = false;
        bool isShowWarning = false;

        switch (betType)
        {
            case GameController.RandomBet.FULL:
                //Show Image
                isShowImage = true;
                isShowWarning = false;
                break;
            case GameController.RandomBet.PARTIAL:
                //Show Image
                //Show Warning
                isShowImage = true;
                isShowWarning = true;
                break;
            case GameController.RandomBet.NONE:
                //Don't Show Image
                isShowImage = false;
                break;
        }

        //If Image Needs to be displayed
        if (isShowImage)
        {
            //Which one randoms need to be reset
            switch (section)
            {
                // Section 2 resets the left buttons; every other section value resets the right
                // ones. Only the pressed button then gets the enabled sprite.
                case 2:
                    OnClearLeftRandom();
                    break;
                default:
                    OnClearRightRandom();
                    break;
            }

            button.GetComponent<Image>().sprite = randSpritesEnabled;

        }

        //If image Needs to be hidden 
        if (!(isShowImage) || isShowWarning)
        {
            Debug.Log("show warning");
           
              //Command on the status
              UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
          
          UIManager.Instance.alertDialog.SetActive(true);
          UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
          UIManager.Instance.Blink();
        }
    }
       
    /// <summary>
    /// Error callback passed to the GameController requests. MaxLimitReachedException shows the
    /// max-limit message; any other exception is reported as not enough points.
    /// </summary>
    public void OnError(Exception e)
    {
        if (e is MaxLimitReachedException)
        {
            UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            
            UIManager.Instance.alertDialog.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText(Constants.MAX_LIMIT_REACHED);
            UIManager.Instance.Blink();
        }
        else
        {
              UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
          
          UIManager.Instance.alertDialog.SetActive(true);
          UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
          UIManager.Instance.Blink();
        }
    }

    public void OnClearLeftRandom()
    {
        foreach (Button secRandBtn in secLeftRandom)
        {
            secRandBtn.GetComponent<Image>().sprite = randSpritesDisabled;
        }
    }

    /// <summary>
    /// Puts the disabled sprite back on every right-side random button.
    /// </summary>
    public void OnClearRightRandom()
    {
        int count = 0;

        foreach (Button secRandBtn in secRightRandom)
        {
            secRandBtn.GetComponent<Image>().sprite = randSpritesDisabled;

            if (count == 6)
            {
                secRandBtn.GetComponent<Image>().sprite = randSpritesDisabled;
            }

            count++;
        }
    }

    /// <summary>
    /// Rebuilds the ten single-digit cells named "0" to "9". Destroy is deferred to the end of the
    /// frame, so the old children still exist while the new ones are added.
    /// </summary>
    public void InitSingleBetContainer()
    {
        //Make Empty
        foreach (Transform slot in singleBetContainer.transform) GameObject.Destroy(slot.gameObject);

        string currentColor = "";

        for (int x = 0; x < 10; x++)
        {
            // Switch color at the begining of the row
            if (x % 2 == 0)
            {
                // The colour flag flips every two cells. Trace: x=0 sets "red", so 0 is green and
                // 1 is red; x=2 flips to "", so 2 is red and 3 is green; the pattern repeats from
                // x=4.
                currentColor = currentColor == "" ? "red" : "";
            }

            // Create new slot
            GameObject newSlot = Instantiate(singleBetSlotPrefab);

            // Set Parent
            newSlot.transform.SetParent(singleBetContainer.transform);
            
            //Default scale in UI
            newSlot.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            if (currentColor == "") //This is to starting with red
            {
                if (x % 2 == 0)
                {
                    newSlot.GetComponent<UISetup>().redBtn = true;
                    newSlot.GetComponent<Image>().sprite = redImg;
                }
                else
                {
                    newSlot.GetComponent<Image>().sprite = greenImg;
                }
            }
            else //This is to starting with green
            {
                if (x % 2 == 0)
                {
                    newSlot.GetComponent<Image>().sprite = greenImg;
                }
                else
                {
                    newSlot.GetComponent<UISetup>().redBtn = true;
                    newSlot.GetComponent<Image>().sprite = redImg;
                }

            }

            //Set Number
            newSlot.transform.GetChild(0).GetComponent<Text>().text = x + "";

            //Remove Outline
            newSlot.transform.GetChild(0).GetComponent<Outline>().enabled = false;

            // The cell name is what GetSeatBySeatNo and HighlightWonNumber search for, so it must
            // stay the plain digit.
            newSlot.name = x + "";

        }
    }

    /// <summary>
    /// Rebuilds the 100 two-digit cells as ten rows of ten, flipping the colour flag at the start
    /// of each row so the rows form a checkerboard.
    /// </summary>
    public void InitDoubleBetContainer()
    {
        foreach (Transform slot in doubleBetContainer.transform) GameObject.Destroy(slot.gameObject);

        string currentColor = "";

        for (int x = 0; x < 100; x++)
        {
            // Switch color at the begining of the row
            if (x % 10 == 0)
            {
                // Rows 0, 2, 4… ("red" flag) start green on even x; rows 1, 3, 5… start red. For
                // example, x=10 is red and x=11 is green.
                currentColor = currentColor == "" ? "red" : "";
            }

            // Create new slot
            GameObject newSlot = Instantiate(doubleBetSlotPrefab);

            // Set Parent
            newSlot.transform.SetParent(doubleBetContainer.transform);

            //Default scale in UI
            newSlot.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
           
            if (currentColor == "") //This is to starting with red
            {
                if (x % 2 == 0)
                {
                    newSlot.GetComponent<UISetup>().redBtn = true;
                    newSlot.GetComponent<Image>().sprite = redImg;
                }
                else
                {
                    newSlot.GetComponent<Image>().sprite = greenImg;
                }
            }
            else //This is to starting with green
            {
                if (x % 2 == 0)
                {
                    newSlot.GetComponent<Image>().sprite = greenImg;
                }
                else
                {
                    newSlot.GetComponent<UISetup>().redBtn = true;
                    newSlot.GetComponent<Image>().sprite = redImg;
                }

            }

            //Set Number
            newSlot.transform.GetChild(0).GetComponent<Text>().text = x + "";

            //Remove Outline
            newSlot.transform.GetChild(0).GetComponent<Outline>().enabled = false;

            // "D2" pads to two digits (7 becomes "07"), which matches the two-character keys
            // HighlightWonNumber looks up.
            newSlot.name = x.ToString("D2");
        }

    }

    /// <summary>
    /// Rebuilds the triple grid: each of ten tabs gets 100 cells in the same checkerboard as the
    /// double grid, and the colour flag starts again for each tab.
    /// </summary>
    public void InitTripleBetContainer()
    {

        for (int k = 0; k < 10; k++)
        {
            // Tab 0 is found as "000Pan" and the others as "100Pan" to "900Pan".
            string seat = k == 0 ? "000" : (k * 100) + "";

            // Find throws through .gameObject if a tab or its InnerFrame child is missing.
            GameObject innerFrame = tripleBetContainer.transform.Find(seat + "Pan/InnerFrame").gameObject;

            string currentColor = "";
            // Make Empty
            foreach (Transform slot in innerFrame.transform) GameObject.Destroy(slot.gameObject);

            for (int x = 0; x < 100; x++)
            {
                // Switch color at the begining of the row
                if (x % 10 == 0)
                {
                    currentColor = currentColor == "" ? "red" : "";
                }

                // Create new slot
                GameObject newSlot = Instantiate(tripleBetSlotPrefab);

                // Set Parent
                newSlot.transform.SetParent(innerFrame.transform);

                //Default scale in UI
                newSlot.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

                if (currentColor == "") //This is to starting with red
                {
                    if (x % 2 == 0)
                    {
                        newSlot.GetComponent<UISetup>().redBtn = true;
                        newSlot.GetComponent<Image>().sprite = redImg;
                    }
                    else
                    {
                        newSlot.GetComponent<Image>().sprite = greenImg;
                    }
                }
                else //This is to starting with green
                {
                    if (x % 2 == 0)
                    {
                        newSlot.GetComponent<Image>().sprite = greenImg;
                    }
                    else
                    {
                        newSlot.GetComponent<UISetup>().redBtn = true;
                        newSlot.GetComponent<Image>().sprite = redImg;
                    }

                }

                //Set Number
                newSlot.transform.GetChild(0).GetComponent<Text>().text = x + "";

                //Remove Outline
                newSlot.transform.GetChild(0).GetComponent<Outline>().enabled = false;

                // The name carries the full three-digit seat (tab 4, x=72 gives "472") while the
                // label text shows only x.
                newSlot.name = (k * 100 + x).ToString("D3");
            }
        }

    }

    /// <summary>
    /// A three-character seat such as "472" is looked up as InnerFrame/472 under tab 4 from the
    /// panel switcher. Any other length uses a scene-wide GameObject.Find by name, which matches
    /// "7" or "42" to the first active object with that name.
    /// </summary>
    public GameObject GetSeatBySeatNo(string seatNo)
    {
        if (seatNo.Length == 3)
        {
            int tab = Convert.ToInt32(seatNo.Substring(0, 1));
            return rightPanel.GetComponent<tripleNumberPanelSwitch>().GetTabById(tab).transform.Find("InnerFrame/" + seatNo).gameObject;
        }
        else
        {
            return GameObject.Find(seatNo);
        }
    }

    /// <summary>
    /// Receives the drawn number and the per-grid winnings (s, d, t) and the total. It stores them,
    /// shows the win message and timed updates when the total is positive, and always unblocks the
    /// buttons and clears the spinning flag.
    /// </summary>
    public void HighlightWonNumber(string number, int totalWin, int s, int d, int t)
    {

        GameController gamec = GameController.Instance;

        int powerSpinMultiplier = gamec.powerSpinValue == 0 ? 1 : gamec.powerSpinValue;

        singleBetWinChips = 0;
        doubleBetWinChips = 0;
        tripleBetWinChips = 0;
        totalBetWinChips = 0;

        // Trace with "472": number2 is "72" and number1 is "2". A string shorter than three
        // characters makes Substring throw.
        string number2 = number.Substring(1, 2); //The first number in the list is removed because it is always 0
        string number1 = number.Substring(2, 1);

        // Find returns null for a name that is not a cell, and .gameObject then throws, so the
        // number must match the names built by the Init*Container methods.
        GameObject doubleBet = doubleBetContainer.transform.Find(number2).gameObject;
        GameObject singleBet = singleBetContainer.transform.Find(number1).gameObject;


        singleBetWinChips = s;
        doubleBetWinChips = d;
        tripleBetWinChips = t;

        totalBetWinChips = totalWin;


        if (totalBetWinChips > 0)
        {
            UpdateStatusMsg(Constants.YOU_WIN);
            UIManager.Instance.Blink();

            //Segregate Highlight into 3 routines(Speacial Case as Win is audible only for single chips)

            StartCoroutine(winHighLight(1, singleBetWinChips + ""));
            // The three coroutines run side by side and each waits 3 seconds, so all three seat
            // labels change together, at the same moment the dialog below opens.
            StartCoroutine(winHighLight(2, doubleBetWinChips + ""));
            StartCoroutine(winHighLight(3, tripleBetWinChips + ""));

            
           
            // The dialog opens 3 seconds after the win and closes 7 seconds after that, through
            // the Invoke in ShowWinDialog.
            Invoke("ShowWinDialog", 3f);

        }

        //Deactivate Button Blocker
        ButtonBlocker2.gameObject.SetActive(false);

        //Info Button Activate
        EnablePlayButton(UIManager.ButtonType.INFO, true);
        
        // Runs on both win and loss, so the info button and the button area always come back after
        // a spin result.
        UIManager.Instance.isWheelSpinning = false;
    }

    /// <summary>
    /// Waits 3 seconds, then writes one seat's win amount into ButtonControl; the last one-second
    /// wait has no effect that follows it.
    /// </summary>
    IEnumerator winHighLight(int seat, string bet )
    {
        yield return new WaitForSeconds(3f);

        buttonControl.GetComponent<ButtonControl>().UpdateWinText(seat, bet);

        yield return new WaitForSeconds(1f);
    }
    
    /// <summary>
    /// Fills the dialog with the stored amounts and pops it in: scale goes from 0.1 to 1.3 in 0.3
    /// s, then settles to 1 in 0.15 s.
    /// </summary>
    public void ShowWinDialog()
    {
        winDialog.SetActive(false);
        WinDialog wd = winDialog.GetComponent<WinDialog>();
        wd.SetWinData(totalBetWinChips + "", singleBetWinChips + "", doubleBetWinChips + "", tripleBetWinChips + "");
        winDialog.transform.localScale = new Vector3(0.1f, 0.1f, 1);

        // The win sound plays only for totals from 1 to 999.
        if (totalBetWinChips > 0 && totalBetWinChips < 1000)
                AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN);

        LeanTween.scale(winDialog, new Vector3(1.3f, 1.3f, 1), .3f).setOnComplete(() =>
        {
            LeanTween.scale(winDialog, new Vector3(1f, 1f, 1), .15f);
        });

        wd.EnableDialog(true);
        Invoke("CloseWinDialog", 7f);
    }

    IEnumerator test(GameObject panelTab, string number, bool tripleBetWon)
    {
        yield return new WaitForSeconds(.5f);

        GameObject slot = panelTab.transform.Find("InnerFrame").Find(number).gameObject;
        GameController gameController = GameController.Instance;
        if (tripleBetWon)
        {
            string seat = slot.GetComponent<UISetup>().seat;
            gameController.betPriceMap.ContainsKey(seat.Length);
        }
    }

    /// <summary>
    /// Shrinks the dialog to 0.1 over 0.4 s and hides it only once the tween finishes.
    /// </summary>
    public void CloseWinDialog()
    {

        LeanTween.scale(winDialog, new Vector3(0.1f, 0.1f, 1), .40f).setOnComplete(() =>
        {
            winDialog.GetComponent<WinDialog>().EnableDialog(false);
        });
    }

    /// <summary>
    /// Turns a play button on or off. Enabling also swaps in the enabled sprite; disabling only
    /// clears interactable and leaves the sprite as it was.
    /// </summary>
    public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
    {
        switch (bttonType)
        {
            case UIManager.ButtonType.CLEAR:
                if (enable)
                {
                    clearBtn.GetComponent<Image>().sprite = clearBtnEnabled;
                }

                clearBtn.interactable = enable;

                break;
            case UIManager.ButtonType.DOUBLE:
                if (enable)
                {
                    doubleUpBtn.GetComponent<Image>().sprite = doubleUpBtnEnabled;
                }

                doubleUpBtn.interactable = enable;
                break;
            case UIManager.ButtonType.INFO:
                if (enable)
                {
                    infoBtn.GetComponent<Image>().sprite = infoBtnEnabled;
                }

                infoBtn.interactable = enable;
                break;
            case UIManager.ButtonType.REPEAT:
                if (enable)
                {
                    rebetBtn.GetComponent<Image>().sprite = rebetBtnEnabled;
                }

                rebetBtn.interactable = enable;
                break;
            case UIManager.ButtonType.REMOVE:
                if (enable)
                {
                    RemoveBtn.GetComponent<Image>().sprite = removeEnabled;
                }

                RemoveBtn.interactable = enable;
                break;
        }
    }

    public void EnableWinLabel(bool enable)
    {
        winTxt.gameObject.SetActive(enable);
    }

    public void UpdateGamePlayHistory(int index, string data)
    {
        gamePlayHis[index].text = data;
    }

    public void UpdatePlayForChips(string chips)
    {
        txtInPlay.text = chips;
    }

    public void UpdateWonChips(string chips)
    {
        winTxt.text = chips;
    }

    /// <summary>
    /// Asks the controller on the "Main Camera" object to clear the bets and shows the chip
    /// highlight again. Repeat is offered only when a previous bet is stored to repeat.
    /// </summary>
    public void ClearBtnPressed()
    {
        GameObject.Find("Main Camera").GetComponent<GameController>().SendClearRequest(false);
        chipHighLight.SetActive(true);
        if (GameController.Instance.previousBet.Count > 0)
        {
            UIManager.Instance.game.GetComponent<Game>().EnablePlayButton(UIManager.ButtonType.REPEAT, true);
        }

    }

    public void RepeatBtnPressed()
    {
        GameObject.Find("Main Camera").GetComponent<GameController>().SendRebetRequest(OnError);
    }

    public void InfoBtnPressed()
    {
        UIManager.Instance.OnInfoPressed();
    }

    public void DoubleBtnPressed()
    {
        GameObject.Find("Main Camera").GetComponent<GameController>().SendDoubleRequest(OnError);
    }

    /// <summary>
    /// Enters remove mode. The Remove button and the chip highlight are turned off so that clicks
    /// on cells are not read as new chip placements.
    /// </summary>
    public void RemoveBtnPressed()
    {
        RemoveMode = true;

        EnablePlayButton(UIManager.ButtonType.REMOVE, false);
        
        chipHighLight.SetActive(false);
    }

    /// <summary>
    /// mute true shows the muteOff sprite and false shows muteOn.
    /// </summary>
    public void MuteButtonPressed(bool mute)
    {
        if (mute)
        {
            muteButton.GetComponent<Image>().sprite = muteOff;
        }
        else
        {
            muteButton.GetComponent<Image>().sprite = muteOn;
        }
    }

    public void UpdateButtonControlInplay(int Seat, int curbet, bool enable)
    {
        buttonControl.GetComponent<ButtonControl>().Inplay(Seat, curbet, enable);
    }

    public void ResetInplayBets()
    {
        buttonControl.GetComponent<ButtonControl>().ResetInplayBets();
    }

    public void CloseActiveTrays()
    {
        buttonControl.GetComponent<ButtonControl>().CloseActiveTrays();
    }

    /// <summary>
    /// Keeps exactly one of the double and rebet buttons visible: true shows double, false shows
    /// rebet.
    /// </summary>
    public void SwitchDoubleBtn(bool switchs)
    {
        if (switchs)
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
    /// Cancelling the pending hideMsg first restarts the timer, so each new message stays up for a
    /// full 3 seconds and is not cleared early by an older call.
    /// </summary>
    public void UpdateStatusMsg(string msg)
    {
        txtMsg.text = msg;
        
        CancelInvoke("hideMsg");
        Invoke("hideMsg", 3f);
    }

    void hideMsg()
    {
        txtMsg.text = "";
    }

    /// <summary>
    /// Destroys the dialog object along with this component, because Init reparented it under the
    /// bet-info layer.
    /// </summary>
    void OnDestroy()
    {
        GameObject.Destroy(winDialog);
    }

    public void UpdateNextSpinTxt(string nextSpin)
    {
        nextSpinTxt.text = nextSpin;
    }
}

/// <summary>
/// Serializable so Unity serializers and JsonUtility can read and write its three public fields.
/// </summary>
[Serializable]
public class PayslipSlot
{
    public string seat;
    public int chip;
    public int winPrize;

    public PayslipSlot(string seat, int chip, int winPrize)
    {
        this.winPrize = winPrize;
        this.chip = chip;
        this.seat = seat;
    }
}
