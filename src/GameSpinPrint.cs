/*
 * Drives the betting screen of a number-wheel game. Init builds ten bet slots (1 to 9, then 0),
 * attaches its button listeners, and sets the starting state of the buttons, chip and win label.
 * Handlers mostly forward to GameController, either through its Instance or through the component
 * on the object named "Main Camera", and pass OnError so failures show as status text and an
 * alert. After a spin, HighlightWonNumber totals the round's bets per seat, shows the win,
 * re-enables Info and clears the round's bet history. Other public methods update the timer bar,
 * balance, history cards, messages and button state, with EnablePlayButton deciding
 * interactability and blink for each button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Aptitude;
using System.Collections.Generic;
using System;
public class GameSpinPrint : MonoBehaviour {

	public GameObject singleBetSlotPrefab;



	public GameObject betSlotInfoLayer;

	public GameObject singleBetContainer;
	public Button betBtn;


	public Button clearBtn;
	public Button rebetBtn;
	public Button infoBtn;
	public Button doubleUpBtn;
	public Button oddsBtn;
	public Button evensBtn;
	public Button exitButton,takeButton;
	public Button cancelOnebetButton;


	public Sprite betBtnEnabled;

	public Sprite clearBtnEnabled;
	public Sprite rebetBtnEnabled;
	public Sprite doubleUpBtnEnabled;

	public Sprite oddsBtnEnabled;
	public Sprite evensBtnEnabled;

	public Sprite normalBG, selectedBG;

    /// <summary>
    /// Filled in Init from each selectedChip's current sprite, index for index, so chipSprite[i]
    /// matches selectedChip[i].
    /// </summary>
    public Sprite[] chipSprite { get; set; }
	public GameObject wheel;




	public Text winTxt;
	public GameObject highlight;

	public Text txtInPlay, txtTimer, txtMsg, txtRoomID;

	public InstructionPanel instructionPanel;

	public Image ButtonBlocker;
	public Image buttonBlocker2;
	public Text nextSpin;
	public Text Result;

	public GameObject[] gamePlayHis;
	public Color[] scoreCardColors;

	public GameObject[] selectedChip;
	public GameObject chipHighLight;


	public Sprite randSpritesDisabled;

	public Button[] secLeftRandom;
	/// <summary>
	/// Chip value passed to RandBet by each secLeftRandom button in order: the first button bets 2,
	/// the fourth bets 8. It must hold at least as many entries as secLeftRandom has buttons.
	/// </summary>
	private int[] sec2RandBetChips = new int[] { 2, 4, 6, 8 };

	/// <summary>
	/// Set in Init to the "innerWheel" child of wheel; spinScriptCS3 is that child's SpinWheelnew
	/// component.
	/// </summary>
	[HideInInspector]
	public GameObject spinWheelCtrl3;
	[HideInInspector]
	public SpinWheelnew spinScriptCS3;

	public GameObject infoPanel;


	public GameObject winDialog { get; set; }
	public GameObject winDialogPrefab;

	public Text balance;
	public Image loadingBar;

	public Text currentDate, gameVersion;

	public Text infoTextMsg;

	/// <summary>
	/// Win for the last result, set by HighlightWonNumber and read by ShowWinDialog.
	/// </summary>
	public int singleBetWinChips { get; set; }


	public bool RemoveMode { get; set; }


	private void UpdateGameVersion()
	{
		gameVersion.text = "V " + Application.version;
    }

	

	// Use this for initialization
	void Start()
	{
		// The label is hidden but still filled, so showing it later needs no extra call.
		gameVersion.gameObject.SetActive(false);
		UpdateGameVersion();
	}

	void Update()
    {
		// Rewritten every frame; "hh" with "tt" gives a 12-hour clock with an AM/PM designator.
		currentDate.text = System.DateTime.Now.ToString("dd-MM-yyyy")+" "+ System.DateTime.Now.ToString("hh:mm:ss tt");
	}


	/// <summary>
	/// Adds listeners each time it runs, so calling it twice makes each click run its handler
	/// twice.
	/// </summary>
	public void Init()
	{
		InitSingleBetContainer();



		betBtn.onClick.AddListener(delegate
		{
			AudioManager.Instance.PlayMusic(AudioManager.Music.BET_FD);
			this.BetBtnPressed();
		});

		// takeButton gets a second listener below, so a click runs TakeButtonPressed and then
		// TakeWinAmount, in the order they were added.
		takeButton.onClick.AddListener(this.TakeButtonPressed);
		infoPanel.SetActive(false);
		clearBtn.onClick.AddListener(delegate
		{
			ClearBtnPressed();
		});

		rebetBtn.onClick.AddListener(delegate
		{
			RepeatBtnPressed();
		});


		doubleUpBtn.onClick.AddListener(delegate
		{
			this.DoubleBtnPressed();
		});


		infoBtn.onClick.AddListener(delegate
		{
			this.InfoBtnPressed();

		});

		oddsBtn.onClick.AddListener(delegate
		{
			this.OddsPressed();
		});

		evensBtn.onClick.AddListener(delegate
		{
			this.EvensPressed();
		});

		exitButton.onClick.AddListener(delegate {
			ExitGame();
		});

		takeButton.onClick.AddListener(delegate
		{
			TakeWinAmount();
		});

		cancelOnebetButton.onClick.AddListener(delegate
		{
			CancelParticularbet();
		});

		// Starting state: Bet is shown instead of Rebet, and Bet, Clear, Repeat, Double and Take
		// are disabled until something enables them.
		DisableTimerBlink();
		SwitchBet(true);
		EnablePlayButton(UIManager.ButtonType.BET, false);
		EnablePlayButton(UIManager.ButtonType.CLEAR, false);
		EnablePlayButton(UIManager.ButtonType.REPEAT, false);
		EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
		EnablePlayButton(UIManager.ButtonType.TAKE, false);

		highlight.SetActive(false);

		// The first chip starts selected, and its value becomes the controller's current chip
		// further down.
		selectedChip[0].GetComponent<HoverButton>().selected = true;

		// The random-bet buttons bet in section 1 with chip values from sec2RandBetChips.
		this.initRandomBetUI(secLeftRandom, sec2RandBetChips, 1);

		chipSprite = new Sprite[selectedChip.Length];

		for (int i = 0; i < selectedChip.Length; i++)
		{
			chipSprite[i] = selectedChip[i].GetComponent<Image>().sprite;

		}
		GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;

		// transform.Find looks only at direct children, so wheel must have a child named
		// "innerWheel", or .gameObject throws.
		spinWheelCtrl3 = wheel.transform.Find("innerWheel").gameObject;
		spinScriptCS3 = (SpinWheelnew)spinWheelCtrl3.GetComponent(typeof(SpinWheelnew));

		// winDialog refers to the assigned object itself. It is hidden, moved under the bet-slot
		// info layer, and destroyed in OnDestroy.
		winDialog = winDialogPrefab;
		winDialog.GetComponent<WinDialog>().EnableDialog(false);
		winDialog.transform.SetParent(betSlotInfoLayer.transform);

		// Restores a win that was not claimed. For example, an unclaimed 250 shows "250" on the
		// win label, and the bet that was in play goes back into txtInPlay.
		if(GameController.Instance.unClaimedAmount > 0f && !GameController.Instance.betClaimed){
			this.winTxt.text = GameController.Instance.unClaimedAmount.ToString();
			this.EnableWinLabel(true);
			this.txtInPlay.text = GameController.Instance.unclaimedBetInplay.ToString();

		}

	}

	public void DisableButtonAnim()
	{

		// Stops the Animator on child 1 of each slot and resets the slot background to normalBG;
		// this relies on the slot prefab's child layout.
		for (int j = 0; j < singleBetContainer.transform.childCount; j++)
		{
			singleBetContainer.transform.GetChild(j).transform.GetChild(1).GetComponent<Animator>().enabled = false;
			singleBetContainer.transform.GetChild(j).GetComponent<Image>().sprite = normalBG;
		}
	}

	public void UpdateNextSpinTxt(string data)
	{
		nextSpin.text = data;
    }

    public void UpdateTimerBar(float time)
    {
		// Fill goes linearly from 1 at time 0 to 0 at time 90; for example, time 30 gives
		// (90-30)/90 ≈ 0.67. Image clamps fillAmount to 0..1, so times outside 0..90 pin the bar
		// at empty or full.
		loadingBar.fillAmount = (90 - time) / 90;
	
    }

	public void UpdateBalance(string data)
    {
		balance.text = data;

    }

	private void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section)
	{

		// Copies into locals on each pass so each listener keeps its own chip and button. A
		// listener capturing i would read the loop's final value, which is past the array end.
		for (int i = 0; i < randButtons.Length; i++)
		{
			int randomChip = secRandBetChips[i];
			Button randButton = randButtons[i];

			randButtons[i].onClick.AddListener(delegate
			{
				RandBet(section, randomChip, randButton);
			});

		}


	}


	public void RandBet(int section, int randomChip, Button button)
	{

		AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);

		// GenRandomBet returns how much of the random bet it placed; exceptions go to OnError
		// instead.
		GameController.RandomBet RandBetCheck = GameController.Instance.GenRandomBet(section, randomChip, OnError);
		bool isRandBetPlaced = false;
		bool isPartialRandBet = false;
		switch (RandBetCheck)
		{
			case GameController.RandomBet.FULL:
				{
					isRandBetPlaced = true;

				}
				break;
			case GameController.RandomBet.PARTIAL:
				{
					isRandBetPlaced = true;
					isPartialRandBet = true;
				}
				break;
			case GameController.RandomBet.NONE:
				{
					isRandBetPlaced = false;
				}


				break;
		}

		// Both NONE and PARTIAL show the not-enough-points alert and FULL shows nothing, and only
		// while UIManager has a game set.
		if (!isRandBetPlaced | isPartialRandBet)
		{
			if (UIManager.Instance.game != null)
			{

				UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
				UIManager.Instance.alertDialog.SetActive(true);
				UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
				UIManager.Instance.Blink();
			}
		}

	}

	public void Quit()
	{
	}

	public void OnError(Exception e)
	{

		// MaxLimitReachedException gets the limit message; any other exception is reported as not
		// enough points.
		if (e is MaxLimitReachedException)
		{
			this.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
			UIManager.Instance.alertDialog.SetActive(true);
			UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText(Constants.MAX_LIMIT_REACHED);
			UIManager.Instance.Blink();

		}
		else
		{
			this.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
			UIManager.Instance.alertDialog.SetActive(true);
			UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
			UIManager.Instance.Blink();
		}
	}
	public void OnClearLeftRandom()
	{
		int i = 0;
		// Greys out every random-bet button by swapping its sprite; interactability is left as it
		// is.
		foreach (Button rbutton in secLeftRandom)
		{

			rbutton.GetComponent<Image>().sprite = randSpritesDisabled;


			i += 1;
		}

	}




	public void InitSingleBetContainer()
	{

		// Destroy takes effect at the end of the frame, so the old slots still count as children
		// when DisableButtonAnim runs below, and they are reset too.
		foreach (Transform child in singleBetContainer.transform)
		{
			GameObject.Destroy(child.gameObject);
		}

		string color = "";

		// Slots 1 to 9 and then 0 are added in that order, so the grid lays them out that way.
		// Each slot is named by its number so Find(number) can locate it.
		for (int i = 1; i < 10; i++)
		{
			if (i % 2 == 0)
			{
				if (color == "")
				{
					color = "red";
				}
				else
				{
					color = "";
				}
			}
			var go = Instantiate(singleBetSlotPrefab);
			var r = singleBetContainer.GetComponent<GridLayoutGroup>();
			go.transform.SetParent(singleBetContainer.transform);
			go.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			// The number label is child 0 of the slot's child 1, the same child whose Animator
			// flashes on a win.
			go.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = i.ToString();
			go.transform.GetChild(1).GetChild(0).GetComponent<Outline>().enabled = false;

			go.name = (i).ToString();
		}
		//Last cell
		var go12 = Instantiate(singleBetSlotPrefab);
		var r12 = singleBetContainer.GetComponent<GridLayoutGroup>();
		go12.transform.SetParent(singleBetContainer.transform);
		go12.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		go12.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = 0.ToString();
		go12.transform.GetChild(1).GetChild(0).GetComponent<Outline>().enabled = false;

		go12.name = 0.ToString();


		DisableButtonAnim();

	}


	/// <summary>
	/// Searches the whole scene for an active object with that name and returns null if none is
	/// found. Because slots are named by digit, any other object with the same name can match
	/// first.
	/// </summary>
	public GameObject GetSeatBySeatNo(string seatNo)
	{
		GameObject betSlot = GameObject.Find(seatNo);
		return betSlot;
	}

	public void HighlightWonNumber(string number, int totalWin)
	{
		singleBetWinChips = 0;

		// number must be "0" to "9"; otherwise Find returns null and .gameObject throws.
		GameObject betSlot = singleBetContainer.transform.Find(number).gameObject;

		GameController controller = GameController.Instance;
		bool isWinningNumberExistsAsBetSeat = false;

		// Rebuilds per-seat totals from every bet of the round; for example, bets of 10 and 5 on
		// "7" leave seatBetDict["7"] at 15.
		controller.seatBetDict.Clear();
		foreach (MultiBet bet in controller.multiBetHistory)
		{
			foreach (KeyValuePair<string, int> row in bet.multibetDict)
			{
				if (controller.seatBetDict.ContainsKey(row.Key))
				{
					int amt = controller.seatBetDict[row.Key] + row.Value;

					controller.seatBetDict.Remove(row.Key);
					controller.seatBetDict.Add(row.Key, amt);

				}
				else
				{
					controller.seatBetDict.Add(row.Key, row.Value);
				}

				if (row.Key.Equals(number))
				{
					isWinningNumberExistsAsBetSeat = true;
				}
			}
		}
		Vector3 pos = new Vector3(0.5f, 0.7f, 0);

		// The winning slot flashes only when something was won.
		if (totalWin > 0)
		{
			betSlot.transform.GetChild(1).GetComponent<Animator>().enabled = true;
		}

		if (isWinningNumberExistsAsBetSeat)
		{
			string seatName = betSlot.GetComponent<UISetup>().seat;
			int amt = controller.seatBetDict[seatName];

			if (controller.betPriceMap.ContainsKey(seatName.Length))
			{
				int priceFactor = controller.betPriceMap[seatName.Length];
				singleBetWinChips = amt * priceFactor * ((controller.powerSpinValue == 0) ? 1 : controller.powerSpinValue);
			}
		}

		// The win that is shown and stored is totalWin as passed in.
		singleBetWinChips = totalWin;

		Debug.Log(singleBetWinChips + " single win chips");
		if (singleBetWinChips > 0)
		{
			// Wins of 900 or more skip the YOU_WIN text but still get the highlight and the blink.
			if (totalWin < 900)
			{
				UpdateStatusMsg(Constants.YOU_WIN);
			}
			StartCoroutine(winHighLight(1, singleBetWinChips.ToString()));
			UIManager.Instance.Blink();

		}


		buttonBlocker2.gameObject.SetActive(false);


		EnablePlayButton(UIManager.ButtonType.INFO, true);


		// Emptied so the next round's totals start from zero.
		controller.multiBetHistory.Clear();
		controller.seatBetDict.Clear();

	}

	IEnumerator winHighLight(int seat, string bet)
	{
		yield return new WaitForSeconds(1f);
	}


	public void ShowWinDialog()
	{

		winDialog.SetActive(false);
		WinDialog script = winDialog.GetComponent<WinDialog>();

		script.SetWinData("", singleBetWinChips.ToString(), "", "");
		script.EnableDialog(true);

		winDialog.GetComponent<Animator>().Play("WindialogOpen");
		// Closing is scheduled by method name after 5.5 seconds, so renaming CloseWinDialog breaks
		// it without a compile error.
		Invoke("CloseWinDialog", 5.5f);

	}
	IEnumerator test(GameObject panelTab, string number, bool tripleBetWon)
	{

		yield return new WaitForSeconds(0.5f);

		GameObject betSlot = panelTab.transform.Find("InnerFrame").Find(number).gameObject;

		GameController controller = GameController.Instance;


	}

	public void CloseWinDialog()
	{
		winDialog.GetComponent<Animator>().Play("WindialogClose");

	}


	/// <summary>
	/// CLEAR, REPEAT, BET and TAKE also start or stop their blink. DOUBLE, INFO, ODDS and EVENS
	/// only change interactability, and EXIT and REMOVE change nothing.
	/// </summary>
	public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
	{
		switch (bttonType)
		{

			case UIManager.ButtonType.CLEAR:

				clearBtn.interactable = enable;
				if (enable)
					EnableBlink(clearBtn.transform);
				else
					DisableBlink(clearBtn.transform);

				break;

			case UIManager.ButtonType.DOUBLE:

				doubleUpBtn.interactable = enable;

				break;

			case UIManager.ButtonType.INFO:

				infoBtn.interactable = enable;

				break;


			case UIManager.ButtonType.REPEAT:

				rebetBtn.interactable = enable;
				if (enable)
					EnableBlink(rebetBtn.transform);
				else
					DisableBlink(rebetBtn.transform);

				break;

			case UIManager.ButtonType.ODDS:

				oddsBtn.interactable = enable;

				break;

			case UIManager.ButtonType.EVENS:

				evensBtn.interactable = enable;

				break;


			case UIManager.ButtonType.BET:

				betBtn.interactable = enable;
				if (enable)
				{
					EnableBlink(betBtn.transform);

				}
				else
					DisableBlink(betBtn.transform);

				break;

			case UIManager.ButtonType.TAKE:
				takeButton.interactable = enable;
				if (enable)
				{

					EnableBlink(takeButton.transform);

				}
				else
					DisableBlink(takeButton.transform);



				break;
			case UIManager.ButtonType.EXIT:
				break;

			case UIManager.ButtonType.REMOVE:
				break;

		}
	}

	/// <summary>
	/// Exactly one of Bet and Rebet is visible at a time.
	/// </summary>
	public void SwitchBet(bool enable)
	{

		if (enable)
		{
			betBtn.gameObject.SetActive(true);
			rebetBtn.gameObject.SetActive(false);
		}
		else
		{
			betBtn.gameObject.SetActive(false);
			rebetBtn.gameObject.SetActive(true);
		}

	}

	public void EnableTimerBlink()
	{


		// The Animator sits on the timer text's parent, and blinking stops by itself after 8
		// seconds through Invoke by name.
		txtTimer.transform.parent.GetComponent<Animator>().enabled = true;
		Invoke("DisableTimerBlink", 8);
	}
	public void DisableTimerBlink()
	{
		txtTimer.transform.parent.GetComponent<Animator>().enabled = false;
		txtTimer.transform.parent.GetComponent<Image>().enabled = false;

	}

	/// <summary>
	/// Expects the button's first child to carry the blink Image and Animator.
	/// </summary>
	public void EnableBlink(Transform button)
	{
		button.GetChild(0).gameObject.SetActive(true);
		button.GetChild(0).GetComponent<Animator>().enabled = true;

	}

	public void DisableBlink(Transform button)
	{
		// Disabling the Animator freezes the child at its current frame while its Image stays on.
		button.GetChild(0).GetComponent<Animator>().enabled = false;
		button.GetChild(0).GetComponent<Image>().enabled = true;

	}

	public void EnableWinLabel(bool enable)
	{

		winTxt.gameObject.SetActive(enable);
	}



	public void UpdateGamePlayHistory(int index, string data, string time = "")
	{

		// index must be within gamePlayHis, and data is expected to be a number that indexes
		// scoreCardColors; for example, "7" colours the card with scoreCardColors[7]. A
		// non-numeric string parses to 0 and gets the first colour.
		if (gamePlayHis.Length != 0)
		{
			gamePlayHis[index].transform.GetChild(0).GetComponent<Text>().text = data;
			gamePlayHis[index].transform.GetChild(2).GetComponent<Text>().text = time;
			int number;
			bool res = int.TryParse(data, out number);

			gamePlayHis[index].GetComponent<Image>().color = scoreCardColors[number];

			GameController controller = GameController.Instance;

		}

	}

	public void UpdatePowerImage(int index, string data)
	{

		if (gamePlayHis.Length != 0)
		{
			// Sets the text's bottom offset to 25, raising the label's lower edge on the card.
			gamePlayHis[index].transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(0, 25);

			gamePlayHis[index].transform.GetChild(0).GetComponent<Text>().text = data;

			int number;
			bool res = int.TryParse(data, out number);

			gamePlayHis[index].GetComponent<Image>().color = scoreCardColors[number];

		}

	}

	public void UpdatePlayForChips(string chips)
	{
	}



	public void UpdateWonChips(string chips)
	{
		winTxt.text = chips;
	}


	public void ClearBtnPressed()
	{

		// Finds GameController on the object named "Main Camera" on every press, so renaming that
		// object makes these handlers throw. Clear is disabled right after the request is sent.
		GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>().SendClearRequest(false);
		EnablePlayButton(UIManager.ButtonType.CLEAR, false);


	}

	public void RepeatBtnPressed()
	{
		GameController controller = GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>();

		EnablePlayButton(UIManager.ButtonType.REPEAT, false);

		SwitchBet(true);



		// Rebet is hidden and Bet shown before the request goes out.
		controller.SendRebetRequest(OnError);


	}

	public void InfoBtnPressed()
	{
		UIManager.Instance.OnInfoPressed();
	}

	public void DoubleBtnPressed()
	{

		GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>().SendDoubleRequest(OnError);

	}

	public void OddsPressed()
	{

		Sfs2X.Entities.Data.SFSArray sfsArray = new Sfs2X.Entities.Data.SFSArray();

		// Odds and Evens differ only in the bet code they pass, "O" or "E"; both disable Repeat
		// after sending.
		GameController.Instance.SendBetArrayRequest(1, true, 1, "O", OnError);
		EnablePlayButton(UIManager.ButtonType.REPEAT, false);

	}

	public void EvensPressed()
	{

		Sfs2X.Entities.Data.SFSArray sfsArray = new Sfs2X.Entities.Data.SFSArray();
		GameController.Instance.SendBetArrayRequest(1, true, 1, "E", OnError);

		EnablePlayButton(UIManager.ButtonType.REPEAT, false);

	}


	public void TakeButtonPressed(){

		AllClaimTicket();
		EnablePlayButton(UIManager.ButtonType.TAKE, false);

	}

	public void AllClaimTicket(){

		// The request carries only the command; allClaimTickets is only counted for the log.
		Debug.Log(GameController.Instance.allClaimTickets.Count + " all claim length");
		Sfs2X.Entities.Data.SFSObject sendObj = new Sfs2X.Entities.Data.SFSObject();
		sendObj.PutUtfString("cmd", "claim_today_tickets");
		SFSConnect.Instance.SendExtensionRequest("PRINTER_CLAIM_TODAY_TICKETS", sendObj);
	}

	public void BetBtnPressed()
	{
		// Sends all bets, then disables Clear and Bet so the same bets cannot be sent again from
		// this screen until something re-enables them.
		GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>().SendAllBetRequest(true);

		EnablePlayButton(UIManager.ButtonType.CLEAR, false);
		EnablePlayButton(UIManager.ButtonType.BET, false);
	}


	public void ShowInstructionpanel()
	{
		instructionPanel.gameObject.SetActive(true);
		// Hidden again after 3 seconds through Invoke by name.
		Invoke("hideInstruction", 3);
	}

	void hideInstruction()
	{
		instructionPanel.gameObject.SetActive(false);
	}

	public void UpdateStatusMsg(string msg)
	{

		txtMsg.text = msg;
		// infoTextMsg is optional; Unity's object check skips it when it is unassigned or
		// destroyed.
		if(infoTextMsg)
			infoTextMsg.text = msg;
	}

	void HideMsg()
	{
		txtMsg.text = "";
		infoTextMsg.text = "";
	}

	void OnDestroy()
	{
		// Destroys the win dialog together with this component.
		Destroy(winDialog);
	}


	void ExitGame()

	{
		// Exit closes the game through the header's CloseTripleChance.
		UIManager.Instance.header.GetComponent<Header>().CloseTripleChance();
	}

    void TakeWinAmount(){
	}

	void CancelParticularbet()
	{
	}



	/// <summary>
	/// Moves the highlight under the chip's parent at the chip's local position. As first sibling
	/// it is drawn before the chips, so it appears behind them.
	/// </summary>
	public void SetChipHighLightPos(Transform chip)
	{
		chipHighLight.transform.SetParent(chip.parent);
		chipHighLight.transform.localPosition = chip.localPosition;
		chipHighLight.transform.SetAsFirstSibling();
	}




}
