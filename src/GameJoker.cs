/*
 * Drives the betting-screen UI of a card-and-wheel game and relays player button presses to the
 * GameController singleton. Init must run once before the other methods, because it assigns the
 * spin-wheel scripts, chip sprites, default chip, win dialog and every button listener. After
 * Init, the controllers push state back in through small setters (balance, in-play amount, timer,
 * status message, result card, history slots). At the end of a spin they call HighlightWonNumber,
 * which stores the win amounts that ShowWinDialog later reads. Bet errors come back through
 * OnError, which is passed as a callback to the bet requests and to random bets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Aptitude;
using UnityEngine;
using UnityEngine.UI;

public class GameJoker : MonoBehaviour
{
    /// <summary>
    /// Layer the win dialog is reparented under during Init.
    /// </summary>
    public GameObject betSlotInfoLayer;

    #region buttons

    public Button clearBtn;
    public Button rebetBtn;
    public Button infoBtn;
    public Button doubleUpBtn;
    public Button RemoveBtn;
    /// <summary>
    /// Swapped onto clear, double, rebet and remove buttons only when EnablePlayButton enables
    /// them; disabling changes interactable alone.
    /// </summary>
    public Sprite BtnEnabled;

    public Button muteBtn;
    public Sprite muteOn, muteOff;

    #endregion buttons

    #region wheel components

    public GameObject wheel;
    public GameObject highlight;

    #endregion

    #region panel component

    /// <summary>
    /// Filled in Init from each selectedChip Image, so index i matches selectedChip[i].
    /// </summary>
    public Sprite[] chipSprite { get; set; }

    #endregion

    #region animators

    /// <summary>
    /// Taken from infoBtn during Init.
    /// </summary>
    private Animator infoAnimator;

    #endregion animators

    #region All UI Elements

    #region texts
    /// <summary>
    /// Most on-screen values have two copies (suffix 0 and 1), and every setter in this class
    /// writes the same value to both.
    /// </summary>
    public Text txtInPlay0;
    public Text txtInPlay1;
    public Text winTxt0;
    public Text winTxt1;
    public Text winNameTxt0;
    public Text winNameTxt1;
    public Text txtTimer;
    public Text txtMsg;
    public Text txtRoomID;

    public Image ButtonBlocker;
    public Image ButtonBlocker2;
    #endregion text


    public Transform Result;
    /// <summary>
    /// Each slot needs child 0 holding two Images (value, then suit) and child 1 holding the bonus
    /// badge Image.
    /// </summary>
    public Transform[] gamePlayHis;
    /// <summary>
    /// Indexed by the suit digit of a result string, so it needs an entry for every digit the
    /// server can send.
    /// </summary>
    public Sprite[] CardSuiteI;
    /// <summary>
    /// Indexed by the value digit of a result string.
    /// </summary>
    public Sprite[] CardValueI;

    public Sprite normalSprite;
    public Sprite betSprite;
    public Sprite winSprite;

    public Sprite normalPlayWinBG;
    public Sprite wonPlayWinBG;

    public Image playWinWI0;
    public Image playWinWI1;

    #region balance text
    public Text Balance0;
    public Text Balance1;


    #endregion
    #region chip components

    public Transform chipHighlight;
    /// <summary>
    /// Each entry needs HoverButton and Image components; entry 0 is the chip selected by Init.
    /// </summary>
    public GameObject[] selectedChip;

    #endregion

    public GameObject WheelPanel;
    /// <summary>
    /// Paired by index with the children of betButtonContainer in Init.
    /// </summary>
    public Transform[] wheelPanelButtons;
    public Transform rowWheelPanel;
    public Transform columnWheelPanel;

    public bool FirstGame = false;

    public GameObject chipVPrefab;

    //Multipath button panel
    public Transform rowButtonPanel;
    public Transform columnButtonPanel;
    public Transform betButtonContainer;

    //Wheels
    [HideInInspector]
    public GameObject spinWheelCtrl0;
    [HideInInspector]
    public SpinWheelnew spinScriptCS0;
    [HideInInspector]
    public GameObject spinWheelCtrl1;
    [HideInInspector]
    public SpinWheelnew spinScriptCS1;

    #endregion All UI Elemets

    public Image timerBg;

    public GameObject infoPanel;

    #region constant value
    /// <summary>
    /// Chip counts paired by index with secLeftRandom, so secLeftRandom may hold at most four
    /// buttons.
    /// </summary>
    private int[] sec2RandBetChips = new int[] { 4, 6, 8, 10 };
    #endregion

    public GameObject betChipPrefab;
    public Text currentDateT;

    public GameObject winDialogPrefab;

    /// <summary>
    /// Set by HighlightWonNumber and read by ShowWinDialog three seconds later.
    /// </summary>
    public int singleBetWinChips { get; set; }
    public int doubleBetWinChips { get; set; }
    public int totalBetWinChips { get; set; }

    /// <summary>
    /// Init points this at the object referenced by winDialogPrefab itself, not at a new instance.
    /// </summary>
    public GameObject winDialog { get; set; }

    #region random button
    public Button[] secLeftRandom;
    public Sprite randSpritesDisabled;
    #endregion

    #region Version

    public Text gameVersion;

    #endregion
    public void UpdateGameVersion() {
        gameVersion.text = "V " + Application.version;
    }

    private void Start()
    {
        // The version text is still filled even though its object starts hidden.
        gameVersion.gameObject.SetActive(false);
        UpdateGameVersion();
        FirstGame = true;
    }
    private void Update()
    {
        // Rebuilt every frame as day-month-year followed by 12-hour time with an AM/PM designator.
        currentDateT.text = System.DateTime.Now.ToString("dd-MM-yyyy") + " " + System.DateTime.Now.ToString("hh:mm:ss tt");
    }

    #region wheelPanel controller

    /// <summary>
    /// Slides the wheel panel along local X: 0 is shown and -3000 is hidden, matching the start
    /// position set in Init. Cancelling first stops an earlier slide from fighting the new one when
    /// the panel is toggled quickly.
    /// </summary>
    public void OpenPanel(bool open)
    {
        LeanTween.cancel(WheelPanel);
        if (open)
        {
            // Win amount labels are cleared and hidden whenever the panel opens.
            EnableWinLabel(false);
            LeanTween.cancel(WheelPanel);
            // The completion callback pins the panel exactly on its target.
            LeanTween.moveLocalX(WheelPanel, 0, 1f).setOnComplete(() => {
                LeanTween.cancel(WheelPanel);
                WheelPanel.transform.localPosition = new Vector3(0, 0, 0);
            });

            LeanTween.moveLocalX(WheelPanel, 0, 1f);
        }
        else
        {
            LeanTween.cancel(WheelPanel);
            LeanTween.moveLocalX(WheelPanel, -3000f, 1f).setOnComplete(() => {
                LeanTween.cancel(WheelPanel);
                WheelPanel.transform.localPosition = new Vector3(-3000, 0, 0);
            });
        }
    }

    #endregion wheelPanel controller

    /// <summary>
    /// Call once: each call adds the button listeners again and instantiates another label under
    /// every bet and panel button. Reads UIManager and GameController singletons, so both must
    /// exist already.
    /// </summary>
    public void Init()
    {

        // Initial mute sprite follows UIManager's stored mute flag; the click itself is handled by
        // GameManager.
        MuteBtnPressed(UIManager.Instance.muteB);

        Result.gameObject.SetActive(false);

        muteBtn.onClick.AddListener(GameManager.instatnce.Mute);

        infoPanel.SetActive(false);

        #region listeners
        clearBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
            ClearBtnPressed();
        });

        rebetBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            RepeatBtnPressed();
        });

        doubleUpBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            DoubleBtnPressed();
        });

        infoBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            InfoBtnPressed();
        });

        RemoveBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            RemoveBtnPressed();
        });
        #endregion button listeners

        #region inialisation
        playWinWI0.sprite = normalPlayWinBG;
        playWinWI1.sprite = normalPlayWinBG;

        // Bet action buttons start non-interactable until the controllers enable them.
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
        EnablePlayButton(UIManager.ButtonType.REMOVE, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);

        // Remove shows and Rebet hides, because the two share one slot.
        SwitchDoubleBtn(true);


        // The default stake is the value held by the first chip.
        GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;


        // Every random button bets into section 4.
        initRandomBetUI(secLeftRandom, sec2RandBetChips, 4);

        chipSprite = new Sprite[selectedChip.Length];
        for (int i = 0; i < selectedChip.Length; i++)
        {
            chipSprite[i] = selectedChip[i].GetComponent<Image>().sprite;
        }
        highlight.SetActive(false);

        infoAnimator = infoBtn.GetComponent<Animator>();

        WheelPanel.transform.localPosition = new Vector3(-3000, 0, 0);

        selectedChip[0].GetComponent<HoverButton>().selected = true;
        chipHighlight.transform.localPosition = selectedChip[0].transform.localPosition;

        // Looked up by child name; if the child is missing, Find returns null and the .gameObject
        // access throws.
        spinWheelCtrl0 = wheel.transform.Find("outerWheel").gameObject;
        spinScriptCS0 = (SpinWheelnew)spinWheelCtrl0.GetComponent(typeof(SpinWheelnew));

        spinWheelCtrl1 = wheel.transform.Find("midWheel").gameObject;
        spinScriptCS1 = (SpinWheelnew)spinWheelCtrl1.GetComponent(typeof(SpinWheelnew));
        #endregion inialisation

        #region wheel panel button setup

        // Labels under the wheel panel buttons start with their Image hidden and read "Play".
        for (int i = 0; i < wheelPanelButtons.Length; i++)
        {

            GameObject chipV = Instantiate(chipVPrefab, wheelPanelButtons[i]);
            chipV.transform.localPosition = new Vector3(0, -25, 0);
            chipV.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
            chipV.GetComponent<Image>().enabled = false;
            chipV.transform.GetChild(0).GetComponent<Text>().text = "Play";
        }

        #endregion wheelPanel button setup

        for (int i = 0; i < rowWheelPanel.childCount; i++)
        {
            GameObject chipV = Instantiate(chipVPrefab, rowWheelPanel.GetChild(i));
            chipV.transform.localPosition = new Vector3(0, 0, 0);
            chipV.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
            chipV.GetComponent<Image>().enabled = false;
            chipV.transform.GetChild(0).GetComponent<Text>().text = "Play";
            chipV.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        }
        for (int i = 0; i < columnWheelPanel.childCount; i++)
        {
            GameObject chipV = Instantiate(chipVPrefab, columnWheelPanel.GetChild(i));
            chipV.transform.localPosition = new Vector3(25, -10, 0);
            chipV.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
            chipV.GetComponent<Image>().enabled = false;
            chipV.transform.GetChild(0).GetComponent<Text>().text = "Play";
            chipV.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        }
        // Row and column bet buttons get larger labels and are linked to the panel button of the
        // same index, so each wheel panel group needs at least as many children as its button
        // group.
        for (int i = 0; i < rowButtonPanel.childCount; i++)
        {

            GameObject chipV = Instantiate(chipVPrefab, rowButtonPanel.GetChild(i));
            chipV.transform.localPosition = new Vector3(0, 0);
            chipV.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 80);

            rowButtonPanel.GetChild(i).GetComponent<GroupButtonJJ>().valueChipG = chipV;
            rowButtonPanel.GetChild(i).GetComponent<GroupButtonJJ>().wheelButton = rowWheelPanel.GetChild(i);

            chipV.GetComponent<Image>().enabled = false;
            chipV.transform.GetChild(0).GetComponent<Text>().text = "Play";
            chipV.transform.GetChild(0).GetComponent<Text>().color = Color.white;

        }
        for (int i = 0; i < columnButtonPanel.childCount; i++)
        {
            GameObject chipV = Instantiate(chipVPrefab, columnButtonPanel.GetChild(i));


            chipV.transform.localPosition = new Vector3(35, -10);
            chipV.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 80);

            columnButtonPanel.GetChild(i).GetComponent<GroupButtonJJ>().valueChipG = chipV;
            columnButtonPanel.GetChild(i).GetComponent<GroupButtonJJ>().wheelButton = columnWheelPanel.GetChild(i);


            chipV.GetComponent<Image>().enabled = false;
            chipV.transform.GetChild(0).GetComponent<Text>().text = "Play";
            chipV.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        }

        // betButtonContainer must not have more children than wheelPanelButtons has entries, or
        // wheelPanelButtons[i] goes out of range.
        for (int i = 0; i < betButtonContainer.childCount; i++)
        {
            GameObject chipV = Instantiate(chipVPrefab, betButtonContainer.GetChild(i));


            chipV.transform.localPosition = new Vector3(0, -50);
            chipV.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 80);

            betButtonContainer.GetChild(i).GetComponent<ButtonJJ>().valueChipG = chipV;
            betButtonContainer.GetChild(i).GetComponent<ButtonJJ>().wheelButton = wheelPanelButtons[i];

            chipV.GetComponent<Image>().enabled = false;
            chipV.transform.GetChild(0).GetComponent<Text>().text = "Play";

        }

        #region winModal init
        // The dialog starts hidden and is moved under the info layer so it draws with the bet slot
        // UI.
        winDialog = winDialogPrefab;
        winDialog.GetComponent<WinDialog>().EnableDialog(false);
        winDialog.transform.SetParent(betSlotInfoLayer.transform);
        #endregion
    }


    #region result

    /// <summary>
    /// Reads the first character as the value index and the second as the suit index: "37" shows
    /// CardValueI[3] and CardSuiteI[7]. An empty string hides both images. A shorter string throws,
    /// and a non-digit character throws FormatException.
    /// </summary>
    public void UpdateResult(string number)
    {
        if (number != "")
        {
            Result.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = true;
            Result.GetChild(1).GetComponent<UnityEngine.UI.Image>().enabled = true;
            int value, suite;
            value = int.Parse(number.Substring(0, 1));
            suite = int.Parse(number.Substring(1, 1));
            Result.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = CardValueI[value];
            Result.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite = CardSuiteI[suite];

        }
        else
        {
            Result.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;
            Result.GetChild(1).GetComponent<UnityEngine.UI.Image>().enabled = false;
        }
    }

    #endregion result

    #region random buttons

    /// <summary>
    /// Each button gets a listener that places a random bet of the chip count at its own index.
    /// </summary>
    private void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section)
    {
        for (int i = 0; i < randButtons.Length; i++)
        {
            // Copied into a local so each lambda captures its own value; capturing i would give
            // every listener the final loop value, which is past the array's end.
            int randomChip = secRandBetChips[i];
            randButtons[i].onClick.AddListener(() => RandBet(section, randomChip));
        }
    }

    #endregion random buttons

    public void ClearGroupButtonValue()
    {
        // FindObjectsOfType returns only active objects, so hidden group buttons keep their
        // values.
        GroupButtonJJ[] groupButton = FindObjectsOfType<GroupButtonJJ>();

        foreach (GroupButtonJJ b in groupButton)
        {
            b.clearV();
        }
    }

    public void UpdateTotalBalanceGroup()
    {
        GroupButtonJJ[] groupButton = FindObjectsOfType<GroupButtonJJ>();

        foreach (GroupButtonJJ b in groupButton)
        {
            b.UpdateTotalAmount();
        }
    }

    #region balance update

    public void UpdateBalance(string data)
    {
        Balance0.text = data;
        Balance1.text = data;
    }

    #endregion balance update

    #region random UI
    /// <summary>
    /// FULL sends with no message, PARTIAL sends but warns, and NONE warns only. The
    /// non-short-circuit OR is true for PARTIAL and NONE. The alert appears only while UIManager
    /// has a game set.
    /// </summary>
    public void RandBet(int section, int randomChip)
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
        GameController.RandomBet rb = GameController.Instance.GenRandomBet(section, randomChip, OnError);
        bool canSendBet = false;
        bool showWarning = false;
        switch (rb)
        {
            case GameController.RandomBet.FULL:
                canSendBet = true;
                break;
            case GameController.RandomBet.PARTIAL:
                showWarning = true;
                canSendBet = true;
                break;
            case GameController.RandomBet.NONE:
                canSendBet = false;
                break;
            default:
                break;
        }

        if (!canSendBet | showWarning)
        {
            Debug.Log("show warning");
            if (UIManager.Instance.game != null)
            {
                UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
                UIManager.Instance.alertDialog.SetActive(true);
                UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
                UIManager.Instance.Blink();
            }
        }
    }
    #endregion
    /// <summary>
    /// Gives every left-side random button its disabled sprite.
    /// </summary>
    public void OnClearLeftRandom()
    {
        int index = 0;
        foreach (var b in secLeftRandom)
        {
            b.GetComponent<Image>().sprite = randSpritesDisabled;
            index++;
        }
    }
    /// <summary>
    /// Only MaxLimitReachedException gets the max-limit message; any other exception is reported as
    /// not enough points.
    /// </summary>
    public void OnError(Exception e) {
        if (e is MaxLimitReachedException) { 
            UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            UIManager.Instance.alertDialog.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText(Constants.MAX_LIMIT_REACHED);
            UIManager.Instance.Blink();
        } else { 
            UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            UIManager.Instance.alertDialog.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
            UIManager.Instance.Blink();
        }
    }

    /// <summary>
    /// Looks up an active object by name and returns null when none matches.
    /// </summary>
    public GameObject GetSeatBySeatNo(string seatNo)
    {
        return GameObject.Find(seatNo);
    }

    /// <summary>
    /// Splits the result into value and suit characters and marks the object named by value, suit
    /// and "W": "37" finds "37W" and animates its child 1 with the win sprite. An active object
    /// with that name must exist; otherwise the null access stops the method before the unblocking
    /// steps at its end.
    /// </summary>
    public void HighlightWonNumber(string number, int totalWin, int s, int d, int t)
    {

        singleBetWinChips = 0;
        totalBetWinChips = 0;

        string value = number.Substring(0, 1);
        string suit = number.Substring(1, 1);

        GameController gcs = GameController.Instance;

        bool firstBet = false;
        bool secondBet = false;

        foreach (KeyValuePair<string, int> keyValue in gcs.seatBetDict)
        {
            secondBet = secondBet | keyValue.Key.Equals(suit);
            firstBet = firstBet | keyValue.Key.Equals(value);
        }

        GameObject wonCard = GameObject.Find(value + suit + "W");
        wonCard.transform.GetChild(1).GetComponent<Image>().sprite = winSprite;
        wonCard.transform.GetChild(1).GetComponent<SpriteChangeJJ>().PlayAnimation();

        // Stored here for ShowWinDialog, which is scheduled three seconds later only when totalWin
        // is above zero.
        totalBetWinChips = totalWin;
        singleBetWinChips = s;
        doubleBetWinChips = d;
        if (totalWin > 0) {

            UpdateStatusMsg(Constants.YOU_WIN);
            SwitchSpritePlayWin(true);
            AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN_JJ);
            UIManager.Instance.Blink();
            Invoke("ShowWinDialog", 3f);
        }

        // Hiding the blocker, enabling Info and clearing the spinning flag hand input back to the
        // player after the spin.
        ButtonBlocker2.gameObject.SetActive(false);
        EnablePlayButton(UIManager.ButtonType.INFO, true);

        UIManager.Instance.isWheelSpinning = false;


    }

    #region  winModal

    /// <summary>
    /// The won branch returns early after showing the win labels. The reset branch restores colours
    /// and sprites but leaves label visibility to EnableWinLabel.
    /// </summary>
    public void SwitchSpritePlayWin(bool won)
    {
        if (won)
        {
            playWinWI0.sprite = wonPlayWinBG;
            playWinWI1.sprite = wonPlayWinBG;
            playWinWI0.color = Color.black;
            playWinWI1.color = Color.black;
            winTxt0.color = Color.green;
            winTxt1.color = Color.green;
            winTxt0.gameObject.SetActive(true);
            winTxt1.gameObject.SetActive(true);
            winNameTxt0.color = Color.green;
            winNameTxt1.color = Color.green;
            return;
        }

        playWinWI0.color = Color.white;
        playWinWI1.color = Color.white;
        winTxt0.color = Color.black;
        winTxt1.color = Color.black;
        winNameTxt1.color = Color.black;
        playWinWI1.sprite = normalPlayWinBG;
        winNameTxt0.color = Color.black;
        playWinWI0.sprite = normalPlayWinBG;
    }

    #endregion

    /// <summary>
    /// Waits three seconds, then shows the win dialog, the same delay HighlightWonNumber uses with
    /// Invoke.
    /// </summary>
    IEnumerator winHighLight()
    {
        yield return new WaitForSeconds(3.0f);
        ShowWinDialog();
    }

    #region winModal
    /// <summary>
    /// Refills the dialog while it is inactive, then pops its scale up to 1.3 over 0.3 s and back
    /// to 1 over 0.15 s. It closes itself after seven seconds.
    /// </summary>
    public void ShowWinDialog()
    {
        winDialog.SetActive(false);
        WinDialog wd = winDialog.GetComponent<WinDialog>();
        wd.SetWinData(totalBetWinChips.ToString(), singleBetWinChips.ToString(), doubleBetWinChips.ToString(), "");
        wd.EnableDialog(true);
        LeanTween.scale(winDialog, new Vector3(1.3f, 1.3f, 1.0f), .3f).setOnComplete(() => {
            LeanTween.scale(winDialog, new Vector3(1f, 1f, 1f), .15f);
        });
        Invoke("CloseWinDialog", 7f);
    }
    public void CloseWinDialog()
    {
        // Shrinks to 0.1 before disabling, so the next ShowWinDialog grows the dialog from that
        // small scale.
        LeanTween.scale(winDialog, new Vector3(0.1f, 0.1f, 1.0f), .4f).setOnComplete(() => {
            winDialog.GetComponent<WinDialog>().EnableDialog(false);
        });

    }
    #endregion

    #region game Bet controller


    /// <summary>
    /// Enabling REPEAT also switches the slot to Rebet, and enabling REMOVE switches it to Remove.
    /// INFO only toggles interactable.
    /// </summary>
    public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
    {
        switch (bttonType)
        {
            case UIManager.ButtonType.CLEAR:
                if (enable)
                    clearBtn.GetComponent<Image>().sprite = BtnEnabled;
                clearBtn.interactable = enable;
                break;
            case UIManager.ButtonType.DOUBLE:
                if (enable)
                    doubleUpBtn.GetComponent<Image>().sprite = BtnEnabled;
                doubleUpBtn.interactable = enable;
                break;
            case UIManager.ButtonType.INFO:
                infoBtn.interactable = enable;
                break;
            case UIManager.ButtonType.REPEAT:
                if (enable)
                {
                    rebetBtn.GetComponent<Image>().sprite = BtnEnabled;
                    SwitchDoubleBtn(false);
                }
                rebetBtn.interactable = enable;
                break;
            case UIManager.ButtonType.REMOVE:
                if (enable)
                {
                    RemoveBtn.GetComponent<Image>().sprite = BtnEnabled;
                    SwitchDoubleBtn(true);
                }
                RemoveBtn.interactable = enable;
                break;
            default:
                break;
        }
    }

    public void EnableWinLabel(bool enable)
    {
        if (!enable)
        {
            // Text is cleared on hide so an old amount does not reappear on the next show.
            winTxt0.text = "";
            winTxt1.text = "";
        }
        winTxt0.gameObject.SetActive(enable);
        winTxt1.gameObject.SetActive(enable);
    }

    #endregion game Bet controller

    #region game play history
    /// <summary>
    /// Only two-digit entries are drawn; other lengths are ignored. A bonus of 0 or 1 hides the
    /// badge, and 2 to 5 map to powerValSprite[0] to [3], so bonus 3 uses [1]. Any other bonus
    /// shows the badge with whatever sprite it already had. Arrays with a single slot are skipped,
    /// and index must lie within gamePlayHis.
    /// </summary>
    public void UpdateGamePlayHistory(int index, string data, int bonus = 1)
    {
        if (data.Length == 2)
        {
            Debug.Log(data + " GH");
            int value, suite;
            value = int.Parse(data.Substring(0, 1));
            suite = int.Parse(data.Substring(1, 1));

            if (gamePlayHis.Length > 1)
            {
                gamePlayHis[index].GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = CardValueI[value];
                gamePlayHis[index].GetChild(0).GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite = CardSuiteI[suite];

                if (bonus != 1 && bonus != 0)
                {
                    gamePlayHis[index].transform.GetChild(1).gameObject.SetActive(true);
                    switch (bonus)
                    {
                        case 2:
                            gamePlayHis[index].transform.GetChild(1).GetComponent<Image>().sprite = wheel.GetComponent<WheelJJ>().powerValSprite[0];
                            break;
                        case 3:
                            gamePlayHis[index].transform.GetChild(1).GetComponent<Image>().sprite = wheel.GetComponent<WheelJJ>().powerValSprite[1];
                            break;
                        case 4:
                            gamePlayHis[index].transform.GetChild(1).GetComponent<Image>().sprite = wheel.GetComponent<WheelJJ>().powerValSprite[2];
                            break;
                        case 5:
                            gamePlayHis[index].transform.GetChild(1).GetComponent<Image>().sprite = wheel.GetComponent<WheelJJ>().powerValSprite[3];
                            break;
                        default:
                            break;
                    }

                }
                else
                {
                    gamePlayHis[index].transform.GetChild(1).gameObject.SetActive(false);
                }
            }
        }
    }
    #endregion
    #region play and won ui
    public void UpdatePlayForChips(string chips)
    {
        txtInPlay0.text = chips;
        txtInPlay1.text = chips;
    }

    public void UpdateWonChips(string chips)
    {
        winTxt0.text = chips;
        winTxt1.text = chips;
    }
    #endregion
    #region button press methods
    public void ClearBtnPressed()
    {

        // The GameController is fetched from the object named "Main Camera" on every press, so
        // that object must carry it.
        GameObject.Find("Main Camera").GetComponent<GameController>().SendClearRequest(false);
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
    /// Enters remove mode and hides the chip highlight; nothing in this class clears RemoveMode
    /// again.
    /// </summary>
    public void RemoveBtnPressed()
    {
        RemoveMode = true;
        RemoveBtn.interactable = false;
        chipHighlight.gameObject.SetActive(false);
    }

    public void MuteBtnPressed(bool mute)
    {
        if (mute)
        {
            muteBtn.GetComponent<Image>().sprite = muteOn;
        }
        else
        {
            muteBtn.GetComponent<Image>().sprite = muteOff;
        }
    }
    #endregion button press methods

    #region double and remove
    /// <summary>
    /// Remove and Rebet share one position: true shows Remove, false shows Rebet.
    /// </summary>
    public void SwitchDoubleBtn(bool switchs)
    {
        if (switchs)
        {
            RemoveBtn.gameObject.SetActive(true);
            rebetBtn.gameObject.SetActive(false);
        }
        else
        {
            RemoveBtn.gameObject.SetActive(false);
            rebetBtn.gameObject.SetActive(true);
        }
    }

    public bool RemoveMode { get; set; }

    #endregion

    public void UpdateImageTimer(float timer)
    {
        // Turns the remaining seconds of a 90-second round into fill: 90 gives 0, 45 gives 0.5 and
        // 0 gives 1. Image clamps values outside 0 to 1.
        timerBg.fillAmount = (90 - timer) / 90;
    }

    public void UpdateStatusMsg(string msg)
    {
        txtMsg.text = msg;
        // Cancelling the pending hide gives every new message its full three seconds.
        CancelInvoke("hideMsg");
        Invoke("hideMsg", 3.0f);
    }
    private void hideMsg()
    {
        txtMsg.text = "";
    }

    #region room events

    /// <summary>
    /// Only opens the exit confirmation popup.
    /// </summary>
    public void Quit()
    {
        UIManager.Instance.exitPopup.SetActive(true);
    }
    public void UpdateNextSpinTxt(string nextSpin)
    {
    }
    #endregion room events
}
