/*
 * Routes per-round display updates (user name, balance, room id, countdown, chips in play,
 * betting-open state and bet blockers) to whichever game table is currently shown. Each update
 * method switches on UIManager.Instance.gameType and reads the matching component from
 * UIManager.Instance.game, but only while that object exists and is activeSelf; otherwise the
 * looked-up widget stays null and most writes are skipped. Start publishes the static instance and
 * resolves the GameController, which the button handlers and some timer and message paths read.
 * Nothing can be used through Instance until Start has run.
 */
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Core;

namespace Aptitude
{
    /// <summary>
    /// GameUI itself owns only the two top-level labels below. Every room label, timer, blocker and
    /// panel it writes belongs to the component that gameType selects on UIManager.Instance.game.
    /// </summary>
    public class GameUI : MonoBehaviour
    {
        /// <summary>
        /// Assigned in the Inspector and written only by UpdateUserName.
        /// </summary>
        public Text txtUserName;
        /// <summary>
        /// Assigned in the Inspector. UpdateBalance writes it and sends the same text to UIManager.
        /// </summary>
        public Text txtBalance;

        /// <summary>
        /// Set in Start. The two button handlers, the RT1 and RT3 timer paths and the RT1 message
        /// path read it, so calling them before Start throws a NullReferenceException.
        /// </summary>
        GameController gameController;

        /// <summary>
        /// Assigned in Start, so it stays null until then. If several GameUI components exist, the
        /// one whose Start runs last is the one exposed.
        /// </summary>
        private static GameUI instance;

        //Get the static instance.. needed by other monobehaviours in responding to the GameUI events..
        public static GameUI Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Start runs after the Awake of objects loaded with this one, so a script that reads
        /// GameUI.Instance in its own Awake gets null.
        /// </summary>
        private void Start()
        {

            // Published before the camera lookup, so Instance is set even if that lookup throws.
            instance = this;

            // Matches the exact object name "Main Camera". If no active object has that name, Find
            // returns null and GetComponent throws.
            gameController = GameObject.Find("Main Camera").GetComponent<GameController>();
        }
        //Called when the disconnect button is clicked
        public void OnDisconnectButtonClick()
        {

            // Only forwards to GameController. No label or blocker is changed here.
            gameController.Disconnect();
        }
        public void OnClearButtonClick()
        {

            // Forwards with the flag false and changes no UI state itself.
            gameController.SendClearRequest(false);
        }

        public void UpdateUserName(string name)
        {
            // The string is shown exactly as given, with no formatting or tagging.
            txtUserName.text = name;
        }

