/*
 * Drives the on-screen side of a twelve-number wheel betting game and passes player actions on to
 * GameController and the SmartFox server connection. Init wires the bottom-bar buttons and the
 * random-bet buttons to handlers that play a sound and then forward bet, clear, rebet and double
 * requests to GameController. Ticket claims and auto-claim changes go straight out as Sfs2X
 * extension requests. Results come back through StartLCSpin, which hands the draw to SpinPanelLC,
 * and through HighlightWonNumber, which animates the winning button and shows a delayed win dialog
 * picked by GameController.powerSpinValue. Two-character number keys map to sprite indices 0–11
 * through getCurrentIndex, which the result display and the history rows both use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;
using Random = System.Random;
using Sfs2X.Entities.Data;
using Aptitude;
using Toggle = UnityEngine.UI.Toggle;
using InputField = UnityEngine.UI.InputField;
using AudioType = UnityEngine.AudioType; 

//*Description: Uses sfs to send and receive request and data regarding inplay, doubleup, random bets and info panel.
public class GameLC12 : MonoBehaviour
{
    /// <summary>
    /// The first digit is the row and the second the column. Keys whose column is 0 or 1 are red
    /// and keys whose column is 2 or 3 are black. UpdateGamePlayHistory reads these two arrays to
    /// colour each history number.
    /// </summary>
    public string[] redButtonKeys = { "00", "01", "10", "11", "20", "21" };
    public string[] blackButtonKeys = { "02", "03", "12", "13", "22", "23" };
    /// <summary>
    /// These two arrays are parallel and follow the order used by getCurrentIndex. For example,
    /// "12" is at position 6 and pairs with "7", the same label that history rows show as
    /// getCurrentIndex("12") + 1.
    /// </summary>
    public string[] betButtonKeys = {"00", "01", "02", "03","10","11", "12","13","20","21", "22", "23"};
    public string[] betButtonKeyValues = {"1", "2", "3", "4","5","6", "7","8","9","10","11","12"};

    public GameObject betSlotInfoLayer;

    public Button clearBtn;
    public Button rebetBtn;
    public Button infoBtn;
    public Button doubleUpBtn;
    public Button betButton;
    public Button evenButton;
    public Button oddButton;
    public Button blackButton;
    public Button redButton;
    /// <summary>
    /// Init fetches this from the info button's GameObject.
    /// </summary>
    private Animator infoAnimator;
    public Text txtInPlay;
    public Text winTxt;
    public Text txtTimer;
    public Text txtMsg;
    public Text txtRoomID;
    public Text drawTime;

    public Image ButtonBlocker;
    public Image buttonBlocker2;
    public Image ResultNumber;
    public Image ResultLogo;

    public Image powerSpinImage;
        
    public Transform[] gamePlayHis;
    public Sprite[] numberIcons;
    public Sprite[] numbersSprite;
    public Sprite[] powerValSprite;
    /// <summary>
    /// Init fills this in the same order as selectedChip, so chipSprite[i] is the Image sprite of
    /// selectedChip[i].
    /// </summary>
    public Sprite[] chipSprite { get; set; }
    public Sprite normalSprite;
    public Sprite betSprite;
    public Sprite winSprite;
    public InstructionPanel instructionPanel;   

    public GameObject wheelSpinpanel;
    public Button[] betButtons;
    public Transform[] wheelButtons;
    public Text Balance;
    public GameObject[] selectedChip;
    /// <summary>
    /// initRandomBetUI gives button i the chip count sec2RandBetChips[i]. This array must therefore
    /// hold no more than four buttons, or Init throws an index error.
    /// </summary>
    public Button[] secLeftRandom;
    public bool FirstGame;
    public Transform rowButtonPanel;
    public Transform columnButtonPanel;
    public Transform betButtonContainer;
    public GameObject infoPanel;
    public GameObject betChipPrefab;
    public Text currentDate;
    public GameObject winDialogPrefab;
    /// <summary>
    /// Init points this at winDialogPrefab itself, not at an instantiated copy.
    /// </summary>
    public GameObject winDialog { get; set; }
    public GameObject windialog2X;
    public Text gameVersion;
    public UnityEngine.UI.Toggle autoClaim;
    public UnityEngine.UI.InputField claimTicketIF;

    /// <summary>
    /// These are the chip counts handed to RandBet, one for each random-bet button in the same
    /// order.
    /// </summary>
    int[] sec2RandBetChips = { 4, 6, 8, 10 };
    

    /// <summary>
    /// ShowWinDialog reads these three amounts. HighlightWonNumber sets totalBetWinChips whenever
    /// the win is positive.
    /// </summary>
    public int singleBetWinChips { get; set; } = 0;
    public int doubleBetWinChips { get; set; } = 0; 
    public int totalBetWinChips { get; set; } = 0; 
     

    //<summary>Updates game version</summary>
    private void UpdateGameVersion()
    {
        Debug.Log("update version");
        // Application.version is the version string from the Unity player settings.
        gameVersion.text = "V " + Application.version;
    }


    // Start is called before the first frame update
    void Start()
    {
        //temporary hide
        gameVersion.gameObject.SetActive(false);
        UpdateGameVersion();
        FirstGame = true;

        instructionPanel.gameObject.SetActive(false);      
    }

    // Update is called once per frame
    void Update()
    {
        // This is rebuilt every frame with a 12-hour clock. For example, 14:05:09 on 3 March shows
        // "03-03-yyyy 02:05:09 PM", with the year filled in.
        currentDate.text = System.DateTime.Now.ToString("dd-MM-yyyy")
        +" "
        +System.DateTime.Now.ToString("hh:mm:ss tt");
    }

    //<summary>Sends request for claim ticket</summary>
    public void Claim()
    {
        // ClaimTicket does the real validation of the input text.
        string data = claimTicketIF.text;
        if (data!="" || data!=null)
        {
            ClaimTicket(data);
        }
    }

    //<summary>Checks with server if ticket can be claimed or not</summary>
    public void ClaimTicket(string data)
    {      
        long ticketId;
        // Empty, null and non-numeric text all fail TryParse and only show INVALID_CLAIM. Text
        // such as "123456" is sent as a long.
        if(long.TryParse(data, out ticketId))
        {
            Debug.Log("Ticket claim request sent");
            // The payload carries the numeric ticket_id plus a cmd string, and is sent to the
            // PRINTER_CLAIM_TICKET extension.
            SFSObject obj = new SFSObject();
            obj.PutLong("ticket_id", ticketId);
            obj.PutUtfString("cmd", "claim_ticket");
            SFSConnect.Instance.SendExtensionRequest("PRINTER_CLAIM_TICKET", obj);
        }
        else
        {
            UpdateStatusMsg(Constants.INVALID_CLAIM);
        }
    }

    //<summary>Toggles auto claim</summary>
    public void AutoClaimToggle()
    {
        Debug.Log("autoclim");
        // AutoClaim is stored as the opposite of the toggle state, and SendAutoClaimRequest
        // negates it again. For example, isOn true gives AutoClaim false, which sends auto_claim
        // true.
        if (autoClaim.isOn)
        {
            UIManager.Instance.AutoClaim = false;
            
        }
        else
        {
            UIManager.Instance.AutoClaim = true;
        }

        // The toggle is locked before the request goes out, and this method does not re-enable it.
        autoClaim.interactable = false;
        SendAutoClaimRequest();
    }

    //<summary>Sends request to enable or disable auto claim</summary>
    public void SendAutoClaimRequest()
    {
        Debug.Log("SendAutoClaimRequest: ");
        SFSObject obj = new SFSObject();
        // Because this is negated, the server receives the toggle's on/off state rather than the
        // stored AutoClaim value.
        obj.PutBool("auto_claim", !UIManager.Instance.AutoClaim); 
        obj.PutUtfString("cmd", "auto_claim");
        SFSConnect.Instance.SendExtensionRequest("PRINTER_AUTO_CLAIM", obj);
        Debug.Log("end: ");

    }
 
    //<summary>Quit button</summary>
    public void Quit()
    { 
        UIManager.Instance.exitPopup.SetActive(true); 
    }

    //<summary>Initializes the game and sets all buttons.</summary>
    public void Init()
    {
        // Every listener below is added, not replaced, so calling Init twice would make each
        // button fire its handler twice.
        infoPanel.SetActive(false); 

        //btns.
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
   
        betButton.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            BetBtnPressed();
        });
        
        evenButton.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            EvenBtnPressed();
        });

        oddButton.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            OddBtnPressed();
        });
        
        blackButton.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            BlackBtnPressed();
        });

        redButton.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            RedBtnPressed();
        });

        // Clear, double, repeat and bet start disabled, while the info button keeps its current
        // state.
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        EnablePlayButton(UIManager.ButtonType.BET, false);

        var controller = Aptitude.GameController.Instance;
        // The first chip becomes the current stake and is marked as selected.
        controller.curChip = selectedChip[0].GetComponent<HoverButton>().chips;
        infoAnimator = infoBtn.gameObject.GetComponent<Animator>();
        selectedChip[0].GetComponent<HoverButton>().SelectChip(controller.curChip);

        // Section 4 and sec2RandBetChips are bound into every random-bet button here.
        initRandomBetUI(secLeftRandom, sec2RandBetChips, 4);

        // The array is sized to selectedChip so the indices line up one-to-one.
        chipSprite = new Sprite[selectedChip.Length];
        for (int i = 0; i < selectedChip.Length; i++)
        {
            chipSprite[i] = selectedChip[i].GetComponent<Image>().sprite;
        }

        //clear old value.
        foreach (var b in betButtons)
        {
            // Each bet button keeps its value text at child 1, then that child's child 0. Blanking
            // it removes any leftover value.
            b.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "";
        }
        wheelSpinpanel.SetActive(false);

        // Each row group button gets its own chip instance, parented under it and stored in
        // valueChipG.
        for (int i = 0; i < rowButtonPanel.childCount; i++)
        {
            rowButtonPanel.GetChild(i).GetComponent<GroupBtnLC>().valueChipG = Instantiate(betChipPrefab, rowButtonPanel.GetChild(i));
        }
        winDialog = winDialogPrefab;
        // The win dialog starts hidden and is opened later by ShowWinDialog.
        winDialog.GetComponent<WinDialog>().EnableDialog(false);
    }

    //<summary>Displays the winning number and the power spin value</summary>
    //-------Results-------
    public void UpdateResult(string number, int powerSpin)
    {
        // An empty number hides both result images. Any other string picks its sprites through
        // getCurrentIndex, which falls back to index 0 for keys it does not know.
        if (number != "")
        {
            ResultNumber.GetComponent<Image>().enabled = true;
            ResultLogo.GetComponent<Image>().enabled = true;

            ResultNumber.GetComponent<Image>().sprite = numbersSprite[getCurrentIndex(number)];
            ResultLogo.GetComponent<Image>().sprite = numberIcons[getCurrentIndex(number)];
        }
        else
        {
            ResultNumber.GetComponent<Image>().enabled = false;
            ResultLogo.GetComponent<Image>().enabled = false;
        }

        // Power-spin values 0 and 1 both use powerValSprite[4], and values 2 to 5 use sprites 0 to
        // 3. For example, 3 gives powerValSprite[1]. Any other value keeps the previous sprite.
        // UpdateGamePlayHistory uses the same mapping.
        switch (powerSpin)
        {           
            case 0:
                powerSpinImage.sprite = powerValSprite[4];
                break;
            case 1:
                powerSpinImage.sprite = powerValSprite[4];
                break;
            case 2:
                powerSpinImage.sprite = powerValSprite[0];
                break;
            case 3:
                powerSpinImage.sprite = powerValSprite[1];
                break;
            case 4:
                powerSpinImage.sprite = powerValSprite[2];
                break;
            case 5:
                powerSpinImage.sprite = powerValSprite[3];
                break;
        }

    }

    /// <summary>
    /// The chip count is copied into a local inside the loop so that each lambda captures its own
    /// value. A lambda capturing i would read the loop's final value and index past the array.
    /// </summary>
    private void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section) {
        for(int i=0; i<randButtons.Length; ++i) {
            int randomChip = secRandBetChips[i];
            randButtons[i].onClick.AddListener(() =>
            {
                RandBet(section, randomChip);
            });
        }
    }

    //<summary>Clear the value on each num pad of the column or row current or future bet</summary>
    public void ClearGroupButtonValue()
    {
        // FindObjectsOfType searches the scene on every call and returns only active GroupBtnLC
        // objects.
        var groupButtons = FindObjectsOfType<GroupBtnLC>();
        foreach (var g in groupButtons)
        {
            g.clearV();
        }
    }

    //<summary>Update the total win amount on each column or row</summary>
    public void UpdateTotalBalanceGroup()
    {
        var groupButtons = FindObjectsOfType<GroupBtnLC>();
        foreach (var g in groupButtons)
        {
            g.UpdateTotalAmount();
        }
    }

    //<summary>Update the Balance amount</summary>
    public void UpdateBalance(string data)
    {
        Balance.text = data;
    }

    //<summary>Places a random bet in the given section</summary>
    public void RandBet(int section, int randomChip)
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
        // GenRandomBet reports FULL, PARTIAL or NONE, and receives OnError as its error callback.
        var random = GameController.Instance.GenRandomBet(section, randomChip, OnError);
        bool canSendBet = false;
        bool showWarning = false;

        switch (random)
        {
            case GameController.RandomBet.FULL:
                canSendBet = true;
                break;

            case GameController.RandomBet.PARTIAL:
                canSendBet = true;
                showWarning = true;
                break;

            case GameController.RandomBet.NONE:
                canSendBet = false;
                break;
        }

        // Both NONE and PARTIAL raise the not-enough-points alert, while FULL shows nothing. The
        // alert appears only when UIManager has a current game object.
        if (!canSendBet || showWarning)
        {
            Debug.Log("show warning");
            if ((UIManager.Instance.game) != null)
            {
                UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
                UIManager.Instance.alertDialog.SetActive(true);
                UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
                UIManager.Instance.Blink();

            }
        }
    }

    //<summary>Show the error when the max limit is reached or there is not enough balance in user's account</summary>
    public void OnError(Exception e)
    {
        // Only MaxLimitReachedException gets its own message. Every other exception type is
        // reported as not enough points.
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
    }

    public GameObject GetSeatBySeatNo(string seatNo)
    {
        // GameObject.Find matches an active object by name and returns null when there is none.
        return GameObject.Find(seatNo);
    }

    //<summary>Starts the wheel spin</summary>
    public void StartLCSpin(string luckyNo, int totalWon, int psv)
    {
        // This resets the bet sprites through the GameLC12 on UIManager's game object rather than
        // through this instance.
        UIManager.Instance.game.GetComponent<GameLC12>().SwitchBetButtonSprite();
        wheelSpinpanel.SetActive(true);
        wheelSpinpanel.GetComponent<Image>().enabled = true;
        wheelSpinpanel.transform.GetChild(0).GetComponent<GridLayoutGroup>().enabled = true;
        // The lucky number, total won and power-spin value are passed unchanged to SpinPanelLC.
        wheelSpinpanel.GetComponent<SpinPanelLC>().StartSpin(luckyNo, totalWon, psv);
    }

    //<summary>Higlights the winning number</summary>
    public void HighlightWonNumber(string number, int totalWin, GameObject winButton, int powerSpin)
    {
        Debug.Log(totalWin + " totalWin amount");
        var controller = GameController.Instance;

        foreach (var b in betButtons)
        {
            // A bet button matches when its GameObject name equals the number key, such as "12".
            if (b.name == number)
            {
                wheelSpinpanel.GetComponent<Image>().enabled = false;
                var pos = b.transform.localPosition;
                winButton.SetActive(false);
                // The grid layout is switched off so it doesn't snap the button back while the
                // button is moved and tweened.
                betButtonContainer.GetComponent<GridLayoutGroup>().enabled = false;

                var idx = b.transform.GetSiblingIndex();               
                // Parenting the button under winButton and zeroing its localPosition places it on
                // the win spot. SetParent then keeps that world position when the button goes back
                // to the container.
                b.transform.SetParent(winButton.transform);
                b.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
                b.transform.SetParent(betButtonContainer);
                // Restoring the original sibling index keeps the grid order correct once the
                // layout is re-enabled.
                b.transform.SetSiblingIndex(idx);
                b.GetComponent<Image>().sprite = winSprite;
                wheelSpinpanel.SetActive(false);
                // The button tweens back to its original local position over one second, and only
                // then is the grid layout turned back on.
                LeanTween.moveLocal(b.gameObject, pos, 1f)
               .setOnComplete(() =>
               {
                   betButtonContainer.GetComponent<GridLayoutGroup>().enabled = true;
               });
            }
        }
        
        // For a positive win, the total is stored for ShowWinDialog, and the dialog opens four
        // seconds later through winHighLight.
        if (totalWin>0)
        {
            
            UpdateStatusMsg(Constants.YOU_WIN);
            totalBetWinChips = totalWin;
            StartCoroutine(winHighLight(1, totalWin.ToString()));
            SwitchSpritePlayWin(true);
            AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN_JJ);
            UIManager.Instance.Blink();
        }
        else
        {
            winTxt.text = "";
        }
        // The blocker is hidden and the info button re-enabled for both wins and losses.
        buttonBlocker2.gameObject.SetActive(false);

        EnablePlayButton(UIManager.ButtonType.INFO, true);
        if (totalWin <= 0)
            UpdateStatusMsg(Constants.PLACE_YOUR_CHIPS);
        AudioManager.Instance.PlayEffects(AudioManager.Effects.PLACE_BET);
    }

    public void SwitchSpritePlayWin(bool won)
    {
    }

    //<summary>Switches the bet sprite so that user can bet again</summary>
    public void SwitchBetButtonSprite()
    {
        for (int i = 0; i < betButtons.Length; ++i)
        {
            betButtons[i].GetComponent<Image>().sprite = betSprite;
        }
    }


    IEnumerator winHighLight(int seat, string bet)
    {
        // Only the four-second delay matters here, because seat and bet are not read.
        yield return new WaitForSeconds(4f);
        ShowWinDialog();
    }

    //<summary>Shows the win dialog poup, also considers powerspinvalue for 2xish dialog</summary>
    public void ShowWinDialog()
    {
        // A power-spin value above 1 selects the 2X dialog, which shows only the total. Otherwise
        // the standard dialog shows the total, single and double amounts.
        if (GameController.Instance.powerSpinValue > 1)
        {
            var win2X = windialog2X.GetComponent<Windialog2X>();
            win2X.SetWinData(totalBetWinChips.ToString(), GameController.Instance.powerSpinValue);
            win2X.EnableDialog(true);

        }
        else
        {
            var winDia = winDialog.GetComponent<WinDialog>();
            winDia.SetWinData(totalBetWinChips.ToString(), singleBetWinChips.ToString(), doubleBetWinChips.ToString(), "");
            winDia.EnableDialog(true);
        }
        
        // Invoke looks the method up by name, so renaming CloseWinDialog would stop the dialog
        // from closing without any compile error.
        Invoke("CloseWinDialog", 7f);
    }

    //<summary>Closes the win diaog box</summary>
    public void CloseWinDialog()
    {        
        // The same powerSpinValue test is repeated seven seconds later. If the value changes in
        // between, this closes the other dialog instead of the one that was opened.
        if (GameController.Instance.powerSpinValue > 1)
        {
            windialog2X.GetComponent<Windialog2X>().EnableDialog(false);
        }
        else
        {
            winDialog.GetComponent<WinDialog>().EnableDialog(false);
        }
    }

    //<summary>Enable or disable the buttons on bottom layer</summary>
    public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
    {
        // INFO, BET, CLEAR, DOUBLE and REPEAT are handled here, and any other button type does
        // nothing.
        switch (bttonType)
        {
            case UIManager.ButtonType.BET:
                betButton.interactable = enable;
                break;
            case UIManager.ButtonType.CLEAR:
                clearBtn.interactable = enable;
                break;
            case UIManager.ButtonType.DOUBLE:
                doubleUpBtn.interactable = enable;
                break;
            case UIManager.ButtonType.INFO:
                infoBtn.interactable = enable;
                break;
            case UIManager.ButtonType.REPEAT:
                rebetBtn.interactable = enable;
                break;           
        }
    }

    //<summary>Enable or disable win label</summary>
    public void EnableWinLabel(bool enable)
    {
        winTxt.gameObject.SetActive(enable);
    }

    //<summary>Disables the score image and anim</summary>
    public void EnableScoreAnim()
    {
        // This switches off both the image and the animator of the first history entry.
        gamePlayHis[0].GetComponent<Image>().enabled = false;
        gamePlayHis[0].GetComponent<Animator>().enabled = false;
    }

    //<summary>Gets the index value of the winning number</summary>
    public int getCurrentIndex(string data)
    {
        // Key "rc" maps to r * 4 + c. For example, "12" gives 1 * 4 + 2 = 6 and "23" gives 11. Any
        // string outside the twelve keys returns 0.
        var current = 0;

        switch (data)
        {
            case "00":
                current = 0;
                break;
            case "01":
                current = 1;
                break;
            case "02":
                current = 2;
                break;
            case "03":
                current = 3;
                break;
            case "10":
                current = 4;
                break;
            case "11":
                current = 5;
                break;
            case "12":
                current = 6;
                break;
            case "13":
                current = 7;
                break;
            case "20":
                current = 8;
                break;
            case "21":
                current = 9;
                break;
            case "22":
                current = 10;
                break;
            case "23":
                current = 11;
                break;
        }
        return current;
    }

    //<summary>Updates one record of the game history</summary>
    public void UpdateGamePlayHistory(int index, string data, int bonus, string time = "")
    {
        // Only two-character results are drawn, and nothing happens when there are no history
        // rows. The index must be within gamePlayHis.
        if (data.Length == 2)
        {
            if (gamePlayHis.Length > 0)
            {
                gamePlayHis[index].GetChild(0).GetComponent<Image>().sprite = numberIcons[getCurrentIndex(data)];

                (gamePlayHis[index]).transform.GetChild(2).GetComponent<Text>().text = (getCurrentIndex(data) + 1).ToString();
                // The number label shows index + 1, so "23" displays as "12". The colour comes
                // from the key lists, and a key in neither list keeps its previous colour.
                foreach (var b in blackButtonKeys)
                {
                    if (data == b)
                    {
                        (gamePlayHis[index]).transform.GetChild(2).GetComponent<Text>().color = UnityEngine.Color.black;
                    }
                }

                foreach (var r in redButtonKeys)
                {
                    if (data == r)
                    {
                        (gamePlayHis[index]).transform.GetChild(2).GetComponent<Text>().color = UnityEngine.Color.red;
                    }
                }

                (gamePlayHis[index]).transform.GetChild(3).GetComponent<Text>().text = time;

                // Bonus 0 or 1 hides the power badge. Bonus 2 to 5 shows powerValSprite[0] to [3],
                // and any other value shows the badge with its previous sprite.
                if (bonus == 1 || bonus == 0)
                {
                    (gamePlayHis[index]).transform.GetChild(1).GetComponent<Image>().sprite = powerValSprite[4];
                    (gamePlayHis[index]).transform.GetChild(1).gameObject.SetActive(false);
                }
                else
                {
                    (gamePlayHis[index]).transform.GetChild(1).gameObject.SetActive(true);
                    switch (bonus)
                    {
                        case 2:
                            (gamePlayHis[index]).transform.GetChild(1).GetComponent<Image>().sprite = powerValSprite[0];
                            break;
                        case 3:
                            (gamePlayHis[index]).transform.GetChild(1).GetComponent<Image>().sprite = powerValSprite[1];
                            break;
                        case 4:
                            (gamePlayHis[index]).transform.GetChild(1).GetComponent<Image>().sprite = powerValSprite[2];
                            break;

                        case 5:
                            (gamePlayHis[index]).transform.GetChild(1).GetComponent<Image>().sprite = powerValSprite[3];
                            break;
                        default:
                            break;
                    }
                }

            }
        }

    }

    //<summary>Updates the total inplay</summary>
    public void UpdatePlayForChips(string chips)
    {
        txtInPlay.text = chips;
    }

    //<summary>Updates the win amount</summary>
    public void UpdateWonChips(string chips)
    {
        winTxt.text = chips;
    }


    //<summary>Button actions tied to respective buttons</summary>

    public void ClearBtnPressed()
    {
        // The controller is found by the camera's object name on each press, so renaming "Main
        // Camera" breaks this button.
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

    public void BetBtnPressed()
    {
        var controller = GameObject.Find("Main Camera").GetComponent<GameController>();
        // All pending bets are sent first, then the clear request runs with true.
        controller.SendAllBetRequest(false);
        controller.SendClearRequest(true);
    }

    private void RedBtnPressed()
    {
        GameController.Instance
            .SendBetArrayRequest(1, true, 1, "R", OnError);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
    }

    private void BlackBtnPressed()
    {
        GameController.Instance
            .SendBetArrayRequest(1, true, 1, "B", OnError);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
    }

    public void OddBtnPressed()
    {
        GameController.Instance
            .SendBetArrayRequest(1, true, 1, "O", OnError);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
    }

    public void EvenBtnPressed()
    {
        GameController.Instance
            .SendBetArrayRequest(1, true, 1, "E", OnError);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
    }

    public void DoubleBtnPressed()
    {
        GameObject.Find("Main Camera").GetComponent<GameController>().SendDoubleRequest(OnError);
    }

    public void UpdateNextSpinTxt(string nextSpin)
    {

        drawTime.text = nextSpin;
    }

    //<summary>Shows a status msg for a few seconds together with the instruction panel.</summary>
    public void UpdateStatusMsg(string msg)
    {
        txtMsg.text = msg;
        // The pending hide is cancelled so every new message gets a full three seconds. For
        // example, messages at t=0 and t=2 stay visible until t=5.
        CancelInvoke("hideMsg");
        Invoke("hideMsg", 3f);

        // The instruction panel has its own three-second timer, which restarts the same way.
        ShowInstructionpanel();
    }

    public void ShowInstructionpanel()
    {
        instructionPanel.gameObject.SetActive(true);
        CancelInvoke("hideInstruction");
        Invoke("hideInstruction", 3f);

    }

    private void hideInstruction()
    {
        instructionPanel.gameObject.SetActive(false);
    }

    private void hideMsg()
    {
        txtMsg.text = "";
    }  

}
