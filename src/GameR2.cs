/*
 * Drives the roulette table screen. Init wires the clear, repeat, double, info and exit buttons
 * and sets the starting state, and other game code then calls in to update the balance, timer,
 * status message, result and history. Bet actions go to the GameController on the object named
 * Main Camera, and any rebet or double failure shows the not-enough-points message. When a result
 * arrives, SetBallPos places the ball and the second wheel and colours the result from the red,
 * black and green ID tables, and HighLightWonNumber then shows the win total.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Aptitude;

public class GameR2 : MonoBehaviour
{
    public Sprite[] powerSpinImages;
    public Image powerspinImage;
    public Sprite[] winImages;
    public Image winNumberI;
    public Text version;

    public Button[] BetButtons;
    public GameObject[] selectedChip;
    public GameObject betChipPrefab;
    public Text txtRoomID;
    public Text TimerTxt;
    public Text timeLeftTxt;
    public Text txtMsg;
    public Text txtInPlay;
    public Text Result;
    public Text balanceTxt;
    public Text splitIndicator;
    public Text nameTxt;

    [Header("Bet Button Container")]
    public Transform buttonContainer;
    public Transform leftButtonContainer;
    public Transform midButtonContainer;
    public Transform rightButtonContainer;
    [Space]
    public GameObject gameHistoryPanel;
    public Button clearBtn;
    public Button repeatBtn;
    public Button doubleBtn;
    public Button infoBtn;
    public Button refreshBtn;
    public Button exitBtn;
    public Button muteBtn;
    public Sprite muteEnabled;
    public Sprite muteDisabled;
    public bool MuteB;
    public Text[] gamePlayHis;
    public Image TimerImage;
    public GameObject wheel;
    public GameObject chipHighlight;
    public GameObject infoPanel;
    public GameObject winMarker;
    public GameObject instructionPanel;

    public Image ButtonBlocker;
    public Text winText;
    public float GameTimer;
    public GameObject spinWheelCtrl;
    [HideInInspector]
    public SpinWheelRoulette spinScriptCS;

    public bool RemoveMode { get; set; }
    /// <summary>
    /// Roulette numbers as strings, matched against result text to pick colours; result 37 is
    /// turned into "00" before matching.
    /// </summary>
    public string[] redButtonID = { "1", "3", "5", "7", "9", "12", "14", "16", "18", "19", "21", "23", "25", "27", "30", "32", "34", "36" };
    public string[] blackButtonID = { "2", "4", "6", "8", "10", "11", "13", "15", "17", "20", "22", "24", "26", "28", "29", "31", "33", "35" };
    public string[] greenButtonID = { "0", "00" };
    public Transform rightPlaceHolder;
    public SecondWheelSpinner secondSpinWheel;
    public bool startG { get; set; }
    public float SpinTime = 15f;
    /// <summary>
    /// Must run before play: it adds the button listeners (a second call would add them again),
    /// clears the shared history list, makes the first chip current and enlarges it as the
    /// selection mark, and hides Ball1 with its orbit script off until a spin shows it.
    /// </summary>
    public void Init()
    {
        nameTxt.text = GameController.Instance.userName;
       GameController.Instance.gameHistoryList.Clear();
        winMarker.SetActive(false);
        version.text = "V " + Application.version;

        clearBtn.onClick.AddListener(ClearBtnPressed);
        repeatBtn.onClick.AddListener(RepeatBtnpressed);
        doubleBtn.onClick.AddListener(DoubleBtnPressed);
        infoBtn.onClick.AddListener(InfoBtnPressed);
        refreshBtn.onClick.AddListener(RefreshBtnPressed);

        instructionPanel.SetActive(true);

        exitBtn.onClick.AddListener(Quit);
        // selectedChip must not be empty, because its first entry supplies the default chip value.
        GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;

        exitBtn.gameObject.SetActive(true);
        gameHistoryPanel.SetActive(false);
        EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        powerspinImage.color = new Color(255, 255, 255, 0);
        MuteB = true;

        spinScriptCS = spinWheelCtrl.GetComponent<SpinWheelRoulette>();
        infoPanel.SetActive(false);
        selectedChip[0].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        wheel.GetComponent<WheelR2>().Ball1.gameObject.SetActive(false);
        wheel.GetComponent<WheelR2>().Ball1.GetComponent<BallR2>().enabled = false;
    }

    public void ClearBtnPressed()
    {
        // The controller is looked up by object name on each press, so the camera object must keep
        // the name Main Camera.
        GameObject.Find("Main Camera").GetComponent<GameController>().SendClearRequest(false);
    }

    public void RefreshBtnPressed()
    {
    }

    public void SplitIndicatorTxtUpdate(string data)
    {
        splitIndicator.text = data;
    }

    public void InfoBtnPressed()
    {
        gameHistoryPanel.GetComponent<GameHistoryPanel>().OnHistoryPressed();
    }

    /// <summary>
    /// Exit and the timer texts appear or disappear together; disabling also hides clear, double
    /// and repeat, while enabling leaves those three unchanged.
    /// </summary>
    public void EnableTimedButtons(bool enable)
    {
        {
            exitBtn.gameObject.SetActive(enable);
            TimerTxt.gameObject.SetActive(enable);
            timeLeftTxt.gameObject.SetActive(enable);
            if (!enable)
            {
                EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                EnablePlayButton(UIManager.ButtonType.REPEAT, false);
            }
        }
    }


    /// <summary>
    /// Double is enabled through UIManager right after the rebet is sent, whether or not OnError is
    /// called.
    /// </summary>
    public void RepeatBtnpressed()
    {
        GameObject.Find("Main Camera").GetComponent<GameController>().SendRebetRequest(OnError);
        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
    }

    public void DoubleBtnPressed()
    {
        GameObject.Find("Main Camera").GetComponent<GameController>().SendDoubleRequest(OnError);
    }

    /// <summary>
    /// CLEAR, DOUBLE, REPEAT and EXIT change both interactability and visibility; INFO changes only
    /// interactability and stays visible. Any other type does nothing.
    /// </summary>
    public void EnablePlayButton(UIManager.ButtonType buttonType, bool enable)
    {
        switch (buttonType)
        {
            case UIManager.ButtonType.CLEAR:
                clearBtn.interactable = enable;
                clearBtn.gameObject.SetActive(enable);
                break;
            case UIManager.ButtonType.DOUBLE:
                doubleBtn.interactable = enable;
                doubleBtn.gameObject.SetActive(enable);
                break;
            case UIManager.ButtonType.REPEAT:
                repeatBtn.interactable = enable;
                repeatBtn.gameObject.SetActive(enable);
                break;
            case UIManager.ButtonType.INFO:
                infoBtn.interactable = enable;
                break;
            case UIManager.ButtonType.EXIT:
                exitBtn.interactable = enable;
                exitBtn.gameObject.SetActive(enable);
                break;
        }
    }

    /// <summary>
    /// Every error, whatever its cause, is reported to the player as not enough points.
    /// </summary>
    private void OnError(Exception e)
    {
        UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
    }

    /// <summary>
    /// Of these four totals, only totalBetWinChips is assigned in this class, by
    /// HighLightWonNumber.
    /// </summary>
    public int singleBetWinChips { get; set; }
    public int doubleBetWinChips { get; set; }
    public int tripleBetWinChips { get; set; }
    public int totalBetWinChips { get; set; }

    /// <summary>
    /// key must name a scene object with a BetButton when groupBet is false, or with a
    /// ButtonConnecter when it is true. A chip is spawned on it that copies the button's chipV
    /// scale, rotation and size and is labelled with value. The chip is then moved under
    /// rightPlaceHolder and handed to its BetChip.MoveToParent coroutine.
    /// </summary>
    public void CreateWinChips(string key, int value, bool groupBet)
    {
        if (groupBet == false)
        {
            BetButton bt = GameObject.Find(key).GetComponent<BetButton>();
            GameObject win = Instantiate(betChipPrefab, bt.transform);
            win.transform.localPosition = new Vector3(0, 0, 0);
            win.transform.GetChild(0).GetComponent<Text>().text = value.ToString();
            win.transform.localScale = bt.chipV.transform.localScale;
            win.transform.localRotation = bt.chipV.transform.localRotation;
            win.GetComponent<RectTransform>().sizeDelta = bt.chipV.GetComponent<RectTransform>().sizeDelta;


            // SetParent keeps world position by default, so after reparenting the chip still
            // starts over the bet button.
            win.transform.SetParent(rightPlaceHolder);

            // The loop keeps the sprite of the last chip whose value is at most value. With chips
            // 10, 50 and 100 in that order, a win of 75 gets the 50 sprite. Below every chip value
            // the prefab's own sprite stays.
            for (int i = 0; i < selectedChip.Length; i++)
            {
                if (value >= selectedChip[i].GetComponent<HoverButton>().chips)
                {
                    win.GetComponent<Image>().sprite = selectedChip[i].GetComponent<Image>().sprite;
                }
            }
            Debug.Log("Created");
            StartCoroutine(win.GetComponent<BetChip>().MoveToParent());
        }

        else
        {
            ButtonConnecter bt = GameObject.Find(key).GetComponent<ButtonConnecter>();
            GameObject win = Instantiate(betChipPrefab, bt.transform);
            win.transform.localPosition = new Vector3(0, 0, 0);
            win.transform.GetChild(0).GetComponent<Text>().text = value.ToString();
            win.transform.localScale = bt.chipV.transform.localScale;
            win.transform.localRotation = bt.chipV.transform.localRotation;
            win.GetComponent<RectTransform>().sizeDelta = bt.chipV.GetComponent<RectTransform>().sizeDelta;

            for (int i = 0; i < selectedChip.Length; i++)
            {
                if (value >= selectedChip[i].GetComponent<HoverButton>().chips)
                {
                    win.GetComponent<Image>().sprite = selectedChip[i].GetComponent<Image>().sprite;
                }
            }


            win.transform.SetParent(rightPlaceHolder);


            StartCoroutine(win.GetComponent<BetChip>().MoveToParent());
        }
    }

    /// <summary>
    /// num is the result index from 0 to 37, with 37 meaning 00. Black numbers show yellow, red
    /// ones red, and 0 and 00 green; any other value keeps the previous colour.
    /// </summary>
    public void SetBallPos(int num)
    {
        wheel.GetComponent<WheelR2>().SetBallToPos(num);
        secondSpinWheel.SetImage(num);

        string number = num.ToString();
        if (num.ToString() == "37")
        {
            number = "00";
        }
        Result.text = number;
        for (int i = 0; i < blackButtonID.Length; i++)
        {
            if (number == blackButtonID[i])
            {
                Result.color = Color.yellow;
            }
        }

        for (int i = 0; i < redButtonID.Length; i++)
        {
            if (number == redButtonID[i])
            {
                Result.color = new Color32(206, 4, 5, 255);
            }
        }

        if (number == "0" || number == "00")
        {
            Result.color = new Color32(0, 170, 0, 255);
        }
    }

    /// <summary>
    /// number must be the name of a scene object, since the found object is dereferenced and a
    /// missing one throws. The result text maps 37 to 00, as in SetBallPos.
    /// </summary>
    public void HighLightWonNumber(string number, int totalWin, int s, int d, int t)
    {

        totalBetWinChips = 0;
        Debug.Log("Highlight won Chips");
        exitBtn.gameObject.SetActive(true);
        GameObject winObj = GameObject.Find(number).gameObject;
        Result.text = number == "37" ? "00" : number;
        GameController gc = GameController.Instance;
        totalBetWinChips = totalWin;
        // A zero or negative total displays as 0.
        if (totalBetWinChips > 0)
        {
            winText.text = totalBetWinChips.ToString();
        }
        else
        {
            winText.text = "0";
        }
    }

    /// <summary>
    /// Payout multiple, paid as N to 1, for a bet covering length numbers: a 2-number split gives
    /// 17, a 12-number dozen 2 and an 18-number even-money bet 1. Any other count returns 0.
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
    /// Fills one history slot, and indexes outside gamePlayHis are ignored. Black results are
    /// left-aligned in yellow, while red and zero results are right-aligned in red and green. A
    /// value found in no table keeps the slot's earlier colour and alignment.
    /// </summary>
    public void UpdateGamePlayHistory(int index, string data, string time = "")
    {
        if (index < 0 || index >= gamePlayHis.Length)
            return;
        if (data == "37")
        {
            data = "00";
        }
        for (int i = 0; i < blackButtonID.Length; i++)
        {
            if (data == blackButtonID[i])
            {
                gamePlayHis[index].alignment = TextAnchor.MiddleLeft;
                gamePlayHis[index].color = Color.yellow;
            }
        }

        for (int i = 0; i < redButtonID.Length; i++)
        {
            if (data == redButtonID[i])
            {
                gamePlayHis[index].alignment = TextAnchor.MiddleRight;
                gamePlayHis[index].color = Color.red;
            }
        }

        if (data == "0" || data == "00")
        {
            gamePlayHis[index].alignment = TextAnchor.MiddleRight;
            gamePlayHis[index].color = Color.green;
        }

        if (index < gamePlayHis.Length)
            gamePlayHis[index].text = data;
    }

    public void UpdateBalance(string balance)
    {
        balanceTxt.text = balance;
    }

    /// <summary>
    /// Only disabling acts, resetting the win text to 0; enabling changes nothing here.
    /// </summary>
    public void EnableWinLabel(bool enable)
    {
        if (!enable)
        {
            winText.text = "0";
        }
    }

    public void TimerProgress(int progress)
    {
        // The fill is progress over 40, so 20 gives half, and fillAmount clamps anything past 40
        // to full.
        TimerImage.fillAmount = (progress) / 40f;
    }

    /// <summary>
    /// The message panel opens and then closes 3 seconds later. A second message within that time
    /// does not restart the wait, so the panel closes on the first call's schedule.
    /// </summary>
    public void UpdateStatusMsg(string data)
    {
        txtMsg.text = data;
        ShowInstructionPanel();
    }

    private void ShowInstructionPanel()
    {
        instructionPanel.SetActive(true);
        // Invoke finds the method by this name, so the string must match hideIns exactly.
        Invoke("hideIns", 3f);
    }

    void hideIns()
    {
        instructionPanel.SetActive(false);
    }
    private void Quit()
    {
        UIManager.Instance.header.GetComponent<Header>().CloseTripleChance();
    }

    public void UpdateWonChips(string chips)
    {
        winText.text = chips + "";
    }

    /// <summary>
    /// The highlight joins the chip's parent and copies its local position, so it sits over the
    /// chip in the same layout.
    /// </summary>
    public void SetChipHighLightPos(Transform chip)
    {
        chipHighlight.transform.SetParent(chip.parent);
        chipHighlight.transform.localPosition = chip.localPosition;
    }
}
