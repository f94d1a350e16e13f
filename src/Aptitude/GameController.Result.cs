/*
 * Shows the outcome of a spin for whichever game type UIManager reports, and keeps the bet and
 * history state that goes with it. showResultTxt hides and prepares the result text, colouring it
 * on the roulette tables, then starts the res coroutine. res waits a set delay for that game type,
 * clears or keeps the table, plays sounds and shows the power spin image, then pops the result
 * text back in and refreshes the balance. On an RT2 win, res calls MoveChipsToRightPos to spawn
 * win chips from seatBetDict and groupBetDict before Clear(true) removes the table chips.
 * ClearHistory blanks the on-screen history rows and empties the stored spin and bonus histories.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Random = System.Random;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
namespace Aptitude
{
    /// <summary>
    /// This class holds the bets and the history of the running game
    /// and shows the result of a spin, animates the winning chips,
    /// updates the UI text and clears the history.
    /// </summary>
    public partial class GameController : MonoBehaviour
    {
        private readonly object lock_ = new object();
        //time given to receive response from server
        private float timeOut = 1.0f;

        //list of numbers placed in first sector in the wheel
        public List<string> section1Slots = new List<string>();
        //list of numbers placed in second sector in the wheel
        public List<string> section2Slots = new List<string>();
        //list of numbers placed in third sector in the wheel
        public List<string> section3Slots = new List<string>();
        //list of numbers placed in fourth sector in the wheel
        public List<string> section4Slots = new List<string>();
        //assigned betting denomination according to the chip id in the scene
        public Dictionary<int, int> betPriceMap = new Dictionary<int, int>();
        //holds the game numbers assigned to this instance
        public List<string> assginedGames = new List<string>();
        //holds the bet placed against seat number
        public Dictionary<string, int> seatBetDict = new Dictionary<string, int>();
        //holds the group bet placed against its seat number
        public Dictionary<string, int> groupBetDict = new Dictionary<string, int>();
        //value of the currently selected chip
        [HideInInspector]
        public int curChip = 2;
        //holds required data to populate history for roulette games
        private Dictionary<int, ISFSObject> spinHistoryDict = new Dictionary<int, ISFSObject>();
        //holds previous history
        [HideInInspector]
        public List<GameHistory> gameHistoryList = new List<GameHistory>();
        //holds previous game placed bets
        [HideInInspector]
        public Dictionary<string, int> previousBet = new Dictionary<string, int>();
        //holds previous game placed group bets
        [HideInInspector]
        public Dictionary<string, int> previousGroupBet = new Dictionary<string, int>();
        //holds bonus history for play8witch game
        public Dictionary<int, int> spinBonusHistoryDict = new Dictionary<int, int>();
        //holds all the tickets id generated at a particular game
        public List<int> allClaimTickets = new List<int>();
        //holds recent history of 5 multybets
        public LinkedList<MultiBet> multiBetHistory = new LinkedList<MultiBet>();
        //holds on to reset value to use later for play11
        ISFSObject resetData = new SFSObject();

        public enum RandomBet
        {
            FULL,
            PARTIAL,
            NONE
        }

        /// <summary>
        /// Entry point for a finished spin: number is the result as a string, totalWin goes on to
        /// res, and powerS is read only by the LC12 branch. Most branches hide the result text here
        /// so that res can reveal it after its delay. GameJJ goes to resJJ instead, and a game type
        /// with no case does nothing at all.
        /// </summary>
        void showResultTxt(string number, int totalWin, int powerS)
        {
           
            switch (UIManager.Instance.gameType) {
              
                case UIManager.GameType.TRIPLE_CHANCE:
                    UIManager.Instance.GetResultTxt().gameObject.SetActive(false);
                    // Alpha 0 makes the second child image of the centre wheel invisible while the
                    // result is pending.
                    UIManager.Instance.wheel.GetComponent<Wheel>().centerWheel.transform.GetChild(1).GetComponent<Image>().color = new Color(255f, 255f, 255f, 0f);
                    UIManager.Instance.wheel.GetComponent<Wheel>().powerSpinImg.gameObject.SetActive(false);
                    UIManager.Instance.GetResultTxt().text = number;
                    UIManager.Instance.EnableWinLabel(false);
                    StartCoroutine(res(number, totalWin));
                    break;
                case UIManager.GameType.GameS2W:
                    UIManager.Instance.GetResultTxt().gameObject.SetActive(false);
                    UIManager.Instance.GetResultTxt().text = number;
                    UIManager.Instance.wheel.GetComponent<WheelSTW>().powerSpinImg.gameObject.SetActive(false);
                    UIManager.Instance.EnableWinLabel(false);
                    StartCoroutine(res(number, totalWin));
                    break;
                case UIManager.GameType.GameS2W2:
                    UIManager.Instance.GetResultTxt().gameObject.SetActive(false);
                    UIManager.Instance.wheel.GetComponent<Wheel>().powerSpinImg.gameObject.SetActive(false);
                    UIManager.Instance.GetResultTxt().text = number;
                    StartCoroutine(res(number, totalWin));
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    UIManager.Instance.GetResultTxt().gameObject.SetActive(false);
                    UIManager.Instance.GetResultTxt().text = number;
                    UIManager.Instance.EnableWinLabel(false);
                    StartCoroutine(res(number, totalWin));
                    break;
                case UIManager.GameType.GameJJ:
                    // The joker game uses its own short coroutine, so none of the text reveal or
                    // balance update at the end of res runs for it.
                    StartCoroutine(resJJ(number));
                    break;
                case UIManager.GameType.RT1:
                // A result of 37 stands for double zero here: it is turned into "00" so the result
                // text shows "00", and res turns it back into "37" before using it.
                if (number == "37")
                {
                    Debug.Log("37");
                    number = "00";
                }
               
                // Colour is set by which ID list holds the number: the black list gives yellow,
                // the red list gives red. If the number is in neither list and is not a zero, the
                // text keeps its previous colour.
                for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR>().blackButtonID.Length; i++)
                {
                   
                    if (number == UIManager.Instance.game.GetComponent<GameR>().blackButtonID[i])
                    {
                       UIManager.Instance.GetResultTxt().color = Color.yellow ;
                    }
                }
                for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR>().redButtonID.Length; i++)
                {
                    if (number == UIManager.Instance.game.GetComponent<GameR>().redButtonID[i])
                    {
                      UIManager.Instance.GetResultTxt().color = Color.red;

                    }
                }
                // Checked after both lists so that green always wins for the zeros. For example, a
                // result of 37 arrives here as "00" and is shown green.
                if(number == "0" || number == "00" || number =="37")
                {
                    UIManager.Instance.GetResultTxt().color = Color.green;
                }

                    UIManager.Instance.GetResultTxt().gameObject.SetActive(false);
                    UIManager.Instance.GetResultTxt().text = number;
                    UIManager.Instance.EnableWinLabel(false);
                    StartCoroutine(res(number, totalWin));
                    break;
                case UIManager.GameType.RT2:
                    if (number == "37")
                    {
                        Debug.Log("37");
                        number = "00";
                    }
                   
                    for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR2>().blackButtonID.Length; i++) {
                        if (number == UIManager.Instance.game.GetComponent<GameR2>().blackButtonID[i]) {
                            UIManager.Instance.GetResultTxt().color = Color.yellow;
                        }
                    }
                    for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR2>().redButtonID.Length; i++) {
                        if (number == UIManager.Instance.game.GetComponent<GameR2>().redButtonID[i]) {
                            UIManager.Instance.GetResultTxt().color = Color.red;

                        }
                    }
                    if (number == "0" || number == "00" || number == "37") {
                        UIManager.Instance.GetResultTxt().color = Color.green;
                    }
                    // Unlike RT1 and RT3, the text is not written here; res writes it only after
                    // the number sound has played.
                    UIManager.Instance.GetResultTxt().gameObject.SetActive(false);
                    UIManager.Instance.EnableWinLabel(false);
                    StartCoroutine(res(number, totalWin));
                    break;
                case UIManager.GameType.RT3:
                    if (number == "37")
                    {
                        Debug.Log("37");
                        number = "00";
                    }
                    for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR3>().blackButtonID.Length; i++) {

                        if (number == UIManager.Instance.game.GetComponent<GameR3>().blackButtonID[i]) {
                            UIManager.Instance.GetResultTxt().color = Color.yellow;
                        }
                    }
                    for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR3>().redButtonID.Length; i++) {
                        if (number == UIManager.Instance.game.GetComponent<GameR3>().redButtonID[i]) {
                            UIManager.Instance.GetResultTxt().color = Color.red;

                        }
                    }
                    if (number == "0" || number == "00" || number == "37") {
                        UIManager.Instance.GetResultTxt().color = Color.green;
                    }
                    UIManager.Instance.GetResultTxt().gameObject.SetActive(false);
                    UIManager.Instance.GetResultTxt().text = number;
                    UIManager.Instance.EnableWinLabel(false);
                    StartCoroutine(res(number, totalWin));
                    break;
                case UIManager.GameType.LC12:
                    // LC12 hands both the result and the power spin value to its own game
                    // component before the shared delay runs.
                    UIManager.Instance.game.GetComponent<GameLC12>().UpdateResult(number, powerS);
                    StartCoroutine(res(number, totalWin));
                    break;
            }
        }

        /// <summary>
        /// Waits 3 scaled seconds, then passes the result to UIManager to show the joker outcome.
        /// </summary>
        IEnumerator resJJ(string number)
        {
            yield return new WaitForSeconds(3f);
            UIManager.Instance.GetJokerResult(number);
        }

        /// <summary>
        /// Each game type waits its own delay before tidying the table. WaitForSecondsRealtime
        /// ignores Time.timeScale, while the RT branches use the scaled WaitForSeconds. Every
        /// branch then falls through to the shared tail below, which stops the spin sound, pops the
        /// result text in and updates the balance.
        /// </summary>
        IEnumerator res(string number, int totalWon)
        {
            switch (UIManager.Instance.gameType)
            {
               
                case UIManager.GameType.TRIPLE_CHANCE:
                    yield return new WaitForSecondsRealtime(8f);
                    UIManager.Instance.game.GetComponent<Game>().ClearBtnPressed();
                    UIManager.Instance.game.GetComponent<Game>().EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                    UIManager.Instance.wheel.GetComponent<Wheel>().StopCenterWheelRotation("2xAnim");
                    UIManager.Instance.wheel.GetComponent<Wheel>().powerSpinImg.gameObject.SetActive(true);
                    
                    break;
                case UIManager.GameType.GameS2W:
                    yield return new WaitForSecondsRealtime(5.5f);
                    UIManager.Instance.GetResultTxt().gameObject.SetActive(true);
                    // ClearBtnPressed runs only on a losing spin, so a winning spin leaves the
                    // table as it is at this point.
                    if (totalWon <= 0)
                    {
                        UIManager.Instance.game.GetComponent<GameSpinPrint>().ClearBtnPressed();
                    }
                    UIManager.Instance.game.GetComponent<GameSpinPrint>().EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                    wheelSpinSound.Stop();
                    break;
                // This branch runs its own pop-in and balance and in-play update. The shared tail
                // then cancels that tween and starts the same pop-in again.
                case UIManager.GameType.GameS2W2:
                    yield return new WaitForSecondsRealtime(8f);
                    UIManager.Instance.wheel.GetComponent<Wheel>().StopCenterWheelRotation("2xAnim");
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                    Instance.wheelSpinSound.Stop();
                    LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);
                    // Scaling to zero with duration 0 collapses the text at once; the completion
                    // callback then shows it and grows it back to full size over 0.3 seconds.
                    LeanTween.scale(UIManager.Instance.GetResultTxt().gameObject, new Vector3(0, 0, 0), 0)
                            .setOnComplete(() =>
                            {
                                UIManager.Instance.GetResultTxt().gameObject.SetActive(true);
                                LeanTween.scale(UIManager.Instance.GetResultTxt().gameObject, new Vector3(1, 1, 1), 0.3f);
                            });
                    UIManager.Instance.wheel.GetComponent<Wheel>().powerSpinImg.gameObject.SetActive(false);
                    GameUI.Instance.UpdateBalance(Instance.balance);
                    GameUI.Instance.UpdateInPlayChips(inPlay);
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    yield return new WaitForSecondsRealtime(8f);
                    UIManager.Instance.game.GetComponent<GameDCPrint>().ClearBtnPressed();
                    UIManager.Instance.game.GetComponent<GameDCPrint>().EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                    UIManager.Instance.wheel.GetComponent<WheelDC>().StopCenterWheelRotation("2xAnim");
                    UIManager.Instance.wheel.GetComponent<WheelDC>().powerSpinImg.gameObject.SetActive(true);
                    break;
	        case UIManager.GameType.RT1:
                    // The table is cleared only when nothing was won.
                    if (totalWon<= 0) {
                        UIManager.Instance.game.GetComponent<GameR>().ClearBtnPressed();
                    } 
                  
                    
                    if (number == "00") number = "37";
                    // The two waits add up to 5.5 scaled seconds before the win or no-win sound
                    // plays.
                    yield return new WaitForSeconds(2f);
                    yield return new WaitForSeconds(3.5f);
                    if (totalWon > 0)
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN_R);
                    }
                    else
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_WIN_R);
                    }


                    // A power spin value above 1 picks the sprite at value minus one, so a value
                    // of 3 shows powerSpinImages[2], and sets it fully opaque. Any value of 1 or
                    // less is reset to 1.
                    if (powerSpinValue > 1)
                    {

                        UIManager.Instance.game.GetComponent<GameR>().powerspinImage.sprite = UIManager.Instance.game.GetComponent<GameR>().powerSpinImages[gameController.powerSpinValue - 1];
                        UIManager.Instance.game.GetComponent<GameR>().powerspinImage.color = new Color(255f, 255f, 255f, 255f);
                    }
                    else
                    {
                        gameController.powerSpinValue = 1;
                    }
                    break;
		case UIManager.GameType.RT2:
                     // RT2 clears the table whether or not the spin won, unlike RT1 and RT3.
                     UIManager.Instance.game.GetComponent<GameR2>().ClearBtnPressed();
                    // int.Parse("00") would give 0, the same as single zero, so "00" becomes "37"
                    // so that it parses to 37, the index of the double-zero button.
                    if(number == "00") number = "37";
                    yield return new WaitForSeconds(5f);
                    // int.Parse throws if number is not a plain integer string, so the result must
                    // arrive numeric or as "00".
                    AudioManager.Instance.PlayNumberSounds(int.Parse(number));
                    yield return new WaitForSeconds(1f);
                   

                    // The display reverses the mapping so that 37 is shown as "00".
                    UIManager.Instance.GetResultTxt().text = number == "37" ? "00" : number;
                    if (totalWon > 0)
                    {
                        
                        // Win chips are built from the bet dictionaries first. Clear(true) then
                        // removes the table chips but puts the dictionaries back, so the bets
                        // survive the clear.
                        MoveChipsToRightPos(number);
                        Clear(true);
                        
                    }
                    
                   
                    // Hides the power spin image. It is shown again below only when the power spin
                    // value is above 1.
                    UIManager.Instance.game.GetComponent<GameR2>().powerspinImage.color = new Color(255f, 255f, 255f, 0);
                    UIManager.Instance.game.GetComponent<GameR2>().winMarker.SetActive(true);
                    if (number == "00")
                    {
                        number = "37";
                    }
                    // Parenting the marker to the winning button and setting a local offset of
                    // (-30, 25) puts it at that button. Moving it back under the container's
                    // parent keeps its world position, because the Transform.parent setter
                    // preserves world position, so the marker stays on that spot outside the
                    // button.
                    UIManager.Instance.winMarker.transform.parent = UIManager.Instance.game.GetComponent<GameR2>().BetButtons[(int.Parse(number))].transform;
                    UIManager.Instance.winMarker.transform.localPosition = new Vector3(-30f, 25f, 0f);
                    UIManager.Instance.winMarker.transform.parent = UIManager.Instance.game.GetComponent<GameR2>().buttonContainer.parent;
                    if (powerSpinValue > 1)
                    {

                        UIManager.Instance.game.GetComponent<GameR2>().powerspinImage.sprite = UIManager.Instance.game.GetComponent<GameR2>().powerSpinImages[gameController.powerSpinValue - 1];
                        UIManager.Instance.game.GetComponent<GameR2>().powerspinImage.color = new Color(255f, 255f, 255f, 255f);
                    }
                    else
                    {
                        gameController.powerSpinValue = 1;
                    }
                    wheelSpinSound.Stop();
		    break;
		 case UIManager.GameType.RT3:
                     if (totalWon <= 0)
                     {
                        UIManager.Instance.game.GetComponent<GameR3>().ClearBtnPressed();
                     }
                        
                    
                    // As in RT1, the table is cleared only on a loss, and the same 5.5 second wait
                    // follows.
                    if (number == "00") number = "37";
                    yield return new WaitForSeconds(2f);
                    yield return new WaitForSeconds(3.5f);
                    if (totalWon > 0)
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN_R);
                    }
                    else
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_WIN_R);
                    }


                    if (powerSpinValue > 1)
                    {

                        UIManager.Instance.game.GetComponent<GameR3>().powerspinImage.sprite = UIManager.Instance.game.GetComponent<GameR3>().powerSpinImages[gameController.powerSpinValue - 1];
                        UIManager.Instance.game.GetComponent<GameR3>().powerspinImage.color = new Color(255f, 255f, 255f, 255f);
                    }
                    else
                    {
                        gameController.powerSpinValue = 1;
                    }
                    break;
                case UIManager.GameType.LC12:
                    // LC12 waits 8 unscaled seconds before clearing its table.
                    yield return new WaitForSecondsRealtime(8f);
                    UIManager.Instance.game.GetComponent<GameLC12>().ClearBtnPressed();
                    break;
            }
            // Shared tail for every game type that reaches res.
            wheelSpinSound.Stop();
            // A destroyed or missing text object converts to false under Unity's object
            // comparison, so the tween is skipped rather than throwing.
            if (UIManager.Instance.GetResultTxt())
            {
                // Cancelling first stops any earlier pop-in on the same object, so only this tween
                // finishes.
                LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);
                LeanTween.scale(UIManager.Instance.GetResultTxt().gameObject, new Vector3(0, 0, 0), 0)
                        .setOnComplete(() =>
                        {
                            UIManager.Instance.GetResultTxt().gameObject.SetActive(true);
                            LeanTween.scale(UIManager.Instance.GetResultTxt().gameObject, new Vector3(1, 1, 1), 0.3f);
                        });
            }
            
            // The balance is updated for every type; in-play chips are refreshed here only for
            // RT2, since S2W2 already does so in its own case.
            GameUI.Instance.UpdateBalance(balance);
            if (UIManager.Instance.gameType == UIManager.GameType.RT2)
            {
                GameUI.Instance.UpdateInPlayChips(inPlay);
            }
                        
        }

        /// <summary>
        /// seat is the winning number. A direct bet wins when its key equals seat, and win chips
        /// are created with false. A group bet wins when seat is among the buttons linked to it,
        /// and win chips are created with true.
        /// </summary>
        void MoveChipsToRightPos(string seat)
        {
            
                foreach (KeyValuePair<string, int> pair in seatBetDict)
                {
                    if (pair.Key == seat)
                    {

                        UIManager.Instance.game.GetComponent<GameR2>().CreateWinChips(pair.Key, pair.Value, false);
                    }
                }
            if (groupBetDict.Count > 0)
            {
                foreach (KeyValuePair<string, int> pair in groupBetDict)
                {

                    // Each group bet key must be the name of an active scene object that carries a
                    // ButtonConnecter. GameObject.Find returns null for anything else, and the
                    // GetComponent call then throws.
                    string[] chRegisterButtons = GameObject.Find(pair.Key).GetComponent<ButtonConnecter>().ConnectButtons;

                    foreach (string item in chRegisterButtons)
                    {

                        // For example, a result of "17" pays every group bet whose ConnectButtons
                        // lists "17". A group that lists the seat twice would create its win chips
                        // twice.
                        if (item == seat)
                        {
                            UIManager.Instance.game.GetComponent<GameR2>().CreateWinChips(pair.Key, pair.Value, true);
                        }
                    }
                }
            }

        }

        //clear all history
        public void ClearHistory()
        {
            // The number of history rows blanked depends on the game type: 15 for triple chance,
            // 12 for double chance, and 10 for S2W, S2W2, GameJJ and LC12. The RT types have no
            // case, so no rows are blanked for them.
            switch (UIManager.Instance.gameType) { 
              
                case UIManager.GameType.TRIPLE_CHANCE:
                    for (int i = 0; i < 15; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, "", 1, "");
                    }
                    break;
                case UIManager.GameType.GameS2W2:
                case UIManager.GameType.GameS2W:
                    for (int i = 0; i < 10; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, "", 1, "");
                    }
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    for (int i = 0; i < 12; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, "", 1, "");
                    }
                    break;
                case UIManager.GameType.GameJJ:
                    for(int i = 0; i < 10; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, "", 1, "");
                    }
                    break;
                case UIManager.GameType.LC12:
                    for (int i = 0; i < 10; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, "", 1, "");
                    }
                    break;

            }
            
            // Both stored histories are emptied for every game type, including those whose rows
            // were not touched above.
            spinHistoryDict.Clear();
            spinBonusHistoryDict.Clear();
        }

        //clear the chips on the table (this round's and the last round's) and this round's bets;
        //keepBets keeps this round's bets (read as the previous bets on reset) while the chips go
        public void Clear(bool keepBets = false)
        {
            // Copies are taken before the live dictionaries are replaced, so that keepBets can put
            // the bets back afterwards.
            Dictionary<string, int> seats = new Dictionary<string, int>(seatBetDict);
            Dictionary<string, int> groups = new Dictionary<string, int>(groupBetDict);
            // The list can hold the same seat more than once. For example, seatBetDict {"5":10}
            // with previousBet {"5":20} gives ["5","5"], so seat 5 is zeroed twice.
            List<string> onTable = new List<string>(seats.Keys);
            onTable.AddRange(groups.Keys);
            onTable.AddRange(previousBet.Keys);
            onTable.AddRange(previousGroupBet.Keys);
            // The live dictionaries are empty while UpdateChipsOnSeat runs, so each seat is
            // updated with no bet recorded against it.
            seatBetDict = new Dictionary<string, int>();
            groupBetDict = new Dictionary<string, int>();
            foreach (string seat in onTable)
            {
                UpdateChipsOnSeat(seat, 0, true, true);
            }
            // With keepBets set, the copies go back in, so in the example above seatBetDict is
            // again {"5":10}. Otherwise both stay empty. The previous-bet dictionaries are never
            // changed here.
            seatBetDict = keepBets ? seats : seatBetDict;
            groupBetDict = keepBets ? groups : groupBetDict;
        }

        //stop the local instance of gamecontroller coz the game is about to close
        public void StopGame()
        {
            // Mutes all audio and marks the game as not started, so this instance stops taking
            // part in play.
            AudioManager.Instance.Mute(true);
            gameStarted = false;
        }

        //clear the local variables
        public void Reset()
        {
            // When no chip selection exists, curChip keeps its current value, which is 2 by
            // default. When a selection exists, its first element must be present and carry a
            // HoverButton.
            if (UIManager.Instance.selectedChip != null)
            {
                curChip = UIManager.Instance.selectedChip[0].GetComponent<HoverButton>().chips;
            }
        }
    }
}
