/*
 * Keeps the chips shown on each betting seat of several table games in step with the bet
 * dictionaries and with the balance and in-play counters. UpdateChipsOnSeat and OnUndo switch on
 * UIManager.Instance.gameType, find the seat's GameObject by a path built from the seat number,
 * and hand the new amount to that seat's component. The clear, undo-group and double methods first
 * change seatBetDict or groupBetDict and balance/inPlay, then pass the seat's new total to those
 * two dispatchers. Order matters: a dictionary is updated before the seat is redrawn, so the
 * component receives the post-change total rather than the change itself. The history and pay-slip
 * methods are separate: one fills the history columns from gameHistoryList, the other sends a
 * paySlip extension request.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Aptitude
{
    public partial class GameController : MonoBehaviour
    {
        /// <summary>
        /// Redraws one seat after chips were taken off it. chip is the seat's remaining total,
        /// because every caller here passes the dictionary value after subtraction. For example, a
        /// seat holding 50 that loses 20 arrives here with 30.
        /// </summary>
        private void OnUndo(string seatNo, int chip)
        {
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:
                    // A three-character seat number in TRIPLE_CHANCE lives inside a tab of the
                    // "Triple" panel rather than under "Container", so it is routed separately and
                    // the method returns early.
                    if (seatNo.Length==3)
                    {
                        // The first character picks the tab. For seat "472", Substring(0, 1) is
                        // "4", so tab 4 is used. Convert.ToInt32 throws a FormatException if that
                        // character is not a digit.
                        var index = Convert.ToInt32(seatNo.Substring(0, 1));

                        // The tab's InnerFrame holds a child named exactly like the full seat
                        // number. The child must exist, or the chained GetComponent call has no
                        // object to act on.
                        UnityEngine.GameObject.Find("Triple").GetComponent<tripleNumberPanelSwitch>().GetTabById(index)
                            .transform.Find("InnerFrame/" + seatNo).GetComponent<UISetup>().OnUndo(chip);
                        return;
                    }
                    // Shorter TRIPLE_CHANCE seats are children of "Container". Find runs twice:
                    // once for the presence test, once for the call.
                    if (GameObject.Find("Container/" + seatNo).GetComponent<UISetup>())
                        GameObject.Find("Container/" + seatNo).GetComponent<UISetup>().OnUndo(chip);
                    break;
                // Both S2W variants share one layout, with seats under "BetContainer".
                case UIManager.GameType.GameS2W2:
                case UIManager.GameType.GameS2W:
                    if (GameObject.Find("BetContainer/" + seatNo).GetComponent<UISetup>())
                        GameObject.Find("BetContainer/" + seatNo).GetComponent<UISetup>().OnUndo(chip);
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    if (GameObject.Find("Container/" + seatNo).GetComponent<ButtonDC>())
                        GameObject.Find("Container/" + seatNo).GetComponent<ButtonDC>().OnUndo(chip);
                    break;
                // A JJ seat name resolves either to a single-seat ButtonJJ or to a GroupButtonJJ.
                // The single-seat component is tried first, and only one of them receives the
                // undo.
                case UIManager.GameType.GameJJ:
                    if (GameObject.Find(seatNo).GetComponent<ButtonJJ>())
                        GameObject.Find(seatNo).GetComponent<ButtonJJ>().OnUndo(chip);
                    else if (GameObject.Find(seatNo).GetComponent<GroupButtonJJ>())
                        GameObject.Find(seatNo).GetComponent<GroupButtonJJ>().OnUndo(chip);
                    break;
                // All three RT types share this branch. A seat is either a BetButton or a
                // ButtonConnecter, checked in that order.
                case UIManager.GameType.RT1:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT3:
                    if (GameObject.Find(seatNo).GetComponent<BetButton>())
                    {
                        BetButton button = GameObject.Find(seatNo).GetComponent<BetButton>();
                        Debug.Log(button.name+" undoButton");
                        button.OnUndo(chip);
                    }
                    else if (GameObject.Find(seatNo).GetComponent<ButtonConnecter>())
                    {
                        ButtonConnecter button = GameObject.Find(seatNo).GetComponent<ButtonConnecter>();
                        Debug.Log(button.seat+" undoButton group "+chip);
                        button.OnUndo(chip);
                    }
                    break;
                case UIManager.GameType.LC12:
                    // LC12 has no presence check. The seat object must exist and must carry a
                    // ButtonLC12.
                    GameObject.Find(seatNo).GetComponent<ButtonLC12>().OnUndo(chip);
                    break;
                default:
                    // Any other game type has no seat components to update, so nothing is redrawn.
                    return;
            }
        }

        //the seat has no bet left: take its chips off and show it unselected again
        private void revertUISelectionSystem(string seatNo)
        {
            // Chip 0 with undo set redraws the seat as empty. Because initBet stays false, the win
            // label is also hidden.
            UpdateChipsOnSeat(seatNo, 0, true);
        }

        /// <summary>
        /// Redraws one seat with its new total chip count. undo is forwarded only to the
        /// TRIPLE_CHANCE "Container" seats and to DOUBLE_CHANCE. initBet is forwarded only to S2W
        /// and RT1/RT3 seats, where it selects the three-argument valueUpdates overload.
        /// </summary>
        private void UpdateChipsOnSeat(string seatNo, int chip, bool undo = false, bool initBet = false)
        {
            var seatLen = seatNo.Length;
            // Any ordinary bet change hides the win label from the previous round. The initBet
            // path leaves that label untouched.
            if (initBet==false) {
                UIManager.Instance.EnableWinLabel(false);
            }
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:
                    // As in OnUndo, the first character of a three-character seat picks the Triple
                    // tab. This path calls valueUpdates without the undo flag and returns before
                    // the switch ends.
                    if (seatLen == 3)
                    {
                        var index = Convert.ToInt32(seatNo.Substring(0, 1));

                        UnityEngine.GameObject.Find("Triple").GetComponent<tripleNumberPanelSwitch>().GetTabById(index)
                            .transform.Find("InnerFrame/" + seatNo).GetComponent<UISetup>().valueUpdates(chip);
                        return;
                    }
                    // Unlike OnUndo, the "Container" lookup is stored once. A missing UISetup is
                    // skipped silently.
                    UISetup uiSetup = GameObject.Find("Container/" + seatNo).GetComponent<UISetup>();
                    if (uiSetup)
                        uiSetup.valueUpdates(chip,undo);
                    break;
                case UIManager.GameType.GameS2W2:
                case UIManager.GameType.GameS2W:

                    UISetup uiS2WSetup = GameObject.Find("BetContainer/" + seatNo).GetComponent<UISetup>();
                    if (uiS2WSetup)
                    {
                        // With initBet, undo is forwarded as well. Otherwise the one-argument
                        // overload is used, so undo is dropped for S2W seats.
                        if (initBet)
                        {
                            uiS2WSetup.valueUpdates(chip, undo, initBet);
                        }
                        else
                        {
                            uiS2WSetup.valueUpdates(chip);
                        }
                    }

                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    // A DOUBLE_CHANCE seat without a ButtonDC only logs "KeyNotFound", and nothing
                    // is redrawn.
                    ButtonDC buttonDC = GameObject.Find("Container/" + seatNo).GetComponent<ButtonDC>();
                    if (buttonDC)
                    {
                        buttonDC.valueUpdates(chip, undo);
                    }
                    else
                    {
                        UnityEngine.Debug.Log("KeyNotFound");
                    }

                    break;

                case UIManager.GameType.GameJJ:
                    // Any bet change in JJ first switches the GameJoker sprite to its non-win
                    // state, and then updates the seat.
                    UIManager.Instance.game.GetComponent<GameJoker>().SwitchSpritePlayWin(false);
                    if (GameObject.Find(seatNo).GetComponent<ButtonJJ>())
                        GameObject.Find(seatNo).GetComponent<ButtonJJ>().valueUpdates(chip);
                    else if (GameObject.Find(seatNo).GetComponent<GroupButtonJJ>())
                        GameObject.Find(seatNo).GetComponent<GroupButtonJJ>().valueUpdates(chip);
                    break;
                // RT2 always uses the one-argument valueUpdates. Its seats therefore ignore both
                // undo and initBet, unlike RT1/RT3 below.
                case UIManager.GameType.RT2:
                    if (GameObject.Find(seatNo).GetComponent<BetButton>())
                    {
                        BetButton button = GameObject.Find(seatNo).GetComponent<BetButton>();
                        button.valueUpdates(chip);
                    }
                    else if (GameObject.Find(seatNo).GetComponent<ButtonConnecter>())
                    {
                        ButtonConnecter button = GameObject.Find(seatNo).GetComponent<ButtonConnecter>();
                        button.valueUpdates(chip);
                    }

                    break;
                case UIManager.GameType.RT1:
                case UIManager.GameType.RT3:
                    if (GameObject.Find(seatNo).GetComponent<BetButton>())
                    {
                        BetButton button = GameObject.Find(seatNo).GetComponent<BetButton>();
                        // With initBet, undo is passed as false regardless of the argument. An
                        // initial bet is never drawn as an undo.
                        if (initBet)
                        {
                            button.valueUpdates(chip, false, initBet);
                        }
                        else
                        {
                            button.valueUpdates(chip);
                        }
                    }
                    else if (GameObject.Find(seatNo).GetComponent<ButtonConnecter>())
                    {
                        ButtonConnecter button = GameObject.Find(seatNo).GetComponent<ButtonConnecter>();
                        if (initBet)
                        {
                            button.valueUpdates(chip, false,initBet);
                        }
                        else
                        {
                            button.valueUpdates(chip);
                        }
                    }
                    break;
                case UIManager.GameType.LC12:
                    // The LC12 bet-button sprite is switched before the seat's value is updated.
                    UIManager.Instance.game.GetComponent<GameLC12>().SwitchBetButtonSprite();
                    GameObject.Find(seatNo).GetComponent<ButtonLC12>().valueUpdates(chip);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the three history columns (game id, played chips, won chips) as
        /// newline-separated strings from gameHistoryList. dt is not read. With an empty list the
        /// UI methods are never called, so the previous columns stay on screen.
        /// </summary>
        private void HandleHistory(ISFSObject dt)
        {
            var writeStringTotal = "";
            var showHID = "";

            var showMoneyPlayed = "";
            
            var showMoneyWon = "";

            // The strings grow with each entry, and the UI is pushed inside the loop. After the
            // last entry, each column holds one line per history item, in list order. For two
            // entries with ids 11 and 12, the id column ends as "11\n12\n".
            foreach (var gameHistory in gameHistoryList)
            {
                // writeStringTotal collects the same rows in one line each, as "    > id, played,
                // won".
                writeStringTotal += "    > " + gameHistory.gameId + ", " + gameHistory.playedChips +", "+ gameHistory.winChips +"\n";
                showHID += gameHistory.gameId + "\n";

                showMoneyPlayed += gameHistory.playedChips +"\n";

                showMoneyWon += gameHistory.winChips +"\n";

                UIManager.Instance.UpdateHID(showHID);
                UIManager.Instance.UpdatePlayForChips(showMoneyPlayed);
                UIManager.Instance.UpdateWonChips(showMoneyWon);
            }
        }

        /// <summary>
        /// Removes lastBet chips from one seat locally. Group picks groupBetDict instead of
        /// seatBetDict, and the chosen dictionary must already hold the seat or its indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public void SendClearSingleBetRequest(int lastBet, string seat,bool Group = false)
        {
            ISFSObject sfsObject = new SFSObject();

            sfsObject.PutText("seatno", seat);

            sfsObject.PutInt("lastbet", lastBet);

            sfsObject.PutUtfString("cmd", "clrsb");

            // curChip is captured before any change. It is later passed to UpdateButtonControl in
            // place of the seat's new total.
            var chip = curChip;

            // The balance and in-play counters move by lastBet even when lastBet is 0 or negative.
            // Only the dictionary and redraw below are guarded by lastBet > 0.
            balance += lastBet;
            inPlay -= lastBet;
            GameUI.Instance.UpdateBalance(balance);
            GameUI.Instance.UpdateInPlayChips(inPlay);

            if (lastBet > 0)
            {
                if (Group)
                {
                    // Example: a group holding 60 with lastBet 20 is stored as 40, and OnUndo
                    // redraws it with 40.
                    int curBet= groupBetDict[seat];
                    curBet -= lastBet;
                    groupBetDict[seat] = curBet;
                    OnUndo(seat, curBet);
                }
                else
                {
                    int curBet = seatBetDict[seat];
                    curBet -= lastBet;
                    seatBetDict[seat] = curBet;
                    OnUndo(seat, curBet);
                }

            }

            UIManager.Instance.UpdateButtonControl(seat.Length, chip, true);
        }
        
        /// <summary>
        /// Takes a batch of bets off their seats. Each array element must carry an int "bet" and a
        /// text "seat". Every game type except RT1–RT3 and unlisted ones subtracts from
        /// seatBetDict, returns the summed amount to balance, and takes it out of inPlay. After
        /// that, each type refreshes its own summary UI.
        /// </summary>
        public void SendUndoGroupBetRequest(ISFSArray betArray)
        {
            ISFSObject sfsObject = new SFSObject();

            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:
                    sfsObject.PutSFSArray("undobets", betArray);

                    sfsObject.PutUtfString("cmd", "clrmb");

                    var removedChips=0;
                    int curBetOn;
                    // A null or empty array skips the loop. removedChips then stays 0, but the
                    // counters, the group panel and the empty-table check still run.
                    if (betArray != null && betArray.Count > 0)
                    {
                        foreach (ISFSObject item in betArray)
                        {
                            int bet=item.GetInt("bet");
                            string seat=item.GetText("seat");
                            removedChips += bet;
                            // Each seat must already be in seatBetDict. Example: seats "12"
                            // (holding 50) and "5" (holding 10) with bets 20 and 10 become 30 and
                            // 0, and removedChips ends at 30.
                            curBetOn = seatBetDict[seat];
                            curBetOn -= bet;
                            seatBetDict[seat] = curBetOn;
                            OnUndo(seat, curBetOn);
                            // UpdateButtonControl is called per seat with the seat's length and
                            // its remaining total.
                            UIManager.Instance.UpdateButtonControl(seat.Length,curBetOn,true);
                        }
                    }

                    balance += removedChips;
                    inPlay -= removedChips;
                    GameUI.Instance.UpdateBalance(balance);
                    GameUI.Instance.UpdateInPlayChips(inPlay);
                    // The group panel is refreshed after the balance changes, so it reflects the
                    // totals left after the undo.
                    GroupBtnScript.RefreshInfoUI();
                    // With no seat entries at all, the clear, double and remove buttons are turned
                    // off, and both remove mode and the double toggle are reset.
                    if (gameController.seatBetDict.Count <= 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
                        UIManager.Instance.RemoveMode = false;
                        UIManager.Instance.SwitchDouble(false);
                    }

                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    sfsObject.PutSFSArray("undobets", betArray);

                    sfsObject.PutUtfString("cmd", "clrmb");

                    var removedChipsDC=0;
                    int curBetOnDC;
                    if (betArray != null && betArray.Count > 0)
                    {
                        foreach (ISFSObject item in betArray)
                        {
                            int bet=item.GetInt("bet");
                            string seat=item.GetText("seat");
                            removedChipsDC += bet;
                            curBetOnDC = seatBetDict[seat];
                            curBetOnDC -= bet;
                            seatBetDict[seat] = curBetOnDC;
                            OnUndo(seat, curBetOnDC);
                            UnityEngine.Debug.Log(seat+" undo bet groups "+curBetOnDC);
                            UIManager.Instance.UpdateButtonControl(seat.Length,curBetOnDC,true);
                        }
                    }

                    balance += removedChipsDC;
                    inPlay -= removedChipsDC;
                    GameUI.Instance.UpdateBalance(balance);
                    GameUI.Instance.UpdateInPlayChips(inPlay);
                    // DOUBLE_CHANCE refreshes GroupBtnDC instead of GroupBtnScript. Otherwise this
                    // branch mirrors TRIPLE_CHANCE and also logs each seat's new total.
                    GroupBtnDC.RefreshInfoUI();
                    if (gameController.seatBetDict.Count <= 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
                        UIManager.Instance.RemoveMode = false;
                        UIManager.Instance.SwitchDouble(false);
                    }

                    break;
                case UIManager.GameType.GameS2W2:
                case UIManager.GameType.GameS2W:

                    sfsObject.PutSFSArray("undobets", betArray);

                    sfsObject.PutUtfString("cmd", "clrmb");

                    // The S2W branch does not call UpdateButtonControl per seat.
                    var removedChipsS2W=0;
                    int curBetOnS2W;
                    if (betArray != null && betArray.Count > 0)
                    {
                        foreach (ISFSObject item in betArray)
                        {
                            int bet = item.GetInt("bet");
                            string seat = item.GetText("seat");
                            removedChipsS2W += bet;
                            curBetOnS2W = seatBetDict[seat];
                            curBetOnS2W -= bet;
                            seatBetDict[seat] = curBetOnS2W;
                            OnUndo(seat, curBetOnS2W);
                        }
                    }

                    balance += removedChipsS2W;
                    inPlay -= removedChipsS2W;
                    GameUI.Instance.UpdateBalance(balance);
                    GameUI.Instance.UpdateInPlayChips(inPlay);

                    GroupBtnScript.RefreshInfoUI();
                    // Here RemoveMode is not reset when the table empties.
                    if (gameController.seatBetDict.Count <= 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
                      
                    }
                    // Outside the empty-table check, the double toggle is switched off after every
                    // S2W group undo.
                    UIManager.Instance.SwitchDouble(false);


                    UnityEngine.Debug.Log(seatBetDict.Count + " seatbet");
                    break;

                case UIManager.GameType.GameJJ:
                    sfsObject.PutSFSArray("undobets", betArray);

                    sfsObject.PutUtfString("cmd", "clrmb");

                    var removedChipsJJ=0;
                    int curBetOnJJ;
                    if (betArray != null && betArray.Count > 0)
                    {
                        foreach (ISFSObject item in betArray)
                        {
                            int bet=item.GetInt("bet");
                            string seat=item.GetText("seat");
                            removedChipsJJ += bet;
                            curBetOnJJ = seatBetDict[seat];
                            curBetOnJJ -= bet;
                            seatBetDict[seat] = curBetOnJJ;
                            OnUndo(seat, curBetOnJJ);
                        }
                    }

                    balance += removedChipsJJ;
                    inPlay -= removedChipsJJ;
                    GameUI.Instance.UpdateBalance(balance);
                    GameUI.Instance.UpdateInPlayChips(inPlay);
                    // JJ refreshes GameJoker's group total instead of a group panel.
                    UIManager.Instance.game.GetComponent<GameJoker>().UpdateTotalBalanceGroup();
                    if (gameController.seatBetDict.Count <= 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
                        // JJ keeps remove mode on GameJoker rather than on UIManager.
                        UIManager.Instance.game.GetComponent<GameJoker>().RemoveMode = false;
                        UIManager.Instance.SwitchDouble(false);
                    }

                    break;
                case UIManager.GameType.RT1:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT3:
                    // RT1–RT3 build nothing and change no state.
                    break;
                case UIManager.GameType.LC12:
                    sfsObject.PutSFSArray("undobets", betArray);

                    sfsObject.PutUtfString("cmd", "clrmb");

                    var removedChipsLC=0;
                    int curBetOnLC;
                    if (betArray != null && betArray.Count > 0)
                    {
                        foreach (ISFSObject item in betArray)
                        {
                            int bet=item.GetInt("bet");
                            string seat=item.GetText("seat");
                            removedChipsLC += bet;
                            curBetOnLC = seatBetDict[seat];
                            curBetOnLC -= bet;
                            seatBetDict[seat] = curBetOnLC;
                            OnUndo(seat, curBetOnLC);
                        }
                    }

                    balance += removedChipsLC;
                    inPlay -= removedChipsLC;
                    GameUI.Instance.UpdateBalance(balance);
                    GameUI.Instance.UpdateInPlayChips(inPlay);

                    GroupBtnScript.RefreshInfoUI();
                    // For LC12, an empty table disables the BET button rather than REMOVE, and the
                    // double toggle is left alone.
                    if (gameController.seatBetDict.Count <= 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                    }
                    break;
                default:
                    // Unlisted game types return without touching the counters.
                    return;
            }
        }

        /// <summary>
        /// Doubles every bet it can afford and that stays within its limit. Seat bets are taken
        /// before group bets. Any exception, including one from ValidateDoubleBet, goes to onError
        /// instead of propagating, and nothing here runs before playstatus is true.
        /// </summary>
        public void SendDoubleRequest(Action<Exception> onError)
        {
            if (!playstatus) return;
                
            try
            {
                ValidateDoubleBet();
                ISFSObject sfsObject = new SFSObject();

                sfsObject.PutUtfString("cmd", "double");

                // totalChip is a running sum of the existing bets, which is also the extra stake
                // that doubling them needs. A key is kept only while the sum so far is within
                // balance.
                int totalChip = 0;

                List<string> seatsKey=new List<string>();

                foreach (KeyValuePair<string, int> pair in seatBetDict)
                {
                    // Example: balance 100 and seat bets 30, 50, 40 give running sums 30, 80 and
                    // 120. The first two seats are kept and the third is not, but totalChip still
                    // ends at 120.
                    totalChip += pair.Value;
                    if (totalChip <= balance)
                    {
                        seatsKey.Add(pair.Key);
                    }
                }

                foreach (KeyValuePair<string, int> pair in groupBetDict)
                {
                    totalChip += pair.Value;
                    if (totalChip <= balance)
                    {
                        seatsKey.Add(pair.Key);
                    }
                }

                UnityEngine.Debug.Log("chipsRequired after: " + totalChip);
                var chipsRequired = 0;
                var showMaxLimitAlert = false;

                foreach(var seatKey in seatsKey)
                {
                    var showMaxLimitAlertSeat =false;
                    // Group keys are not in seatBetDict, so their previous bet is read from
                    // groupBetDict.
                    var previousBet = 0;
                    if (seatBetDict.ContainsKey(seatKey))
                    {
                        previousBet = seatBetDict[seatKey];
                            
                    }
                    else
                    {
                        previousBet = groupBetDict[seatKey];
                    }
                       
                    var doubledChips = previousBet * 2;
                    UnityEngine.Debug.Log("doubledChips: "+doubledChips+",tripleBetLimit: "+ tripleBetLimit);

                    switch (UIManager.Instance.gameType)
                    {
                        case UIManager.GameType.DOUBLE_CHANCE:
                        case UIManager.GameType.RT1:
                        case UIManager.GameType.RT2:
                           
                            
                            // DOUBLE_CHANCE, RT1 and RT2 share one per-seat cap of 50000. Example:
                            // 30000 doubled to 60000 is refused, while 20000 doubled to 40000
                            // passes.
                            if (doubledChips > 50000){
                                showMaxLimitAlertSeat = true;
                            }
                            break;

                            case UIManager.GameType.GameJJ:
                            
                            // JJ uses a lower cap of 10000 on the doubled amount.
                            if (doubledChips > 10000){
                                showMaxLimitAlertSeat = true;
                            }
                            break;
                        default:
                            // Other types, RT3 included, pick the limit from the seat key's length
                            // (1, 2 or 3 characters). A key of any other length has no limit
                            // applied.
                            switch (seatKey.Length)
                            {
                                case 1: if (doubledChips > singleBetLimit)
                                    {
                                        showMaxLimitAlertSeat = true;
                                    }
                                    break;

                                case 2: if (doubledChips > doubleBetLimit)
                                    {
                                        showMaxLimitAlertSeat = true;
                                    }
                                    break;

                                case 3: if (doubledChips > tripleBetLimit)
                                    {
                                        showMaxLimitAlertSeat = true;
                                    }
                                    break;

                            }

                            break;
                    }

                    // A seat that passes is redrawn and stored at the doubled amount. Only its
                    // previous bet is added to chipsRequired, since the same amount was already in
                    // play. Example: 200 becomes 400, and chipsRequired grows by 200.
                    if (!showMaxLimitAlertSeat)
                    {
                        UpdateChipsOnSeat(seatKey, doubledChips);
                        if (groupBetDict.ContainsKey(seatKey)) groupBetDict[seatKey] = doubledChips;    // a group's bet stays a group bet
                        else seatBetDict[seatKey] = doubledChips;
                        chipsRequired += previousBet;

                        UIManager.Instance.UpdateButtonControl(seatKey.Length,previousBet,true);
                    }
                    else
                    {
                        // A refused seat keeps its bet. Its amount counted toward totalChip,
                        // though, so it can still trigger the not-enough-points alert below.
                        showMaxLimitAlert = showMaxLimitAlertSeat;
                    }
                }

                // This compares the full running sum with balance, so it fires whenever any bet
                // was left out for lack of points.
                if (totalChip > balance)
                {
                    UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
                    UIManager.Instance.alertDialog.SetActive(true);
                    UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
                    UIManager.Instance.Blink();
                }

                // When both alerts apply, the same dialog is reused and ends up showing the limit
                // text, because it is set last.
                if (showMaxLimitAlert)
                {
                    UIManager.Instance.alertDialog.SetActive(true);
                    UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("MAXIMUN BET LIMIT REACHED");
                    UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
                    UIManager.Instance.Blink();
                }

                // Only the doubled seats move chips from balance to in play. Refused or
                // unaffordable seats cost nothing.
                balance -= chipsRequired;
                inPlay += chipsRequired;
                GameUI.Instance.UpdateBalance(balance);
                GameUI.Instance.UpdateInPlayChips(inPlay);

                if (UIManager.Instance.gameType == UIManager.GameType.GameJJ)
                {
                    UIManager.Instance.game.GetComponent<GameJoker>().UpdateTotalBalanceGroup();
                }

              
            }
            catch (Exception ex)
            { 
                onError.Invoke(ex);
            }
        }

        /// <summary>
        /// Sorts a bet key into group or single. For DOUBLE_CHANCE, RT1 and RT2, exactly the
        /// strings "0" to "37" are singles and every other key is a group. For JJ, only the seven
        /// listed keys are groups. Every other game type reports false.
        /// </summary>
        private bool isGroupKey(string key)
        {
            bool isGroupKey = false;
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.DOUBLE_CHANCE:
                case UIManager.GameType.RT1:
                case UIManager.GameType.RT2:
                   
                    if (key == "0" || key == "37" || key == "1" || key == "2" || key == "3" || key == "4" ||
                         key == "5" || key == "6" || key == "7" || key == "8" || key == "9" || key == "10" ||
                         key == "11" || key == "12" || key == "13" || key == "14" || key == "15" || key == "16" ||
                         key== "17" || key == "18" || key == "19" || key == "20" || key == "21" || key == "22" ||
                         key == "23" || key == "24" || key == "25" || key == "26" || key == "27" || key == "28" ||
                         key == "29" || key == "30" || key == "31" || key == "32" || key == "33" || key == "34" ||
                         key == "35" || key == "36")
                    {
                        isGroupKey = false;
                    }
                    else
                    {
                        isGroupKey = true;
                    }
                    break;

                case UIManager.GameType.GameJJ:
                    if (key == "AK" || key == "AQ" || key == "AJ" || key == "AH" || key == "AD" || key == "AC" || key == "AS")
                    {
                        isGroupKey = true;
                    }
                    else
                    {
                        isGroupKey = false;
                    }
                    break;

                    default:
                    isGroupKey = false;
                    break;

            }

            return isGroupKey;
        }

        public void SendHistoryRequest()
        {
            // HandleHistory only reads gameHistoryList, so null is passed for its unused argument.
            HandleHistory(null);
        }

        /// <summary>
        /// Asks the server for a pay slip through SFSConnect. Nothing is sent while playstatus is
        /// false.
        /// </summary>
        public void SendPaySlipRequest()
        {
            if (!playstatus) return;

            ISFSObject sfsObject = new SFSObject();

            sfsObject.PutUtfString("cmd", "paySlip");

            SFSConnect.Instance.SendExtensionRequest("paySlip", sfsObject);
        }
    }
}
