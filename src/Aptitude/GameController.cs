/*
 * Holds the player's session state (balance, inPlay, bet limits, round timer) on one scene-wide
 * GameController, and runs each round's countdown. A ping callback corrects the timer once per
 * round for network lag, or tears the session down to the login and retry screens when lag exceeds
 * five seconds. The countdown coroutine ticks gameTime down each second and fires per-game cues at
 * fixed seconds: sounds, the five-second clear, and at ten seconds closing playstatus, disabling
 * the UI and submitting bets. DisableUI locks each game type's buttons, and Start fills the
 * section slot lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using UnityEngine.UI;

namespace Aptitude {
    public partial class GameController : MonoBehaviour {

        /// <summary>
        /// Cache behind Instance.
        /// </summary>
        static GameController gameController;
        public int balance { get; set; }
        public string userName { get; set; }
        public int inPlay { get; set; }
        public int tripleBetTabIndex { get; set; }
        public bool powerSpinMode { get; set; }
        public string lastResponse { get; set; }

        /// <summary>
        /// Searched lazily with FindObjectOfType and cached. Unity's null check also treats a
        /// destroyed object as null, which triggers a new search, and a scene with no
        /// GameController returns null.
        /// </summary>
        public static GameController Instance {
            get {
                if (gameController == null) {
                    gameController = (GameController)FindObjectOfType(typeof(GameController));
                }
                return gameController;
            }
        }

        /// <summary>
        /// True while bets may still change. It is read by the random-bet and clear paths and set
        /// false once ten seconds or fewer remain.
        /// </summary>
        bool playstatus;
        GameManager gameMan;
        public AudioSource wheelSpinSound;
        public GameObject[] notResBtns;
        public Text HandIDTxt;

        /// <summary>
        /// Per-bet ceilings chosen by seat length (1, 2 or 3 digits) in SendRandomBetRequest.
        /// </summary>
        public int singleBetLimit;
        public int doubleBetLimit;
        public int tripleBetLimit;
        public int powerSpinValue;

        public GameObject alertBox;
        public Text alertMsgTxt;

        private float timer;
        /// <summary>
        /// Seconds left in the round. It is reduced by the countdown, lag correction and minimize
        /// correction, and UpdateGameTimer never lets it go below zero.
        /// </summary>
        private int gameTime = 0;
        /// <summary>
        /// Ensures lag is taken off at most once until this is set back to false.
        /// </summary>
        private bool lagProcessed = false;
        private bool gameStarted = false;
        private bool wheelAnimToggle;

        /// <summary>
        /// Subscribes to ping results in Awake, so lag arriving before Start is already handled.
        /// </summary>
        void Awake() {
            SFSConnect.Instance.onPingPong += OnPingPong;
        }

        // Use this for initialization
        void Start() {
            // Stops the device from dimming or sleeping during a round.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            // GameManager is needed by DisableUI for the JJ and LC12 lockouts.
            gameMan = GameObject.Find("Canvas").GetComponent<GameManager>();
            wheelSpinSound.Stop();

            //initialize section bet table items
            InitSec1BetSlots();
            InitSec2BetSlots();
            InitSec3BetSlots();
            InitSec4BetSlots();
        }

        //RT
        private void InitSec1BetSlots() {
            // Section 1 has 10 one-digit slots, "0" to "9".
            for (int i = 0; i < 10; i++) {
                section1Slots.Add(i.ToString());
            }
        }

        private void InitSec2BetSlots() {
            // Section 2 has 100 zero-padded slots, "00" to "99".
            for (int i = 0; i < 100; i++) {
                section2Slots.Add(i.ToString("D2"));
            }
        }

        private void InitSec3BetSlots() {
            // Section 3 has 1000 slots, "000" to "999".
            for (int i = 0; i < 1000; i++) {
                section3Slots.Add(i.ToString("D3"));
            }
        }

        /// <summary>
        /// Section 4 has 12 slots: "00" to "03", "10" to "13" and "20" to "23".
        /// </summary>
        private void InitSec4BetSlots() {
            for (int i = 0; i < 4; i++) {
                section4Slots.Add(i.ToString("D2"));
            }
            for (int i = 10; i < 14; i++) {
                section4Slots.Add(i.ToString("D2"));
            }
            for (int i = 20; i < 24; i++) {
                section4Slots.Add(i.ToString("D2"));
            }
        }

        /// <summary>
        /// Removing first keeps at most one subscription, so calling this twice does not deliver
        /// each response twice.
        /// </summary>
        public void AddListener() {
            RemoveListener();
            SFSConnect.Instance.onExtensionResponse += OnExtensionResponse;
        }

        public void RemoveListener() {
            SFSConnect.Instance.onExtensionResponse -= OnExtensionResponse;
        }

        /// <summary>
        /// Converts the ping from milliseconds to seconds and rounds up. For example, 2300 ms gives
        /// 3, so gameTime 40 becomes 37.
        /// </summary>
        public void OnPingPong(int lagValue) {
            if (gameTime > 0 && !lagProcessed) {
                float lag = lagValue / 1000f;
                // If rounding up would use all remaining time, nothing happens and lagProcessed
                // stays false, so a later ping can still apply.
                if (gameTime - Mathf.CeilToInt(lag) > 0) {
                    // Over five seconds of lag (for example 6200 ms) ends the session instead of
                    // shortening the timer.
                    if (lag > 5) {
                        Debug.Log("Lag greater than 5 secs");
                        // The same teardown as SlowConnStopGame. The listener is removed first so
                        // no response lands during the reset, and the retry panel and alert are
                        // then shown.
                        RemoveListener();
                        ClearHistory();

                        Clear(false);
                        StopGame();
                        StopAllCoroutines();
                        Reset();
                        SFSConnect.Instance.CancelInvoke();
                        UIManager.Instance.EnableHeader(false);
                        UIManager.Instance.RestLoginAndLobby(true, false);
                        UIManager.Instance.frontPanel.SetActive(true);
                        UIManager.Instance.retryConPanel.SetActive(true);
                        UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("Unable to connect server...");
                        UIManager.Instance.alertDialog.GetComponent<AlertDialog>().ButtonEnable(true);
                        UIManager.Instance.alertDialog.SetActive(true);
                    } else {
                        gameTime -= Mathf.CeilToInt(lag);
                    }
                    // Set in both branches, so either the subtraction or the teardown happens only
                    // once.
                    lagProcessed = true;
                }
            }
        }

        //start countdown
        public IEnumerator StartCountdown() {
            print("***StartCountdown***");

            // Ticks once per second until the time runs out or gameStarted is cleared. The ==
            // checks fire only on a tick that lands exactly on that value, so a jump past it from
            // lag or minimize correction skips that step.
            while (gameTime > 0 && gameStarted) {
                yield return new WaitForSeconds(1);
                // Subtracts before the display update, so the first value shown is one less than
                // the starting time.
                UpdateGameTimer(1);
                GameUI.Instance.UpdateTimer(gameTime);
                // The 30-second sound plays only in RT2.
                if (gameTime == 30 && (UIManager.Instance.gameType == UIManager.GameType.RT2)) {
                    AudioManager.Instance.PlayEffects(AudioManager.Effects.SEC30);
                }
                switch (UIManager.Instance.gameType) {
                    case UIManager.GameType.RT1:
                    case UIManager.GameType.RT2:
                    case UIManager.GameType.RT3:
                    case UIManager.GameType.GameS2W:
                        break;
                    default:
                        // The 15-second last-chance cue is skipped for the RT types and GameS2W.
                        if (gameTime == 15) {
                            AudioManager.Instance.PlayEffects(AudioManager.Effects.FINAL_CHANCE);
                            UIManager.Instance.UpdateStatusMsg(Constants.LAST_CHANCE);
                            UIManager.Instance.Blink();
                        }
                        break;
                }
                switch (UIManager.Instance.gameType) {
                    case UIManager.GameType.RT1:
                    case UIManager.GameType.RT2:
                    case UIManager.GameType.RT3:
                    case UIManager.GameType.GameS2W:
                        break;
                    case UIManager.GameType.GameJJ:
                        // At five seconds JJ requests the joker result and stops the wheel tweens
                        // instead of clearing.
                        if (gameTime == 5) {
                            UIManager.Instance.GetJokerResult("");
                            UIManager.Instance.wheel.GetComponent<WheelJJ>().CancelTweens();
                        }
                        break;
                    default:
                        if (gameTime == 5) {
                            // The other types clear with betClr true. For S2W2 and LC12 this
                            // zeroes inPlay without a refund, while TRIPLE_CHANCE and
                            // DOUBLE_CHANCE still refund.
                            SendClearRequest(true);
                        }
                        break;
                }
                switch (UIManager.Instance.gameType) {
                    case UIManager.GameType.GameJJ:
                        if (gameTime == 2) {
                            UIManager.Instance.OpenPanel(true);
                        }
                        break;
                }

                // Betting stays closed on every tick from ten down. The lockout and submission
                // below run only on the tick where gameTime equals ten.
                if (gameTime <= 10) { //10 seconds left
                    playstatus = false;
                    if (gameTime == 10) { //10 seconds left
                        DisableUI();
                        switch (UIManager.Instance.gameType) {
                            case UIManager.GameType.RT1:
                            case UIManager.GameType.RT3:
                            case UIManager.GameType.GameS2W:
                                // RT1, RT3 and GameS2W submit only when betting is allowed and
                                // there is at least one bet, then lock the bet, clear and remove
                                // buttons.
                                if (allowBetting) {
                                    if (seatBetDict.Count > 0 || groupBetDict.Count > 0) {
                                        SendAllBetRequest(true);
                                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
                                    }
                                }
                                break;
                            case UIManager.GameType.RT2: //oneclick bet rt 2 games
                            case UIManager.GameType.DOUBLE_CHANCE:
                            case UIManager.GameType.TRIPLE_CHANCE:
                            case UIManager.GameType.GameJJ:
                                // These types submit unconditionally, relying on betSent to stop a
                                // repeat. S2W2 and LC12 are in neither list, so they submit
                                // nothing here.
                                SendAllBetRequest(false);
                                break;
                        }
                    }
                }

                if (gameTime <= 0) {
                    UIManager.Instance.EnableTimedButtons(false);
                    // A positive unclaimed amount hides the timer after the round.
                    if (unClaimedAmount > 0) {
                        hideTimer = true;
                    } 
                    else {
                        hideTimer = false;
                    }
                    // Ends the loop even if the coroutine is not stopped.
                    gameStarted = false;
                }
            }
        }

        /// <summary>
        /// The same teardown as the five-second-lag path, for callers outside the ping handler.
        /// </summary>
        public void SlowConnStopGame() {
            RemoveListener();
            ClearHistory();

            Clear(false);
            StopGame();
            StopAllCoroutines();
            Reset();
            SFSConnect.Instance.CancelInvoke();
            UIManager.Instance.EnableHeader(false);
            UIManager.Instance.RestLoginAndLobby(true, false);
            UIManager.Instance.frontPanel.SetActive(true);
            UIManager.Instance.retryConPanel.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("Unable to connect server...");
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().ButtonEnable(true);
            UIManager.Instance.alertDialog.SetActive(true);
        }

        /// <summary>
        /// Subtracts and clamps at zero. For example, gameTime 3 and sec 5 gives 0.
        /// </summary>
        private void UpdateGameTimer(int sec) {
            lock (lock_) {
                gameTime -= sec;
                if(gameTime < 0) {
                    gameTime = 0;
                }
            }
        }

        /// <summary>
        /// Read at ten seconds to decide whether RT1, RT3 and GameS2W submit.
        /// </summary>
        public bool allowBetting;
        public bool betClaimed;
        public float unClaimedAmount;
        public bool hideTimer;
        public int unclaimedBetInplay;
        [HideInInspector]
        public string nextSpinHis;
        [HideInInspector]
        public string ticketID;
        Coroutine counterCoroutine;

        /// <summary>
        /// Gate for SendAllBetRequest. Once true, further submissions are refused until it is set
        /// back to false.
        /// </summary>
        public bool betSent;

        IEnumerator startTimerCo;

        public string spinID;
        IEnumerator waitForGame;
        DateTime requesTime, responceTime;

        /// <summary>
        /// Closes betting and disables the controls for the current game type. Only the trays are
        /// closed when no game view is loaded.
        /// </summary>
        void DisableUI() {
            playstatus = false;

            UIManager.Instance.CloseActiveTrays();
            GameObject game = UIManager.Instance.game;

            if (game != null) {
                // Tells the UI that betting is closed.
                GameUI.Instance.UpdateMsg(playstatus);
                switch (UIManager.Instance.gameType) {
                    case UIManager.GameType.TRIPLE_CHANCE:
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_MORE_BET);
                        game.GetComponent<Game>().infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
                        UIManager.Instance.RemoveMode = false;
                        break;

                    case UIManager.GameType.GameS2W2:
                    case UIManager.GameType.GameS2W:
                        UIManager.Instance.OnCloseInfoDialog();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.ODDS, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.LOWER, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.HIGHER, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.EVENS, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                        break;

                    case UIManager.GameType.DOUBLE_CHANCE:
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_MORE_BET);
                        game.GetComponent<GameDCPrint>().infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
                        UIManager.Instance.RemoveMode = false;
                        break;

                    case UIManager.GameType.GameJJ:
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_MORE_BET);
                        game.GetComponent<GameJoker>().infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
                        UIManager.Instance.OnCloseInfoDialog();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        // JJ also disables play through GameManager and switches the play and win
                        // sprite, so it needs the GameManager found in Start.
                        gameMan.DisablePlay(true);
                        UIManager.Instance.game.GetComponent<GameJoker>().SwitchSpritePlayWin(false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
                        UIManager.Instance.game.GetComponent<GameJoker>().RemoveMode = false;
                        UIManager.Instance.RemoveMode = false;
                        break;

                    case UIManager.GameType.RT1: //RT game
                        game.GetComponent<GameR>().WinNumber.text = "";
                        // An alpha of 0 makes the power-spin image transparent.
                        game.GetComponent<GameR>().powerspinImage.GetComponent<Image>().color = new Color(255, 255, 255, 0);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        break;
                    case UIManager.GameType.RT2: //RT game
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_MORE_BET_2);
                        game.GetComponent<GameR2>().powerspinImage.GetComponent<Image>().color = new Color(255, 255, 255, 0);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        break;
                    case UIManager.GameType.RT3:
                        // RT3 also stops its bet button animation and win glow before its buttons
                        // are locked.
                        UIManager.Instance.game.GetComponent<GameR3>().DisableBetButtonAnim();
                        game.GetComponent<GameR3>().WinNumber.text = "";
                        game.GetComponent<GameR3>().powerspinImage.GetComponent<Image>().color = new Color(255, 255, 255, 0);
                        game.GetComponent<GameR3>().DisableWinButtonGlow();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        break;

                    case UIManager.GameType.LC12:
                        UIManager.Instance.OnCloseInfoDialog();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                        // LC12 locks play through GameManager and hides the win label as well.
                        gameMan.DisablePlay(true);
                        game.GetComponent<GameLC12>().SwitchSpritePlayWin(false);
                        UIManager.Instance.EnableWinLabel(false);
                        break;
                }
            }
        }

        /// <summary>
        /// Used by the focus and pause handlers. focusCounter must reach 2 before any time-away
        /// correction runs.
        /// </summary>
        int focusCounter, pauseCounter;
        DateTime lastMinimize;
        double minimizedSeconds;
    }
}