        //Updates the user balance
        public void UpdateBalance(int bal)
        {

            // Convert.ToString on an int formats with the current culture, just as bal.ToString()
            // would, so -50 shows as "-50".
            txtBalance.text = System.Convert.ToString(bal);
            // The same text goes to UIManager so its balance display matches this label.
            UIManager.Instance.UpdateGameBalance(System.Convert.ToString(bal));

        }
        /// <summary>
        /// Works in two passes: the first switch builds a display id by inserting a two-letter tag
        /// for the game type, and the second writes it to the room label of the active table
        /// component.
        /// </summary>
        public void UpdateRoomID(string roomid)
        {

            // The id is split at halfLength = Length / 2 and the tag goes between the halves. For
            // the odd length "12345", halfLength is 2, which gives "12" + "TC" + "345" =
            // "12TC345". For "1234" the result is "12TC34".
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:
                    // Ids of length 0 or 1 take the tag at the end instead, so "7" becomes "7TC"
                    // and "" becomes "TC".
                    if (roomid.Length >= 2)
                    {
                        int halfLength = roomid.Length / 2;
                        string leftHalf = roomid.Substring(0, halfLength);
                        string rightHalf = roomid.Substring(halfLength, roomid.Length - halfLength);
                        roomid = leftHalf + "TC" + rightHalf;
                    }
                    else roomid += "TC";
                    break;
                // GameS2W and GameS2W2 both use the tag "SW", so an id looks the same on either
                // table.
                case UIManager.GameType.GameS2W:
                    if (roomid.Length >= 2)
                    {
                        int halfLength = roomid.Length / 2;
                        string leftHalf = roomid.Substring(0, halfLength);
                        string rightHalf = roomid.Substring(halfLength, roomid.Length - halfLength);
                        roomid = leftHalf + "SW" + rightHalf;
                    }
                    else roomid += "SW";
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    if (roomid.Length >= 2)
                    {
                        int halfLength = roomid.Length / 2;
                        string leftHalf = roomid.Substring(0, halfLength);
                        string rightHalf = roomid.Substring(halfLength, roomid.Length - halfLength);
                        roomid = leftHalf + "DC" + rightHalf;
                    }
                    else roomid += "DC";
                    break;
                case UIManager.GameType.GameJJ:
                    if (roomid.Length >= 2)
                    {
                        int halfLength = roomid.Length / 2;
                        string leftHalf = roomid.Substring(0, halfLength);
                        string rightHalf = roomid.Substring(halfLength, roomid.Length - halfLength);
                        roomid = leftHalf + "JJ" + rightHalf;
                    }
                    else roomid += "JJ";
                    break;
                // RT1, RT2 and RT3 share one branch that inserts no tag. Splitting the id and
                // joining it again gives back the same string, so these tables show the id
                // unchanged.
                case UIManager.GameType.RT1:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT3:
                    if (roomid.Length >= 2)
                    {
                        int halfLength = roomid.Length / 2;
                        string leftHalf = roomid.Substring(0, halfLength);
                        string rightHalf = roomid.Substring(halfLength, roomid.Length - halfLength);
                        roomid = leftHalf + rightHalf;
                    }
                    else roomid = roomid ?? "";
                    break;
                case UIManager.GameType.GameS2W2:
                    if (roomid.Length >= 2)
                    {
                        int halfLength = roomid.Length / 2;
                        string leftHalf = roomid.Substring(0, halfLength);
                        string rightHalf = roomid.Substring(halfLength, roomid.Length - halfLength);
                        roomid = leftHalf + "SW" + rightHalf;
                    }
                    else roomid += "SW";
                    break;
                // LC12 uses the tag "LC" and writes its label right here, because the second
                // switch has no LC12 case.
                case UIManager.GameType.LC12:
                    if (roomid.Length >= 2)
                    {
                        int halfLength = roomid.Length / 2;
                        string leftHalf = roomid.Substring(0, halfLength);
                        string rightHalf = roomid.Substring(halfLength, roomid.Length - halfLength);
                        roomid = leftHalf + "LC" + rightHalf;
                    }
                    else roomid += "LC";

                    // Writes only while the game object exists and is active. Otherwise the built
                    // id is dropped.
                    if (UIManager.Instance.game != null && UIManager.Instance.game.activeSelf)
                        UIManager.Instance.game.GetComponent<GameLC12>().txtRoomID.text = roomid;
                    break;
                // Any other game type keeps the id unchanged, and the second switch writes nothing
                // for it.
                default:
                    break;
            }

