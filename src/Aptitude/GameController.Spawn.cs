/*
 * Restores a player's game session from the server's spawn reply and supports later rounds with
 * spin history, game history and rebet. SendSpawnRequest stamps requesTime before asking the
 * server to spawn the player. HandleInstantiatePlayer then uses that stamp to correct the
 * countdown, rebuilds the spin history, moves wheels or the ball to the first result, and restores
 * bets left from the current or an earlier round. The partial class shares seatBetDict,
 * groupBetDict, previousBet, previousGroupBet, spinHistoryDict, unclaimedBetInplay, balance and
 * inPlay across these methods. The Populate* methods fill the previous-bet tables that
 * SendRebetRequest later replays, and the Create* methods redraw chips on the table.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X;
using UnityEngine;
using Sfs2X.Core;

using UnityEngine.UI;

namespace Aptitude
{
    public partial class GameController : MonoBehaviour
    {

        /// <summary>
        /// Handles the spawn reply in a fixed order: countdown, bet tables, spin history per game
        /// type, unclaimed-win recovery, then UI. The last two lines hide the loader and front
        /// panel only after every other step has run.
        /// </summary>
        void HandleInstantiatePlayer(ISFSObject dt)
        {
            ISFSObject objectInit = dt.GetSFSObject("init");

            // id is the player this reply is about; only when it matches the local user are the
            // name, balance, room and timer widgets updated below.
            int id = dt.GetInt("id");

            balance = dt.GetInt("balance");

            int inPlayChips = dt.GetInt("inPlay");

            hideTimer = false;

            ISFSArray array = new SFSArray();

            // "sec" is the remaining round time as the server saw it when it replied.
            gameTime = dt.GetInt("sec");

            responceTime = DateTime.Now;

            // requesTime is set by SendSpawnRequest, so passTime is the round trip of this
            // request. SendSpawnRequest must therefore run before this reply is handled.
            TimeSpan passTime = responceTime.Subtract(requesTime);

            // The elapsed whole seconds are subtracted only while the round is still running. For
            // example, sec = 45 and a 2.4 s round trip give 45 - (int)2.4 = 43. A value of 0 or
            // below is kept as it came.
            if (gameTime > 0)
            {
                gameTime = gameTime - (int)passTime.TotalSeconds;
            }
            var spinNo = dt.GetInt("spin_no");
            string spinNumber;
            spinNumber = spinNo.ToString();

            // Above 10 s the timed buttons are enabled, and at 0 or below they are disabled. From
            // 1 to 10 s their current state is left as it is.
            if (gameTime > 10)
            {
                UIManager.Instance.EnableTimedButtons(true);
            }
            else if (gameTime <= 0)
            {
                UIManager.Instance.EnableTimedButtons(false);
            }

            // The bet tables are emptied before anything is restored, so chips from an earlier
            // session cannot mix with the ones rebuilt below.
            seatBetDict.Clear();
            groupBetDict.Clear();

            previousBet.Clear();
            previousGroupBet.Clear();


            // Spin History
          
            ISFSArray resultArray = new SFSArray();

            // History keys are 0 to n-1 in the order the server listed the results. Only the entry
            // with key 0 sets the wheels or ball, and ShowSpinHistory later draws all of them.
            var resultIndex = 0;

            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:
                  
                    spinHistoryDict.Clear();
                    // Each entry's "lucky_no" holds one digit per wheel, so it must be at least
                    // three characters long for the Substring calls below.
                    resultArray = dt.GetSFSArray("result");

                    resultIndex = 0;
                    foreach (SFSObject resultObject in resultArray)
                    {
                        string spinResult = resultObject.GetText("lucky_no");

                        spinHistoryDict.Add(resultIndex, resultObject);

                        if (resultIndex == 0)
                        {
                            SpinWheelnew scriptC1 = UIManager.Instance.game.GetComponent<Game>().spinScriptCS;
                            SpinWheelnew scriptC2 = UIManager.Instance.game.GetComponent<Game>().spinScriptCS2;
                            SpinWheelnew scriptC3 = UIManager.Instance.game.GetComponent<Game>().spinScriptCS3;

                            // Each wheel gets one digit. For example, "472" gives 4 to wheel 1, 7
                            // to wheel 2 and 2 to wheel 3. temp receives the parsed value, and
                            // startRotationImmediate receives the same digit as text together with
                            // the wheel number.
                            int v1 = Convert.ToInt32(spinResult.Substring(0, 1));
                            int v2 = Convert.ToInt32(spinResult.Substring(1, 1));
                            int v3 = Convert.ToInt32(spinResult.Substring(2, 1));

                            scriptC1.temp = v1;
                            scriptC2.temp = v2;
                            scriptC3.temp = v3;

                            scriptC1.startRotationImmediate(spinResult.Substring(0, 1), 1);
                            scriptC2.startRotationImmediate(spinResult.Substring(1, 1), 2);
                            scriptC3.startRotationImmediate(spinResult.Substring(2, 1), 3);
                        }

                        resultIndex = resultIndex + 1;

                    }
                    ShowSpinHistory();
                    break;

                case UIManager.GameType.DOUBLE_CHANCE:
              
                    spinHistoryDict.Clear();
                    // Double chance results carry two digits, which drive the components'
                    // spinScriptCS2 and spinScriptCS3 with wheel numbers 2 and 3.
                    resultArray = dt.GetSFSArray("result");
                    resultIndex = 0;
                    foreach (SFSObject resultObject in resultArray)
                    {
                        string spinResult = resultObject.GetText("lucky_no");
                        spinHistoryDict.Add(resultIndex, resultObject);
                        if (resultIndex == 0)
                        {
                            SpinWheelnew scriptC1 = UIManager.Instance.game.GetComponent<GameDCPrint>().spinScriptCS2;
                            SpinWheelnew scriptC2 = UIManager.Instance.game.GetComponent<GameDCPrint>().spinScriptCS3;

                            // For example, "38" sets 3 on the first script and 8 on the second.
                            // Convert.ToInt32 throws if either character is not a digit.
                            int v1 = Convert.ToInt32(spinResult.Substring(0, 1));
                            int v2 = Convert.ToInt32(spinResult.Substring(1, 1));

                            scriptC1.temp = v1;
                            scriptC2.temp = v2;

                            scriptC1.startRotationImmediate(spinResult.Substring(0, 1), 2);
                            scriptC2.startRotationImmediate(spinResult.Substring(1, 1), 3);
                        }
                        resultIndex = resultIndex + 1;

                    }

                    ShowSpinHistory();
                    break;
                case UIManager.GameType.GameS2W:
                case UIManager.GameType.GameS2W2:
                    spinHistoryDict.Clear();
                    // These two types also track a per-entry bonus in spinBonusHistoryDict, keyed
                    // with the same index as spinHistoryDict.
                    spinBonusHistoryDict.Clear();
                    resultArray = dt.GetSFSArray("result");
                    resultIndex = 0;
                    foreach (SFSObject resultObject in resultArray)
                    {
                        string spinResult = resultObject.GetText("lucky_no");
                        int bonusResult = resultObject.GetInt("bonus");
                        spinHistoryDict.Add(resultIndex, resultObject);
                        spinBonusHistoryDict.Add(resultIndex, bonusResult);
                        if (resultIndex == 0)
                        {
                            // Both types share this history loop, but each uses its own component
                            // to find the single wheel. The whole "lucky_no" is parsed as one
                            // number rather than split into digits.
                            if (UIManager.Instance.gameType == UIManager.GameType.GameS2W)
                            {
                                SpinWheelnew scriptC1 = UIManager.Instance.game.GetComponent<GameSpinPrint>().spinScriptCS3;
                                int v1 = Convert.ToInt32(spinResult);
                                scriptC1.temp = v1;
                                scriptC1.startRotationImmediate(spinResult, 3);
                            }
                            else if (UIManager.Instance.gameType == UIManager.GameType.GameS2W2)
                            {
                                SpinWheelnew scriptC1 = UIManager.Instance.game.GetComponent<GameSpin2>().spinScriptCS3;
                                int v1 = Convert.ToInt32(spinResult);
                                scriptC1.temp = v1;
                                scriptC1.startRotationImmediate(spinResult, 3);
                            }

                        }
                        resultIndex = resultIndex + 1;

                    }
                    ShowSpinHistory();
                    break;

                case UIManager.GameType.GameJJ:
                 
                    spinHistoryDict.Clear();
                    resultIndex = 0;

                    resultArray = dt.GetSFSArray("result");

                    // In the last moments of a round (under 3 s after the latency correction),
                    // OpenPanel(true) is called before the history is loaded.
                    if (gameTime < 3) UIManager.Instance.OpenPanel(true);
                   
                    foreach (SFSObject resultObject in resultArray)
                    {
                        string spinResult = resultObject.GetText("lucky_no");
                        Debug.Log(spinResult);
                        spinHistoryDict.Add(resultIndex, resultObject);

                        if (resultIndex == 0)
                        {
                            SpinWheelnew scriptC1 = UIManager.Instance.game.GetComponent<GameJoker>().spinScriptCS0;
                            SpinWheelnew scriptC2 = UIManager.Instance.game.GetComponent<GameJoker>().spinScriptCS1;
                            Debug.Log(spinResult + " lucky");

                            // The first two characters drive the two wheels, spinScriptCS0 as
                            // wheel 1 and spinScriptCS1 as wheel 2.
                            int v1 = Convert.ToInt32(spinResult.Substring(0, 1));
                            int v2 = Convert.ToInt32(spinResult.Substring(1, 1));
                            int v3 = Convert.ToInt32(spinResult.Substring(0, 1));

                            scriptC1.temp = v1;
                            scriptC2.temp = v2;

                            scriptC1.startRotationImmediate(spinResult.Substring(0, 1), 1);
                            scriptC2.startRotationImmediate(spinResult.Substring(1, 1), 2);
                        }

                        resultIndex = resultIndex + 1;

                    }
                    ShowSpinHistory();
                    break;

                case UIManager.GameType.RT1:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT3:
                    // These types clear the bet tables a second time inside their own branch, and
                    // they add each history entry after the ball step rather than before it.
                    seatBetDict.Clear();
                    groupBetDict.Clear();
                    spinHistoryDict.Clear();

                    previousBet.Clear();
                    previousGroupBet.Clear();
                    resultIndex = 0;

                    resultArray = dt.GetSFSArray("result");

                    foreach (SFSObject resultObject in resultArray)
                    {
                       
                        string spinResult = resultObject.GetText("lucky_no");
                        

                        if (resultIndex == 0)
                        {
                            switch (UIManager.Instance.gameType)
                            {
                                case UIManager.GameType.RT1:
                                    // "lucky_no" is a single number here and is parsed with
                                    // int.Parse, which throws on text that is not a whole number.
                                    // The ball is placed through the component that matches the
                                    // roulette variant.
                                    UIManager.Instance.game.GetComponent<GameR>().SetBallPos(int.Parse(spinResult));
                                    break;
                                case UIManager.GameType.RT2:
                                    UIManager.Instance.game.GetComponent<GameR2>().SetBallPos(int.Parse(spinResult));
                                    break;
                                case UIManager.GameType.RT3:
                                    UIManager.Instance.game.GetComponent<GameR3>().SetBallPos(int.Parse(spinResult));
                                    break;
                                default:
                                    break;
                            }
                        }

                        spinHistoryDict.Add(resultIndex, resultObject);

                        resultIndex = resultIndex + 1;
                    }

                    ShowSpinHistory();
                    break;

                case UIManager.GameType.LC12:
                   
                    spinHistoryDict.Clear();
                    resultIndex = 0;

                    resultArray = dt.GetSFSArray("result");

                    foreach (SFSObject resultObject in resultArray)
                    {
                     
                        string spinResult = resultObject.GetText("lucky_no");
                        spinHistoryDict.Add(resultIndex, resultObject);

                        // Unlike the other types, LC12 passes the result text and its bonus
                        // straight to UpdateResult instead of moving SpinWheelnew scripts.
                        var bonus = resultObject.GetInt("bonus");

                        if (resultIndex == 0)
                        {
                            UIManager.Instance.game.GetComponent<GameLC12>().UpdateResult(spinResult, bonus);
                        }
                        resultIndex = resultIndex + 1;
                    }
                    ShowSpinHistory();
                    break;
            }


            // These are reset before the recovery switch, so game types that the switch does not
            // handle reach the checks near the end with zero unclaimed chips.
            inPlay = 0;

            unClaimedAmount = 0;

            unclaimedBetInplay = 0;

            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.RT1:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT3:
                case UIManager.GameType.GameS2W:

                   Debug.Log(DateTime.Now + " spwan request end");
                   Debug.Log(dt.GetBool("claimed").ToString() + " claimed");
                   Debug.Log(dt.GetLong("un_claimed_chips") + " unClaimed Chips");

                    // "claimed" tells whether the last win was already taken, and
                    // "un_claimed_chips" is the amount still owed. Together they choose the
                    // recovery path below.
                    betClaimed = dt.GetBool("claimed");
                    unClaimedAmount = dt.GetLong("un_claimed_chips");

                    if (UIManager.Instance.gameType != UIManager.GameType.RT2)
                    {
                       
                        // Betting starts out allowed. The branches below turn it off when bets or
                        // an unpaid win must be shown first.
                        allowBetting = true;
                        array = dt.GetSFSArray("bets");
                        long gameIDCur = dt.GetLong("game_id");
                        long gameIDLast = dt.GetLong("last_game_id");

                        // Equal IDs mean the saved bets belong to the round that is running now.
                        // They are therefore loaded as current bets (current = true) into
                        // seatBetDict or groupBetDict.
                        if (gameIDCur == gameIDLast)
                        {
                            Debug.Log(gameIDCur + " current Spin " + gameIDLast);
                            switch (UIManager.Instance.gameType)
                            {

                                case UIManager.GameType.GameS2W:
                                    {
                                        PopulatePreviousHistory(array, true);
                                        break;
                                    }
                                default:
                                    {
                                        PopulatePreviousHistoryRoulette(array, true);
                                        break;
                                    }
                            }


                            // The bets are in the current round, nothing is owed and nothing was
                            // claimed. This is the case of a player who already bet this round and
                            // is coming back. Betting is switched off and their chips are redrawn
                            // on the table.
                            if (unClaimedAmount <= 0 && !betClaimed)
                            {
                                allowBetting = false;

                                if (dt.ContainsKey("bets"))
                                {
                                    array = dt.GetSFSArray("bets");

                                    switch (UIManager.Instance.gameType)
                                    {
                                        case UIManager.GameType.RT1:
                                        case UIManager.GameType.RT3:
                                            CreateBetsForGameRoulette(array);
                                            break;
                                        case UIManager.GameType.GameS2W:
                                            CreateBetForGame(array);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            Debug.Log("not current Spin");
                            // The bets are from an earlier round that still owes an unclaimed win.
                            // They are kept as previous bets (current = false) so a rebet can
                            // replay them, the win is shown, and the TAKE button is enabled. If
                            // the win was claimed or nothing is owed, betting stays allowed and
                            // nothing is restored.
                            if (unClaimedAmount > 0 && !betClaimed)
                            {
                                switch (UIManager.Instance.gameType)
                                {

                                    case UIManager.GameType.GameS2W:
                                        {
                                            PopulatePreviousHistory(array, false);
                                            break;
                                        }
                                    default:
                                        {
                                            PopulatePreviousHistoryRoulette(array, false);
                                            break;
                                        }
                                }

                                allowBetting = false;

                                UIManager.Instance.winTxt(unClaimedAmount.ToString());
                                UIManager.Instance.UpdateStatusMsg(Constants.TAKE_WIN_AMOUNT);
                                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.TAKE, true);

                                if (dt.ContainsKey("bets"))
                                {
                                    array = dt.GetSFSArray("bets");

                                    switch (UIManager.Instance.gameType)
                                    {
                                        case UIManager.GameType.RT1:
                                        case UIManager.GameType.RT3:
                                            CreateBetsForGameRoulette(array);

                                            break;
                                        case UIManager.GameType.GameS2W:
                                            CreateBetForGame(array);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                // unclaimedBetInplay now holds the chip total of the redrawn bets,
                                // because the Create* call set it to zero and summed the same
                                // array again.
                                GameUI.Instance.UpdateInPlayChips(unclaimedBetInplay);
                            }
                        }
                    }

                    break;

            }


            // The user is found by the reply's id, and their name is used for the welcome text.
            var user = SFSConnect.Instance.GetUserById(id);

            userName = user.Name;

            // With 10 s or less left, the round is treated as closed: playstatus becomes false,
            // which also makes SendRebetRequest do nothing, and the UI is disabled.
            if (gameTime <= 10)
            {
                playstatus = false;
                DisableUI();
            }
            else
            {
                playstatus = true;
            }

            inPlay = 0;

            if (id == SFSConnect.Instance.MySelf().Id)
            {
                GameUI.Instance.UpdateUserName("Welcome, " + userName.ToUpper());
                GameUI.Instance.UpdateBalance(balance);
                // The spin number from the reply is shown in the room ID field.
                GameUI.Instance.UpdateRoomID(spinNumber);
                GameUI.Instance.UpdateTimer(gameTime);
                GameUI.Instance.UpdateInPlayChips(inPlayChips);
                GameUI.Instance.UpdateMsg(playstatus);
            }

            // For every type except RT2, the in-play display is set again from unclaimedBetInplay
            // when the win is not claimed. This replaces the "inPlay" value shown just above with
            // the recovered chip total.
            if (UIManager.Instance.gameType != UIManager.GameType.RT2)
            {
                if (unClaimedAmount > 0 && !betClaimed)
                {
                    GameUI.Instance.UpdateInPlayChips(unclaimedBetInplay);
                }
                else if (unClaimedAmount <= 0 && !betClaimed)
                {
                    GameUI.Instance.UpdateInPlayChips(unclaimedBetInplay);
                }
            }

            UIManager.Instance.gameLoader.SetActive(false);
            UIManager.Instance.frontPanel.SetActive(false);
        }

        /// <summary>
        /// Rebuilds the roulette bet tables from the server's bet list. It first empties all four
        /// tables and the chip total. A group "R_GRP1" bet covers one seat and is keyed by that
        /// seat's ID. Any other bet is keyed by the name of the ButtonConnecter whose seats match
        /// it. current chooses between the live tables (seatBetDict, groupBetDict) and the rebet
        /// tables (previousBet, previousGroupBet).
        /// </summary>
        public void PopulatePreviousHistoryRoulette(ISFSArray array, bool current)
        {
            unclaimedBetInplay = 0;
            previousBet.Clear();
            previousGroupBet.Clear();
            seatBetDict.Clear();
            groupBetDict.Clear();
            foreach (SFSObject betObject in array)
            {
                string groupID = betObject.GetText("grp_id");
                Debug.Log(betObject.GetText("grp_id") + " group ID");
                // "seats" is a comma-separated list. For example, "1,2,4,5" gives four IDs, and a
                // single-seat bet gives one.
                string[] seatIDs = betObject.GetText("seats").Split(',');
                Debug.Log(betObject.GetText("seats") + " Seats" + seatIDs.Length);
                int chip = betObject.GetInt("chips");
                Debug.Log(betObject.GetInt("chips") + " Chips");
                // Every bet's chips are added to the total, including group bets that find no
                // matching connector.
                unclaimedBetInplay += chip;

                if (groupID == "R_GRP1")
                {
                    // The seat is looked up in the scene by its ID, but only seatIDs[0] is stored
                    // in the tables.
                    GameObject go = GameObject.Find(seatIDs[0]);
                    BetButton betbtn = go.GetComponent<BetButton>();

                    if (current)
                    {
                        // Dictionary.Add throws ArgumentException if the same seat appears twice
                        // in the array.
                        seatBetDict.Add(seatIDs[0], chip);
                    }
                    else
                    {
                        previousBet.Add(seatIDs[0], chip);
                    }
                }
                else
                {
                    // All connectors in the scene are searched. Only those with the same number of
                    // buttons as the bet's seat count are kept, which also keeps the index in the
                    // comparison loop below within range.
                    ButtonConnecter[] allAreasList = FindObjectsOfType<ButtonConnecter>();
                    List<ButtonConnecter> potenialGrpList = new List<ButtonConnecter>();

                    foreach (ButtonConnecter item in allAreasList)
                    {
                        if (item.ConnectButtons.Length == seatIDs.Length)
                        {
                            potenialGrpList.Add(item);
                        }
                    }

                    foreach (ButtonConnecter entry in potenialGrpList)
                    {
                        int connCount = 0;
                        for (int i = 0; i < entry.ConnectButtons.Length; i++)
                        {
                            // The comparison is by position, so the seat order must match the
                            // connector's. For example, "1,2" matches ConnectButtons ["1","2"] but
                            // not ["2","1"].
                            if (entry.ConnectButtons[i] == seatIDs[i])
                            {
                                connCount++;
                            }
                        }

                        // A connector counts only if every position matched. Its GameObject name
                        // then becomes the group key. If two connectors match, both are added
                        // under their own names.
                        if (connCount == seatIDs.Length)
                        {
                            Debug.Log(entry.name);
                            string grpname = entry.name;
                            if (current)
                            {
                                groupBetDict.Add(grpname, chip);
                            }
                            else
                            {
                                previousGroupBet.Add(grpname, chip);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is the single-seat version for bets that carry one "seat" each. It empties
        /// previousBet and seatBetDict, but not the group tables, before refilling one of them.
        /// current chooses the table, and the chip total is summed as in the roulette version.
        /// </summary>
        public void PopulatePreviousHistory(ISFSArray array, bool current)
        {
            unclaimedBetInplay = 0;
            previousBet.Clear();
            seatBetDict.Clear();
            foreach (SFSObject betObject in array)
            {
                string seatID = betObject.GetText("seat");
                int chip = betObject.GetInt("chips");
                unclaimedBetInplay += chip;
                if (current)
                {
                    // A seat repeated in the array makes Add throw ArgumentException.
                    seatBetDict.Add(seatID, chip);
                }
                else
                {
                    previousBet.Add(seatID, chip);
                }
            }
        }


        /// <summary>
        /// Redraws the roulette bets on the table without writing the bet tables. Each chip amount
        /// is passed to UpdateChipsOnSeat with the same false, true flags for seats and for matched
        /// groups. The chip total is recomputed from zero, so two bets of 50 and 100 leave
        /// unclaimedBetInplay at 150.
        /// </summary>
        public void CreateBetsForGameRoulette(ISFSArray array)
        {
            unclaimedBetInplay = 0;
            foreach (SFSObject betObject in array)
            {
                string groupID = betObject.GetText("grp_id");
                Debug.Log(betObject.GetText("grp_id") + " group ID");
                string[] seatIDs = betObject.GetText("seats").Split(',');
                Debug.Log(betObject.GetText("seats") + " Seats" + seatIDs.Length);
                int chip = betObject.GetInt("chips");
                Debug.Log(betObject.GetInt("chips") + " Chips");
                unclaimedBetInplay += chip;

                if (groupID == "R_GRP1")
                {
                    UpdateChipsOnSeat(seatIDs[0], chip, false, true);
                }
                else
                {
                    // Groups are matched the same way as in PopulatePreviousHistoryRoulette: same
                    // button count, then every seat equal in order. The chips go to the
                    // connector's name.
                    ButtonConnecter[] allAreasList = FindObjectsOfType<ButtonConnecter>();
                    List<ButtonConnecter> potenialGrpList = new List<ButtonConnecter>();

                    foreach (ButtonConnecter item in allAreasList)
                    {
                        if (item.ConnectButtons.Length == seatIDs.Length)
                        {
                            potenialGrpList.Add(item);
                        }
                    }

                    foreach (ButtonConnecter entry in potenialGrpList)
                    {
                        int connCount = 0;
                        for (int i = 0; i < entry.ConnectButtons.Length; i++)
                        {
                            if (entry.ConnectButtons[i] == seatIDs[i])
                            {
                                connCount++;
                            }
                        }

                        if (connCount == seatIDs.Length)
                        {
                            Debug.Log(entry.name);
                            string grpname = entry.name;
                            UpdateChipsOnSeat(grpname, chip, false, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Redraws single-seat bets with the same UpdateChipsOnSeat flags and sums their chips into
        /// unclaimedBetInplay.
        /// </summary>
        public void CreateBetForGame(ISFSArray array)
        {
            unclaimedBetInplay = 0;
            foreach (SFSObject betObject in array)
            {
                string seatID = betObject.GetText("seat");
                int chip = betObject.GetInt("chips");
                unclaimedBetInplay += chip;
                UpdateChipsOnSeat(seatID, chip, false, true);
            }
        }
        /// <summary>
        /// Rebuilds the history tables from a "lucky_nos" array, unlike the spawn reply, which uses
        /// "result". Keys are again 0 to n-1. Both tables are cleared first, so a type with no case
        /// here ends up with an empty history. It only fills the tables, and ShowSpinHistory must
        /// be called for the screen to change.
        /// </summary>
        private void UpdateSpinHistory(ISFSObject dt)
        {
            spinHistoryDict.Clear();
            spinBonusHistoryDict.Clear();
            var resultIndex = 0;
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:
                   
                    ISFSArray resultArray = dt.GetSFSArray("lucky_nos");

                    resultIndex = 0;
                    foreach (SFSObject resultObject in resultArray)
                    {
                        spinHistoryDict.Add(resultIndex, resultObject);
                        resultIndex = resultIndex + 1;
                    }

                    break;

                case UIManager.GameType.DOUBLE_CHANCE:
                  
                    ISFSArray resultArrayDC = dt.GetSFSArray("lucky_nos");

                    resultIndex = 0;
                    foreach (SFSObject resultObject in resultArrayDC)
                    {
                        spinHistoryDict.Add(resultIndex, resultObject);
                        resultIndex = resultIndex + 1;
                    }

                    break;

                case UIManager.GameType.GameS2W2:
                case UIManager.GameType.GameS2W:

                    // The S2W types and LC12 also copy each entry's "bonus" into
                    // spinBonusHistoryDict, using the same index.
                    ISFSArray spinArray = dt.GetSFSArray("lucky_nos");
                    resultIndex = 0;
                    foreach (SFSObject resultObject in spinArray)
                    {
                        int bonus = resultObject.GetInt("bonus");
                        spinHistoryDict.Add(resultIndex, resultObject);
                        spinBonusHistoryDict.Add(resultIndex, bonus);
                        resultIndex = resultIndex + 1;
                    }
                    break;

                case UIManager.GameType.GameJJ:
                    
                    ISFSArray spinArrayJJ = dt.GetSFSArray("lucky_nos");
                    resultIndex = 0;
                    foreach (SFSObject resultObject in spinArrayJJ)
                    {
                        Debug.Log(resultObject.GetText("lucky_no") + " lucky");
                        spinHistoryDict.Add(resultIndex, resultObject);
                        resultIndex = resultIndex + 1;
                    }
                    break;

                case UIManager.GameType.RT1:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT3:
                    spinHistoryDict.Clear();
                    resultIndex = 0;

                    ISFSArray spinArrayRT = dt.GetSFSArray("lucky_nos");
                    foreach (SFSObject resultObject in spinArrayRT)
                    {
                        spinHistoryDict.Add(resultIndex, resultObject);
                        resultIndex = resultIndex + 1;
                    }
                    break;

                case UIManager.GameType.LC12:
                    ISFSArray spinArrayLC = dt.GetSFSArray("lucky_nos");
                    resultIndex = 0;
                    foreach (SFSObject resultObject in spinArrayLC)
                    {
                        var bonus = resultObject.GetInt("bonus");
                        spinHistoryDict.Add(resultIndex, resultObject);
                        spinBonusHistoryDict.Add(resultIndex, bonus);
                        resultIndex = resultIndex + 1;
                    }
                    break;
            }
        }


        /// <summary>
        /// Builds one GameHistory record from a finished round and appends it to gameHistoryList.
        /// The list grows with every call and is never trimmed here.
        /// </summary>
        private void UpdateGameHistory(ISFSObject dt)
        {
            string gameNoDB = dt.GetInt("gid").ToString();
            // The round number is split at half its length, with the left half rounded down, and
            // "TC" is put in the middle. For example, gid 12345 gives pos 2 and "12TC345". A
            // one-digit gid such as 7 gets "TC" at the end, giving "7TC".
            if (gameNoDB.Length >= 2)
            {
                int pos = gameNoDB.Length / 2;
                string firstHalf = gameNoDB.Substring(0, pos);
                string secondHalf = gameNoDB.Substring(pos, gameNoDB.Length - pos);

                gameNoDB = firstHalf + "TC" + secondHalf;
            }
            else
            {
                gameNoDB = gameNoDB + "TC";
            }

            int winDB = dt.GetInt("win");
            int betDB = dt.GetInt("bet");
            int balanceDB = dt.GetInt("balance");
            string allResults = dt.GetText("tc");

            GameHistory gameHistoryLocal = new GameHistory(gameNoDB, betDB, winDB, allResults);
            gameHistoryLocal.DrawTime = nextSpinHis;    // this round's draw time, as the server gave it (next_spin)

            gameHistoryList.Add(gameHistoryLocal);
        }


        /// <summary>
        /// Pushes every entry of spinHistoryDict to UIManager.UpdateGamePlayHistory, giving a slot
        /// key, the result text, a bonus value and a time. Types without a bonus pass 1, and types
        /// without a time pass "".
        /// </summary>
        public void ShowSpinHistory()
        {
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:

                    foreach (KeyValuePair<Int32, ISFSObject> spinHistItem in spinHistoryDict)
                    {
                        string allSpinRes = spinHistItem.Value.GetText("lucky_no");

                        // Each digit goes to its own row of slots, offset by 10 per digit. For
                        // example, key 3 with "472" puts "4" in slot 3, "7" in slot 13 and "2" in
                        // slot 23. The rows stay apart only while there are ten entries or fewer.
                        string val1 = allSpinRes.Substring(0, 1);
                        string val2 = allSpinRes.Substring(1, 1);
                        string val3 = allSpinRes.Substring(2, 1);

                        UIManager.Instance.UpdateGamePlayHistory(spinHistItem.Key, val1, 1, "");
                        UIManager.Instance.UpdateGamePlayHistory(spinHistItem.Key + 10, val2, 1, "");
                        UIManager.Instance.UpdateGamePlayHistory(spinHistItem.Key + 20, val3, 1, "");
                    }

                    break;
                case UIManager.GameType.GameS2W2:
                case UIManager.GameType.GameS2W:
                    {
                        foreach (KeyValuePair<Int32, ISFSObject> spinHistItem in spinHistoryDict)
                        {
                            string allSpinRes = spinHistItem.Value.GetText("lucky_no");
                            string time = spinHistItem.Value.GetText("time");
                            // The S2W types send the whole result and the entry's "time" to one
                            // slot.
                            UIManager.Instance.UpdateGamePlayHistory(spinHistItem.Key, allSpinRes, 1, time);
                        }
                        break;
                    }
                case UIManager.GameType.DOUBLE_CHANCE:

                    foreach (KeyValuePair<Int32, ISFSObject> spinHistItem in spinHistoryDict)
                    {
                        string allSpinRes = spinHistItem.Value.GetText("lucky_no");

                        string val1 = allSpinRes.Substring(0, 1);
                        string val2 = allSpinRes.Substring(1, 1);

                        // Only the first digit's slot gets the entry's time. The second digit, in
                        // slot key + 10, gets "".
                        UIManager.Instance.UpdateGamePlayHistory(spinHistItem.Key, val1, 1, spinHistItem.Value.GetText("time"));
                        UIManager.Instance.UpdateGamePlayHistory(spinHistItem.Key + 10, val2, 1, "");
                    }
                    break;
                case UIManager.GameType.GameJJ:
                    foreach (KeyValuePair<Int32, ISFSObject> spinHistItem in spinHistoryDict)
                    {
                        string allSpinRes = spinHistItem.Value.GetText("lucky_no");
                        int bonus = spinHistItem.Value.GetInt("bonus");
                        // JJ passes the entry's bonus, but no time.
                        UIManager.Instance.UpdateGamePlayHistory(spinHistItem.Key, allSpinRes, bonus, "");
                    }
                    break;

                case UIManager.GameType.RT1:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT3:
                    foreach (KeyValuePair<Int32, ISFSObject> spinHistItem in spinHistoryDict)
                    {
                        string allSpinRes = spinHistItem.Value.GetText("lucky_no");

                        UIManager.Instance.UpdateGamePlayHistory(spinHistItem.Key, allSpinRes, 1, "");
                    }
                    break;

                case UIManager.GameType.LC12:

                    foreach (KeyValuePair<Int32, ISFSObject> spinHistItem in spinHistoryDict)
                    {
                        string allSpinRes = spinHistItem.Value.GetText("lucky_no");
                        string time = spinHistItem.Value.GetText("time");
                        int bonus = spinHistItem.Value.GetInt("bonus");
                        UIManager.Instance.UpdateGamePlayHistory(spinHistItem.Key, allSpinRes, bonus, time);

                    }

                    break;
            }
        }

        /// <summary>
        /// Replaces the current bets with the previous round's bets and moves the difference
        /// between balance and inPlay. It does nothing while playstatus is false, meaning 10 s or
        /// less were left at spawn. Any exception is passed to onError. Changes made before the
        /// exception are not undone.
        /// </summary>
        public void SendRebetRequest(Action<Exception> onError)
        {

            if (playstatus)
            {
                try
                {
                    List<string> removeStr = new List<string>();
                    var tempBalance = 0;
                    var tempInPlay = 0;

                    switch (UIManager.Instance.gameType)
                    {
                        case UIManager.GameType.TRIPLE_CHANCE:
                            ValidateRebet();

                            // The current seat bets are summed into tempBalance, and their keys
                            // are gathered first. The dictionary is therefore written only after
                            // the enumeration over it has finished.
                            foreach (KeyValuePair<string, int> dictItem in seatBetDict)
                            {
                                tempBalance = tempBalance + dictItem.Value;
                                removeStr.Add(dictItem.Key);
                            }

                            foreach (string strSeat in removeStr)
                            {
                                // Each cleared seat is drawn with 0 chips. UpdateButtonControl
                                // receives the seat ID's length rather than the ID itself.
                                seatBetDict[strSeat] = 0;
                                UpdateChipsOnSeat(strSeat, 0, false, false);
                                UIManager.Instance.UpdateButtonControl(strSeat.Length, 0, false);
                            }

                            // The removed stake goes back to the balance. For example, current
                            // bets of 20 and 30 with balance 500 and inPlay 50 give tempBalance
                            // 50, balance 550 and inPlay 0.
                            balance = balance + tempBalance;
                            inPlay = inPlay - tempBalance;

                            seatBetDict.Clear();


                            // The previous bets are then placed again. Continuing the example, a
                            // previous bet of 40 gives balance 510 and inPlay 40. The balance is
                            // not checked against the stake in this method.
                            foreach (KeyValuePair<string, int> dictItem in previousBet)
                            {
                                int betValue = dictItem.Value;
                                string position = dictItem.Key;
                                UpdateChipsOnSeat(position, betValue, false, false);
                                seatBetDict[position] = betValue;
                                tempInPlay = tempInPlay + betValue;
                                UIManager.Instance.UpdateButtonControl(position.Length, betValue, true);
                            }

                            balance = balance - tempInPlay;
                            inPlay = inPlay + tempInPlay;

                            GameUI.Instance.UpdateBalance(balance);
                            GameUI.Instance.UpdateInPlayChips(inPlay);
                            break;
                        case UIManager.GameType.GameS2W:
                        case UIManager.GameType.GameS2W2:
                            ValidateRebet();

                            foreach (KeyValuePair<string, int> dictItem in seatBetDict)
                            {
                                tempBalance = tempBalance + dictItem.Value;
                                removeStr.Add(dictItem.Key);
                            }

                            foreach (string strSeat in removeStr)
                            {
                                seatBetDict[strSeat] = 0;
                                UpdateChipsOnSeat(strSeat, 0, false, false);
                            }

                            balance = balance + tempBalance;
                            inPlay = inPlay - tempBalance;

                            // As in triple chance, the seat table is emptied and then rebuilt only
                            // from previousBet. This branch makes no UpdateButtonControl calls.
                            seatBetDict.Clear();

                            foreach (KeyValuePair<string, int> dictItem in previousBet)
                            {
                                int betValue = dictItem.Value;
                                string position = dictItem.Key;
                                UpdateChipsOnSeat(position, betValue, false, false);
                                seatBetDict[position] = betValue;
                                tempInPlay = tempInPlay + betValue;
                            }

                            balance = balance - tempInPlay;
                            inPlay = inPlay + tempInPlay;

                            GameUI.Instance.UpdateBalance(balance);
                            GameUI.Instance.UpdateInPlayChips(inPlay);
                            break;

                        case UIManager.GameType.DOUBLE_CHANCE:

                            // This branch follows the triple-chance steps: refund the seats, then
                            // replay previousBet with UpdateButtonControl per seat.
                            foreach (KeyValuePair<string, int> dictItem in seatBetDict)
                            {
                                tempBalance = tempBalance + dictItem.Value;
                                removeStr.Add(dictItem.Key);
                            }

                            foreach (string strSeat in removeStr)
                            {
                                seatBetDict[strSeat] = 0;
                                UpdateChipsOnSeat(strSeat, 0, false, false);
                                UIManager.Instance.UpdateButtonControl(strSeat.Length, 0, false);
                            }

                            balance = balance + tempBalance;
                            inPlay = inPlay - tempBalance;

                            seatBetDict.Clear();

                            foreach (KeyValuePair<string, int> dictItem in previousBet)
                            {
                                int betValue = dictItem.Value;
                                string position = dictItem.Key;
                                UpdateChipsOnSeat(position, betValue, false, false);
                                seatBetDict[position] = betValue;
                                tempInPlay = tempInPlay + betValue;
                                UIManager.Instance.UpdateButtonControl(position.Length, betValue, true);
                            }

                            balance = balance - tempInPlay;
                            inPlay = inPlay + tempInPlay;

                            GameUI.Instance.UpdateBalance(balance);
                            GameUI.Instance.UpdateInPlayChips(inPlay);
                            break;

                        case UIManager.GameType.LC12:
                        case UIManager.GameType.GameJJ:
                            ValidateRebet();

                            foreach (KeyValuePair<string, int> dictItem in seatBetDict)
                            {
                                tempBalance = tempBalance + dictItem.Value;
                                removeStr.Add(dictItem.Key);
                            }

                            foreach (string strSeat in removeStr)
                            {
                                seatBetDict[strSeat] = 0;
                                UpdateChipsOnSeat(strSeat, 0, false, false);
                            }

                            // LC12 and JJ also refund group bets. The group keys are collected and
                            // zeroed in the same way, and their stake is added to the same
                            // tempBalance.
                            List<string> removeGrpStr = new List<string>();

                            foreach (KeyValuePair<string, int> dictItem in groupBetDict)
                            {
                                tempBalance = tempBalance + dictItem.Value;
                                removeGrpStr.Add(dictItem.Key);
                            }

                            foreach (string strSeat in removeGrpStr)
                            {
                                groupBetDict[strSeat] = 0;
                                UpdateChipsOnSeat(strSeat, 0, false, false);
                            }

                            balance = balance + tempBalance;
                            inPlay = inPlay - tempBalance;

                            // Only seatBetDict is cleared. groupBetDict keeps its zeroed keys, the
                            // replay below writes over them through the indexer, and any group
                            // missing from previousGroupBet stays in the table at 0.
                            seatBetDict.Clear();

                            foreach (KeyValuePair<string, int> dictItem in previousBet)
                            {
                                int betValue = dictItem.Value;
                                string position = dictItem.Key;
                                UpdateChipsOnSeat(position, betValue, false, false);
                                seatBetDict[position] = betValue;
                                tempInPlay = tempInPlay + betValue;
                            }

                            foreach (KeyValuePair<string, int> dictItem in previousGroupBet)
                            {
                                int betValue = dictItem.Value;
                                string position = dictItem.Key;
                                UpdateChipsOnSeat(position, betValue, false, false);
                                groupBetDict[position] = betValue;
                                tempInPlay = tempInPlay + betValue;
                            }

                            balance = balance - tempInPlay;
                            inPlay = inPlay + tempInPlay;

                            GameUI.Instance.UpdateBalance(balance);
                            GameUI.Instance.UpdateInPlayChips(inPlay);
                            break;

                        case UIManager.GameType.RT1:
                        case UIManager.GameType.RT2:
                        case UIManager.GameType.RT3:
                            ValidateRebet();

                            // Instead of the local refund loops used by the other branches, the
                            // roulette types call SendClearRequest(false) and then replay the
                            // previous seat and group bets. They add only the replayed stake to
                            // inPlay.
                            SendClearRequest(false);

                            foreach (KeyValuePair<string, int> dictItem in previousBet)
                            {
                                int betValue = dictItem.Value;
                                string position = dictItem.Key;
                                UpdateChipsOnSeat(position, betValue, false, false);
                                seatBetDict[position] = betValue;
                                tempInPlay = tempInPlay + betValue;
                            }

                            foreach (KeyValuePair<string, int> dictItem in previousGroupBet)
                            {
                                int betValue = dictItem.Value;
                                string position = dictItem.Key;
                                UpdateChipsOnSeat(position, betValue, false, false);
                                groupBetDict[position] = betValue;
                                tempInPlay = tempInPlay + betValue;
                            }

                            balance = balance - tempInPlay;
                            inPlay = inPlay + tempInPlay;

                            GameUI.Instance.UpdateBalance(balance);
                            GameUI.Instance.UpdateInPlayChips(inPlay);
                            break;
                    }
                }
                catch (Exception e)
                {
                    onError(e);
                }
            }
        }

        /// <summary>
        /// Asks the server for the current time. The command name is sent both as the extension
        /// request name and as the "cmd" field.
        /// </summary>
        public void SendCurrentTimeRequest()
        {
            var sfsCurrentObj = new SFSObject();
            sfsCurrentObj.PutUtfString("cmd", "current_time");
            SFSConnect.Instance.SendExtensionRequest("current_time", sfsCurrentObj);
        }

        /// <summary>
        /// requesTime must be recorded before the request is sent, because HandleInstantiatePlayer
        /// subtracts it from the reply time to correct the countdown.
        /// </summary>
        public void SendSpawnRequest()
        {
            requesTime = DateTime.Now;

            Debug.Log(requesTime + " : reques time");

            ISFSObject spawnObj = new SFSObject();

            spawnObj.PutUtfString("cmd", "spawnMe");
            // RT2 uses the "spawnMe" extension command, and every other game type uses
            // "PRINTER_SPAWN_ME". The payload's "cmd" field stays "spawnMe" in both cases.
            if (UIManager.Instance.gameType == UIManager.GameType.RT2)
            {
                SFSConnect.Instance.SendExtensionRequest("spawnMe", spawnObj);
            }

            else
            {
                SFSConnect.Instance.SendExtensionRequest("PRINTER_SPAWN_ME", spawnObj);
            }
        }

        /// <summary>
        /// Sends the given cmd both as the extension request name and as the payload's "cmd" field,
        /// so the caller chooses which reconnect command the server handles.
        /// </summary>
        public void SendReconnectRequest(string cmd)
        {
            print("GC: SendReconnectRequest");

            ISFSObject reconnectObj = new SFSObject();
            reconnectObj.PutUtfString("cmd", cmd);
            SFSConnect.Instance.SendExtensionRequest(cmd, reconnectObj);
        }
    }
}