            // Each case expects the active game object to carry the named component. If it does
            // not, GetComponent returns null and the txtRoomID access throws.
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:
                    if (UIManager.Instance.game != null && UIManager.Instance.game.activeSelf)
                        UIManager.Instance.game.GetComponent<Game>().txtRoomID.text = roomid;
                    break;
                case UIManager.GameType.GameS2W:
                    if (UIManager.Instance.game != null && UIManager.Instance.game.activeSelf)
                        UIManager.Instance.game.GetComponent<GameSpinPrint>().txtRoomID.text = roomid;
                    break;
                case UIManager.GameType.GameS2W2:
                    if (UIManager.Instance.game != null && UIManager.Instance.game.activeSelf)
                        UIManager.Instance.game.GetComponent<GameSpin2>().txtRoomID.text = roomid;
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    if (UIManager.Instance.game != null && UIManager.Instance.game.activeSelf)
                        UIManager.Instance.game.GetComponent<GameDCPrint>().txtRoomID.text = roomid;
                    break;
                case UIManager.GameType.GameJJ:
                    if (UIManager.Instance.game != null && UIManager.Instance.game.activeSelf)
                        UIManager.Instance.game.GetComponent<GameJoker>().txtRoomID.text = roomid;
                    break;
                case UIManager.GameType.RT1:
                    if (UIManager.Instance.game != null && UIManager.Instance.game.activeSelf)
                        UIManager.Instance.game.GetComponent<GameR>().txtRoomID.text = roomid;
                    break;
                case UIManager.GameType.RT2:
                    if (UIManager.Instance.game != null && UIManager.Instance.game.activeSelf)
                        UIManager.Instance.game.GetComponent<GameR2>().txtRoomID.text = roomid;
                    break;
                case UIManager.GameType.RT3:
                    if (UIManager.Instance.game != null && UIManager.Instance.game.activeSelf)
                        UIManager.Instance.game.GetComponent<GameR3>().txtRoomID.text = roomid;
                    break;
                default:
                    break;
            }
        }
        //Updates the Timer
        public void UpdateTimer(int sec)
        {
            Text txtTimer;
            string minutes, seconds;
            // sec is the count shown on the table. Each case formats it its own way, and most also
            // recolor by thresholds. A game type with no case is ignored.
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:
                    // The label is looked up only while the table exists and is active, so a
                    // hidden or missing table skips the whole update.
                    txtTimer = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<Game>().txtTimer : null;
                    if (txtTimer != null)
                    {
                        // "D2" pads to at least two digits: 7 becomes "07", while 120 stays "120".
                        txtTimer.text = sec.ToString("D2");
                        // The order of the tests matters. Values 6..15 get orange, 5 and below
                        // (including negatives) get red, 16..90 get pale yellow, and anything
                        // above 90 keeps its current color.
                        if (sec <= 15 && sec > 5)
                            txtTimer.color = new Color32(255, 157, 06, 255);
                        else if (sec <= 5)
                            txtTimer.color = new Color32(255, 0, 0, 255);
                        else if (sec <= 90)
                            txtTimer.color = new Color32(232, 232, 64, 255);
                    }
                    break;
                case UIManager.GameType.GameS2W:
                    txtTimer = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameSpinPrint>().txtTimer : null;
                    if (txtTimer != null)
                    {
                        // sec / 60 is integer division before Mathf.Floor, so Floor only converts
                        // the value to float. For 125 this gives "02" and "05", shown as "02:05".
                        minutes = Mathf.Floor(sec / 60).ToString("00");
                        seconds = Mathf.Floor(sec % 60).ToString("00");
                        txtTimer.text = minutes + ":" + seconds;
                    }
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    txtTimer = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameDCPrint>().txtTimer : null;
                    if (txtTimer != null)
                    {
                        minutes = Mathf.Floor(sec / 60).ToString("00");
                        seconds = Mathf.Floor(sec % 60).ToString("00");
                        txtTimer.text = minutes + ":" + seconds;
                        // The bar receives the elapsed share of a 180-second round. sec 45 gives
                        // 135 / 180 = 0.75, and sec 180 gives 0. Values above 180 give a negative
                        // share.
                        float elapsed = (180 - sec);
                        UIManager.Instance.game.GetComponent<GameDCPrint>().UpdateTimerBar(elapsed / 180);
                        // The text color and timerBg change together. 6..15 are yellow, 5 and
                        // below are red, and 16..180 show white text on a green background. Above
                        // 180 neither color changes.
                        if (sec <= 15 && sec > 5)
                        {
                            txtTimer.color = Color.yellow;
                            UIManager.Instance.game.GetComponent<GameDCPrint>().timerBg.color = Color.yellow;
                        }
                        else if (sec <= 5)
                        {
                            txtTimer.color = Color.red;
                            UIManager.Instance.game.GetComponent<GameDCPrint>().timerBg.color = Color.red;
                        }
                        else if (sec <= 180)
                        {
                            txtTimer.color = Color.white;
                            UIManager.Instance.game.GetComponent<GameDCPrint>().timerBg.color = Color.green;
                        }
                    }
                    break;
                case UIManager.GameType.GameJJ:
                    txtTimer = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameJoker>().txtTimer : null;
                    if (txtTimer != null)
                    {
                        // Colors are set before the text. 16..90 are green and values above 90
                        // keep their current color.
                        if (sec <= 15 && sec > 5)
                        {
                            txtTimer.color = Color.yellow;
                        }
                        else if (sec <= 5)
                        {
                            txtTimer.color = Color.red;
                        }
                        else if (sec <= 90)
                        {
                            txtTimer.color = Color.green;
                        }
                        txtTimer.text = sec.ToString("D2");
                        // The raw second count, not a fraction, goes to the joker table's image
                        // timer.
                        UIManager.Instance.game.GetComponent<GameJoker>().UpdateImageTimer(sec);
                    }
                    break;
                case UIManager.GameType.RT1:
                    txtTimer = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameR>().TimerTxt : null;
                    // When hideTimer is set, the whole RT1 update is skipped, including the blink,
                    // so the label keeps its last value.
                    if (!gameController.hideTimer)
                    {
                        // The blink is enabled only on the tick where sec is exactly 16. If that
                        // value is never passed in, it is not started from here.
                        if (sec == 16 && txtTimer != null)
                        {
                            UIManager.Instance.game.GetComponent<GameR>().EnableTimerBlink();
                        }
                        if (txtTimer != null)
                        {
                            // Plain ToString adds no padding, so 7 shows as "7".
                            txtTimer.text = sec.ToString();
                            UIManager.Instance.game.GetComponent<GameR>().TimerProgress(sec);
                        }
                    }


                    break;
                case UIManager.GameType.RT2:
                    txtTimer = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameR2>().TimerTxt : null;
                    // RT2 ignores hideTimer. The timer image is colored even when the text label
                    // is missing.
                    Image timerImage = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameR2>().TimerImage : null;
                    if (timerImage != null)
                    {
                        // 11..20 are yellow, 10 and below are red, and 21..90 are green, each at
                        // alpha 160 of 255. Above 90 the color is left alone.
                        if (sec <= 20 && sec > 10)
                        {
                            timerImage.color = new Color32(255, 255, 00, 160);
                        }
                        else if (sec <= 10)
                        {
                            timerImage.color = new Color32(255, 0, 0, 160);
                        }
                        else if (sec <= 90)
                        {
                            timerImage.color = new Color32(0, 255, 0, 160);
                        }
                    }
                    if (txtTimer != null)
                    {
                        txtTimer.text = sec.ToString();

                        UIManager.Instance.game.GetComponent<GameR2>().TimerProgress(sec);

                    }
                    break;
                case UIManager.GameType.RT3:
                    txtTimer = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameR3>().TimerTxt : null;
                    // RT3 needs both hideTimer to be false and the label to be found before
                    // anything changes.
                    if (!gameController.hideTimer && txtTimer != null)
                    {
                        // As on RT1, the blink starts only when sec is exactly 16.
                        if (sec == 16)
                        {
                            UIManager.Instance.game.GetComponent<GameR3>().EnableTimerBlink();
                        }
                        // The "0" format does not pad, and the separator has spaces. 65 shows as
                        // "1 : 5" and 600 shows as "10 : 0".
                        minutes = Mathf.Floor(sec / 60).ToString("0");
                        seconds = Mathf.Floor(sec % 60).ToString("0");
                        txtTimer.text = minutes + " : " + seconds;
                        UIManager.Instance.game.GetComponent<GameR3>().TimerProgress(sec);
                    }

                    break;
                case UIManager.GameType.GameS2W2:
                    txtTimer = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameSpin2>().txtTimer : null;
                    if (txtTimer != null)
                    {
                        txtTimer.text = sec.ToString();

                        // The bar receives the remaining share of 103 seconds, the opposite
                        // direction to DOUBLE_CHANCE's elapsed share. 51 gives about 0.495, and
                        // values above 103 give more than 1.
                        UIManager.Instance.game.GetComponent<GameSpin2>().UpdateTimerBar((float)sec / 103f);
                    }
                    break;
                case UIManager.GameType.LC12:
                    txtTimer = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameLC12>().txtTimer : null;
                    if (txtTimer != null)
                    {
                        // Same mm:ss formatting as GameS2W: 125 shows as "02:05".
                        minutes = Mathf.Floor(sec / 60).ToString("00");
                        seconds = Mathf.Floor(sec % 60).ToString("00");
                        txtTimer.text = minutes + ":" + seconds;
                        // No upper bound here: every value above 15 takes the final color, unlike
                        // the 90 or 180 caps in other cases.
                        if (sec <= 15 && sec > 5)
                        {
                            txtTimer.color = Color.yellow;
                        }
                        else if (sec <= 5)
                        {
                            txtTimer.color = Color.red;
                        }
                        else
                        {
                            txtTimer.color = new Color(0, 255, 255, 255);
                        }
                    }
                    break;

            }
        }

        //Updates the total chips placed by the user
        public void UpdateInPlayChips(int inp)
        {
            Text txtInPlay;
            // Each case writes the total as a plain integer string to the active table's in-play
            // label. A missing or inactive table, or an unlisted game type, is skipped.
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:
                    txtInPlay = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<Game>().txtInPlay : null;
                    if (txtInPlay != null)
                        txtInPlay.text = System.Convert.ToString(inp);
                    break;
                case UIManager.GameType.GameS2W:

                    txtInPlay = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameSpinPrint>().txtInPlay : null;
                    if (txtInPlay != null)
                        txtInPlay.text = System.Convert.ToString(inp);
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:

                    txtInPlay = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameDCPrint>().txtInPlay : null;
                    if (txtInPlay != null)
                        txtInPlay.text = System.Convert.ToString(inp);
                    break;
                case UIManager.GameType.GameJJ:
                    // The joker table shows the same total on two labels, each looked up and
                    // checked on its own.
                    txtInPlay = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameJoker>().txtInPlay0 : null;
                    Text txtInPlay1 = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameJoker>().txtInPlay1 : null;
                    if (txtInPlay != null)
                        txtInPlay.text = System.Convert.ToString(inp);
                    // Unity's bool conversion on an Object is false for null or a destroyed
                    // object, so this acts as a null check.
                    if (txtInPlay1)
                        txtInPlay1.text = System.Convert.ToString(inp);
                    break;
                case UIManager.GameType.RT1:
                    txtInPlay = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameR>().txtInPlay : null;
                    if (txtInPlay != null)
                        txtInPlay.text = System.Convert.ToString(inp);
                    break;
                case UIManager.GameType.RT2:
                    txtInPlay = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameR2>().txtInPlay : null;
                    if (txtInPlay != null)
                        txtInPlay.text = System.Convert.ToString(inp);
                    break;
                case UIManager.GameType.RT3:
                    txtInPlay = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameR3>().txtInPlay : null;
                    if (txtInPlay != null)
                        txtInPlay.text = System.Convert.ToString(inp);
                    break;
                case UIManager.GameType.GameS2W2:
                    txtInPlay = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameSpin2>().txtInPlay : null;
                    if (txtInPlay != null)
                        txtInPlay.text = System.Convert.ToString(inp);
                    break;
                case UIManager.GameType.LC12:
                    txtInPlay = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameLC12>().txtInPlay : null;
                    if (txtInPlay != null)
                        txtInPlay.text = System.Convert.ToString(inp);
                    break;

            }
        }
        //Updates the Message Status.. boolean, true for "Place your chips", false for "No More play"..
        public void UpdateMsg(bool betsOpen)
        {

            // Logs every call, whatever the game type.
            Debug.Log("UpdateMsg: " + betsOpen);
            // Per game type, this sets the status text, plays a sound and toggles the blockers
            // that cover the table. The Blink after the switch then runs for every type.
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:

                    // A switch block is one scope, so txtTimer, BtnbBlocker and BtnbBlocker2
                    // declared here are also used by later cases. Those cases assign them before
                    // reading, and moving or removing this case means moving the declarations with
                    // it.
                    Text txtTimer = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<Game>().txtTimer : null;
                    Image BtnbBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<Game>().ButtonBlocker : null;
                    Image BtnbBlocker2 = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<Game>().ButtonBlocker2 : null;
                    // Both constants come from Constants and are picked only by betsOpen.
                    UIManager.Instance.UpdateStatusMsg(betsOpen ? Constants.PLACE_YOUR_CHIPS : Constants.NO_MORE_PLAY);
                    if (!betsOpen)
                    {
                        // Both blockers and the timer color change only when the timer label was
                        // found.
                        if (txtTimer != null)
                        {
                            txtTimer.color = Color.red;
                            BtnbBlocker.gameObject.SetActive(true);
                            BtnbBlocker2.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        // On opening, this case plays PLACE_BET and blinks here, and the Blink at
                        // the end of the method runs again, so TRIPLE_CHANCE blinks twice per
                        // opening.
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.PLACE_BET);
                        UIManager.Instance.Blink();
                        if (txtTimer != null)
                        {
                            txtTimer.color = new Color32(244, 208, 16, 255);
                            BtnbBlocker.gameObject.SetActive(false);
                            BtnbBlocker2.gameObject.SetActive(false);
                        }


                    }
                    break;
                case UIManager.GameType.GameS2W:
                    Image BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameSpinPrint>().ButtonBlocker : null;
                    // GameS2W shows YOUR_MIN_BET while open and clears the status to an empty
                    // string when closed.
                    UIManager.Instance.UpdateStatusMsg(betsOpen ? Constants.YOUR_MIN_BET : "");
                    if (!betsOpen)
                    {
                        if (BtnBlocker != null)
                            BtnBlocker.gameObject.SetActive(true);
                    }
                    else
                    {
                        UIManager.Instance.Blink();
                        if (BtnBlocker != null)
                            BtnBlocker.gameObject.SetActive(false);
                    }
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    // Reuses the blocker variables declared in earlier cases and assigns them
                    // fresh for this table.
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameDCPrint>().ButtonBlocker : null;
                    BtnbBlocker2 = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameDCPrint>().ButtonBlocker2 : null;
                    UIManager.Instance.UpdateStatusMsg(betsOpen ? Constants.PLACE_YOUR_CHIPS : Constants.NO_MORE_PLAY);
                    if (!betsOpen)
                    {
                        if (BtnBlocker != null)
                        {
                            // timerBg turns red on close and green on open, matching the colors
                            // UpdateTimer uses for this table.
                            UIManager.Instance.game.GetComponent<GameDCPrint>().timerBg.color = Color.red;
                            BtnBlocker.gameObject.SetActive(true);
                            BtnbBlocker2.gameObject.SetActive(true);
                        }
                        // Logged whether or not the blocker was found.
                        Debug.Log("blocker active: ");
                    }
                    else
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.PLACE_BET);
                        if (BtnBlocker != null)
                        {
                            UIManager.Instance.game.GetComponent<GameDCPrint>().timerBg.color = Color.green;
                            BtnBlocker.gameObject.SetActive(false);
                            BtnbBlocker2.gameObject.SetActive(false);
                        }
                    }
                    break;
                case UIManager.GameType.GameJJ:
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameJoker>().ButtonBlocker : null;
                    BtnbBlocker2 = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameJoker>().ButtonBlocker2 : null;
                    UIManager.Instance.UpdateStatusMsg(betsOpen ? Constants.PLACE_YOUR_CHIPS : Constants.NO_MORE_PLAY);
                    if (!betsOpen)
                    {
                        if (BtnBlocker != null)
                        {
                            BtnBlocker.gameObject.SetActive(true);
                            BtnbBlocker2.gameObject.SetActive(true);
                        }

                    }
                    else
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.PLACE_BET);
                        if (BtnBlocker != null)
                        {
                            BtnBlocker.gameObject.SetActive(false);
                            BtnbBlocker2.gameObject.SetActive(false);
                        }
                    }
                    break;
                case UIManager.GameType.RT1:
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameR>().ButtonBlocker : null;
                    //The status message is shown only while the flag "allowBetting" is set
                    if (gameController.allowBetting)
                    {
                        // While allowBetting is false, the RT1 status text is left as it was, but
                        // the blocker below is still toggled.
                        UIManager.Instance.UpdateStatusMsg(betsOpen ? Constants.YOUR_MIN_BET : "");
                    }
                    if (!betsOpen)
                    {
                        if (BtnBlocker != null)
                            BtnBlocker.gameObject.SetActive(true);
                    }
                    else
                    {
                        if (BtnBlocker != null)
                            BtnBlocker.gameObject.SetActive(false);
                    }
                    break;
                case UIManager.GameType.RT2:
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameR2>().ButtonBlocker : null;
                    // RT2 never changes the status text. Opening only plays PLAY_PLEASE and hides
                    // the blocker.
                    if (!betsOpen)
                    {
                        if (BtnBlocker != null)
                            BtnBlocker.gameObject.SetActive(true);
                    }
                    else
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.PLAY_PLEASE);
                        if (BtnBlocker != null)
                            BtnBlocker.gameObject.SetActive(false);
                    }

                    break;
                case UIManager.GameType.RT3:
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameR3>().ButtonBlocker : null;

                    // RT3 shows PLEASE_YOUR_MIN_BET while open and an empty string when closed,
                    // with no sound.
                    UIManager.Instance.UpdateStatusMsg(betsOpen ? Constants.PLEASE_YOUR_MIN_BET : "");
                    if (!betsOpen)
                    {
                        if (BtnBlocker != null)
                            BtnBlocker.gameObject.SetActive(true);
                    }
                    else
                    {
                        if (BtnBlocker != null)
                            BtnBlocker.gameObject.SetActive(false);
                    }
                    break;
                case UIManager.GameType.GameS2W2:
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameSpin2>().ButtonBlocker : null;
                    UIManager.Instance.UpdateStatusMsg(betsOpen ? Constants.PLACE_YOUR_CHIPS : Constants.NO_MORE_PLAY);
                    // The instruction panel is shown in both states whenever the blocker is found,
                    // and nothing in this method hides it.
                    if (BtnBlocker != null)
                        UIManager.Instance.game.GetComponent<GameSpin2>().InstructionPanel.gameObject.SetActive(true);
                    if (!betsOpen)
                    {
                        if (BtnBlocker != null)
                            BtnBlocker.gameObject.SetActive(true);
                    }
                    else
                    {
                        if (BtnBlocker != null)
                            BtnBlocker.gameObject.SetActive(false);
                        // On GameS2W2 the sound plays after the blocker is hidden, even if no
                        // blocker was found.
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.PLACE_BET);
                    }
                    break;
                case UIManager.GameType.LC12:
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameLC12>().ButtonBlocker : null;
                    BtnbBlocker2 = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameLC12>().buttonBlocker2 : null;
                    // LC12 follows the same pattern as GameJJ: status text, two blockers, and
                    // PLACE_BET on opening.
                    UIManager.Instance.UpdateStatusMsg(betsOpen ? Constants.PLACE_YOUR_CHIPS : Constants.NO_MORE_PLAY);
                    if (!betsOpen)
                    {
                        if (BtnBlocker != null)
                        {
                            BtnBlocker.gameObject.SetActive(true);
                            BtnbBlocker2.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.PLACE_BET);
                        if (BtnBlocker != null)
                        {
                            BtnBlocker.gameObject.SetActive(false);
                            BtnbBlocker2.gameObject.SetActive(false);
                        }


                    }
                    break;
            }
            // Runs for every call, both open and closed, and also for game types that have no case
            // above.
            UIManager.Instance.Blink();
        }
        //Enables or Disables the blocker on the game table.
        public void EnableBlocker(bool enabled)
        {
            // Both start as null, so for types with only one blocker, or a type with no case, the
            // missing ones are skipped below.
            Image BtnBlocker = null;
            Image BtnbBlocker2 = null;

            // This switch only collects the blockers of the active table. Showing or hiding them
            // happens after it.
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<Game>().ButtonBlocker : null;
                    BtnbBlocker2 = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<Game>().ButtonBlocker2 : null;
                    break;
                case UIManager.GameType.GameS2W:
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameSpinPrint>().ButtonBlocker : null;
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameDCPrint>().ButtonBlocker : null;
                    BtnbBlocker2 = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameDCPrint>().ButtonBlocker2 : null;
                    break;
                case UIManager.GameType.GameJJ:
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameJoker>().ButtonBlocker : null;
                    BtnbBlocker2 = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameJoker>().ButtonBlocker2 : null;
                    break;
                case UIManager.GameType.RT1:
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameR>().ButtonBlocker : null;
                    break;
                case UIManager.GameType.RT2:
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameR2>().ButtonBlocker : null;
                    break;
                case UIManager.GameType.RT3:
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameR3>().ButtonBlocker : null;
                    break;
                case UIManager.GameType.GameS2W2:
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameSpin2>().ButtonBlocker : null;
                    break;
                case UIManager.GameType.LC12:
                    BtnBlocker = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameLC12>().ButtonBlocker : null;
                    BtnbBlocker2 = UIManager.Instance.game != null && UIManager.Instance.game.activeSelf ? UIManager.Instance.game.GetComponent<GameLC12>().buttonBlocker2 : null;
                    break;
            }

            // Each blocker is checked on its own, so a table with one blocker toggles just that
            // one. true shows the blockers and false hides them.
            if (enabled)
            {
                if (BtnBlocker != null)
                    BtnBlocker.gameObject.SetActive(true);
                if (BtnbBlocker2 != null)
                    BtnbBlocker2.gameObject.SetActive(true);
            }
            else
            {
                if (BtnBlocker != null)
                    BtnBlocker.gameObject.SetActive(false);
                if (BtnbBlocker2 != null)
                    BtnbBlocker2.gameObject.SetActive(false);
            }
        }

    }
}
