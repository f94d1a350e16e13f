/*
 * Builds the bet payloads for each game type and sends them through SFSConnect as extension
 * requests, and keeps the local balance, inPlay and seat-bet state in step with the bet,
 * random-bet, clear and server-update paths. The shared dictionaries seatBetDict (seat name to
 * amount) and groupBetDict (group button name to amount) feed SendAllBetRequest. SendAllBetRequest
 * is gated by betSent, so it runs once until that flag is set back to false. playstatus gates the
 * random-bet and clear paths, and it is closed by the countdown at ten seconds. The focus and
 * pause handlers record how long the app was away and take that time off gameTime, or ask for a
 * reconnect once the round's time has run out.
 */
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Bitswarm;
using Sfs2X;
using Sfs2X.Core;
using System;

namespace Aptitude
{
    public partial class GameController : MonoBehaviour
    {
        /// <summary>
        /// Packs the current bets into one "bets" array and sends it under a command name that
        /// depends on the game type. S2W2, RT1, RT3, LC12 and the default branch use "PRINTER_BET",
        /// while JJ and RT2 use "bet". Every payload also carries cmd "bet".
        /// </summary>
        public void SendAllBetRequest(bool printerBet = false)
        {
            // Only the first call per betSent cycle sends anything. The flag is set after any
            // branch runs, even when both dictionaries are empty, so an empty bets array still
            // goes out and blocks later calls.
            if (!betSent)
            {
                // One array is shared by every branch, so each case adds straight bets first and
                // then group bets to the same list.
                ISFSArray betArray = new SFSArray();

                switch (UIManager.Instance.gameType)
                {
                    case UIManager.GameType.GameS2W2:
                        {
                            ISFSObject dataObj = new SFSObject();

                            // Only a non-empty round is copied into previousBet for the repeat
                            // button. previousBet is cleared first, so the later Add calls cannot
                            // meet a key left over from an earlier round.
                            if (seatBetDict.Count > 0)
                            {
                                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                UIManager.Instance.SwitchDouble(false);
                                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);

                                previousBet.Clear();

                                foreach (KeyValuePair<string, int> item  in seatBetDict)
                                {
                                    previousBet.Add(item.Key, item.Value);
                                }
                            }

                            // S2W2 uses the flat entry format {seat, bet} with no group id.
                            foreach (KeyValuePair<string, int> item in seatBetDict)
                            {
                                ISFSObject bet = new SFSObject();
                                bet.PutText("seat", item.Key);
                                bet.PutInt("bet", item.Value);
                                betArray.AddSFSObject(bet);
                            }
                            Debug.Log("Bets Placed");
                            dataObj.PutSFSArray("bets", betArray);
                            dataObj.PutUtfString("cmd", "bet");
                            SFSConnect.Instance.SendExtensionRequest("PRINTER_BET", dataObj);
                        }
                        break;
                    // JJ wraps each straight bet as a one-seat group. For example, {"7": 20}
                    // becomes {group_id: "GRP1", seats: [{seat: "7"}], bet: 20}.
                    case UIManager.GameType.GameJJ:
                        foreach (KeyValuePair<string, int> item in seatBetDict)
                        {
                            ISFSObject seat = new SFSObject();
                            ISFSObject bet = new SFSObject();
                            ISFSArray seats1 = new SFSArray();
                            bet.PutText("group_id", "GRP1");
                            seat.PutText("seat", item.Key);        //Straight up Bet
                            seats1.AddSFSObject(seat);
                            bet.PutSFSArray("seats", seats1);
                            bet.PutInt("bet", item.Value);
                            betArray.AddSFSObject(bet);
                        }

                        if (groupBetDict.Count > 0)
                        {
                            foreach (KeyValuePair<string, int> item in groupBetDict)
                            {
                                // Group keys are scene object names. The key must name an active
                                // GameObject that carries GroupButtonJJ, because a null from Find
                                // or GetComponent makes the next member access throw.
                                GroupButtonJJ gpButton = GameObject.Find(item.Key).GetComponent<GroupButtonJJ>();

                                ISFSObject group = new SFSObject();
                                ISFSArray betSeats = new SFSArray();

                                // The group id comes from the number of connected seats. For
                                // example, a button linking 4 seats yields "GRP4".
                                group.PutText("group_id", "GRP" + gpButton.ConnectButtons.Length);

                                // Every connected seat is listed so the payload names the exact
                                // seats the group amount covers.
                                foreach (string s in gpButton.ConnectButtons)
                                {
                                    ISFSObject sObj = new SFSObject();
                                    sObj.PutText("seat", s);
                                    betSeats.AddSFSObject(sObj);
                                }

                                group.PutSFSArray("seats", betSeats);
                                group.PutInt("bet", item.Value);

                                betArray.AddSFSObject(group);
                            }
                        }

                        ISFSObject dataObjj = new SFSObject();
                        dataObjj.PutSFSArray("bets", betArray);
                        dataObjj.PutUtfString("cmd", "bet");
                        SFSConnect.Instance.SendExtensionRequest("bet", dataObjj);
                        break;
                    // RT1 and RT3 share one format: straight bets use "R_GRP1", and group bets get
                    // an id chosen by seat count and bet type.
                    case UIManager.GameType.RT1:
                    case UIManager.GameType.RT3:
                        int seatCount = 0;

                        foreach (KeyValuePair<string, int> item in seatBetDict)
                        {
                            ISFSObject seat = new SFSObject();
                            ISFSObject bet = new SFSObject();
                            ISFSArray seats1 = new SFSArray();
                            bet.PutText("group_id", "R_GRP1");
                            seat.PutText("seat", item.Key);        //Straight up Bet
                            seats1.AddSFSObject(seat);
                            bet.PutSFSArray("seats", seats1);
                            bet.PutInt("bet", item.Value);

                            ISFSArray seats = new SFSArray();
                            seats = bet.GetSFSArray("seats");
                            seatCount = 0;
                            foreach (SFSObject s in seats)
                            {
                                seatCount++;
                            }
                            betArray.AddSFSObject(bet);
                        }

                        int count;
                        if (groupBetDict.Count > 0)
                        {
                            foreach (KeyValuePair<string, int> item in groupBetDict)
                            {
                                // The same name-based lookup as JJ, but with ButtonConnecter,
                                // whose _groupBetTypes tells apart groups that have the same seat
                                // count.
                                ButtonConnecter gpButton = GameObject.Find(item.Key).GetComponent<ButtonConnecter>();

                                ISFSObject group = new SFSObject();
                                ISFSArray betSeats = new SFSArray();

                                //for GRPR12 GRPC12
                                if (gpButton.ConnectButtons.Length == 12)
                                {
                                    // A 12-seat group is either a column (C1 to C3), sent as
                                    // "R_GRPC12", or a row (R1 to R3), sent as "R_GRPR12".
                                    if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.C1 || gpButton._groupBetTypes == ButtonConnecter.GroupBetType.C2 || gpButton._groupBetTypes == ButtonConnecter.GroupBetType.C3)
                                    {
                                        group.PutText("group_id", "R_GRPC12");
                                    }
                                    else if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.R1 || gpButton._groupBetTypes == ButtonConnecter.GroupBetType.R2 || gpButton._groupBetTypes == ButtonConnecter.GroupBetType.R3)
                                    {
                                        group.PutText("group_id", "R_GRPR12");
                                    }
                                }

                                else if (gpButton.ConnectButtons.Length == 18)
                                {
                                    // An 18-seat group can be a half (FH or SH), a colour or a
                                    // parity. Seat count alone cannot tell these apart, so each
                                    // bet type gets its own id.
                                    if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.FH)
                                    {
                                        group.PutText("group_id", "R_GRP1-18");
                                    }
                                    else if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.SH)
                                    {
                                        group.PutText("group_id", "R_GRP19-36");
                                    }
                                    else if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.RED)
                                    {
                                        group.PutText("group_id", "R_GRPR");
                                    }
                                    else if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.BLACK)
                                    {
                                        group.PutText("group_id", "R_GRPB");
                                    }
                                    else if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.ODD)
                                    {
                                        group.PutText("group_id", "R_GRPO");
                                    }
                                    else if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.EVEN)
                                    {
                                        group.PutText("group_id", "R_GRPE");
                                    }
                                }
                                else
                                {
                                    // Any other size falls back to a count-based id. For example,
                                    // a 6-seat group gives "R_GRP6".
                                    group.PutText("group_id", "R_GRP" + gpButton.ConnectButtons.Length);
                                }

                                foreach (string s in gpButton.ConnectButtons)
                                {
                                    ISFSObject sObj = new SFSObject();
                                    sObj.PutText("seat", s);
                                    betSeats.AddSFSObject(sObj);
                                }

                                group.PutSFSArray("seats", betSeats);
                                group.PutInt("bet", item.Value);

                                ISFSArray seats = new SFSArray();
                                seats = group.GetSFSArray("seats");
                                count = 0;
                                foreach (SFSObject seat in seats)
                                {
                                    count++;
                                }

                                betArray.AddSFSObject(group);
                            }
                        }

                        ISFSObject dataObj1 = new SFSObject();
                        dataObj1.PutSFSArray("bets", betArray);
                        dataObj1.PutUtfString("cmd", "bet");
                        // RT1 and RT3 go out as "PRINTER_BET", unlike RT2 below.
                        SFSConnect.Instance.SendExtensionRequest("PRINTER_BET", dataObj1);
                        Debug.Log("Printer bet");

                        break;

                    // RT2 builds the same straight and group entries as RT1 and RT3, including the
                    // same group-id mapping, and adds debug logging. It sends them under the "bet"
                    // command.
                    case UIManager.GameType.RT2:
                        {
                            int singleCount = 0;

                            foreach (KeyValuePair<string, int> item in seatBetDict)
                            {
                                ISFSObject seat = new SFSObject();
                                ISFSObject bet = new SFSObject();
                                ISFSArray seats1 = new SFSArray();
                                bet.PutText("group_id", "R_GRP1");
                                seat.PutText("seat", item.Key);        //Straight up Bet
                                seats1.AddSFSObject(seat);
                                bet.PutSFSArray("seats", seats1);
                                bet.PutInt("bet", item.Value);

                                ISFSArray seats = bet.GetSFSArray("seats");
                                singleCount = 0;
                                foreach (SFSObject s in seats)
                                {
                                    // Logs each seat in the one-seat array, so each straight bet
                                    // writes exactly one line with index 0.
                                    Debug.Log(s.GetText("seat") + " " + singleCount + " single ");
                                    singleCount++;
                                }
                                betArray.AddSFSObject(bet);
                            }

                            if (groupBetDict.Count > 0)
                            {
                                foreach (KeyValuePair<string, int> item in groupBetDict)
                                {
                                    ButtonConnecter gpButton = GameObject.Find(item.Key).GetComponent<ButtonConnecter>();

                                    ISFSObject group = new SFSObject();
                                    ISFSArray betSeats = new SFSArray();

                                    //for GRPR12 GRPC12
                                    if (gpButton.ConnectButtons.Length == 12)
                                    {
                                        if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.C1 || gpButton._groupBetTypes == ButtonConnecter.GroupBetType.C2 || gpButton._groupBetTypes == ButtonConnecter.GroupBetType.C3)
                                        {
                                            group.PutText("group_id", "R_GRPC12");
                                        }
                                        else if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.R1 || gpButton._groupBetTypes == ButtonConnecter.GroupBetType.R2 || gpButton._groupBetTypes == ButtonConnecter.GroupBetType.R3)
                                        {
                                            group.PutText("group_id", "R_GRPR12");
                                        }
                                    }
                                    else if (gpButton.ConnectButtons.Length == 18)
                                    {
                                        if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.FH)
                                        {
                                            group.PutText("group_id", "R_GRP1-18");
                                        }
                                        else if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.SH)
                                        {
                                            group.PutText("group_id", "R_GRP19-36");
                                        }
                                        else if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.RED)
                                        {
                                            group.PutText("group_id", "R_GRPR");
                                        }
                                        else if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.BLACK)
                                        {
                                            group.PutText("group_id", "R_GRPB");
                                        }
                                        else if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.ODD)
                                        {
                                            group.PutText("group_id", "R_GRPO");
                                        }
                                        else if (gpButton._groupBetTypes == ButtonConnecter.GroupBetType.EVEN)
                                        {
                                            group.PutText("group_id", "R_GRPE");
                                        }
                                    }
                                    else
                                    {
                                        group.PutText("group_id", "R_GRP" + gpButton.ConnectButtons.Length);
                                    }

                                    // Logs the chosen group id before the seats are attached.
                                    Debug.Log(group.GetText("group_id"));

                                    foreach (string s in gpButton.ConnectButtons)
                                    {
                                        ISFSObject sObj = new SFSObject();
                                        sObj.PutText("seat", s);
                                        betSeats.AddSFSObject(sObj);
                                    }

                                    group.PutSFSArray("seats", betSeats);
                                    group.PutInt("bet", item.Value);
                                    Debug.Log(group.GetInt("bet"));

                                    ISFSArray seats = group.GetSFSArray("seats");
                                    singleCount = 0;
                                    foreach (SFSObject seat in seats)
                                    {
                                        singleCount++;
                                    }

                                    betArray.AddSFSObject(group);
                                }
                            }

                            ISFSObject dataObjRT = new SFSObject();
                            dataObjRT.PutSFSArray("bets", betArray);
                            dataObjRT.PutUtfString("cmd", "bet");
                            // RT2 uses "bet" rather than "PRINTER_BET".
                            SFSConnect.Instance.SendExtensionRequest("bet", dataObjRT);
                        }
                        break;

                    // LC12 snapshots previousBet like S2W2 does, without the double switch. It
                    // sends only straight "GRP1" entries, so groupBetDict is not part of this
                    // payload.
                    case UIManager.GameType.LC12:

                        if (seatBetDict.Count > 0)
                        {
                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);

                            previousBet.Clear();

                            foreach (KeyValuePair<string, int> item in seatBetDict)
                            {
                                previousBet.Add(item.Key, item.Value);
                            }
                        }

                        // Logs how many straight bets will be packed.
                        Debug.Log(seatBetDict.Count + " seat bet count");

                        foreach (KeyValuePair<string, int> item in seatBetDict)
                        {
                            ISFSObject seat = new SFSObject();
                            ISFSObject bet = new SFSObject();
                            ISFSArray seats1 = new SFSArray();
                            Debug.Log(item.Key + " seatBet");
                            bet.PutText("group_id", "GRP1");
                            seat.PutText("seat", item.Key);        //Straight up Bet
                            seats1.AddSFSObject(seat);
                            bet.PutSFSArray("seats", seats1);
                            bet.PutInt("bet", item.Value);
                            betArray.AddSFSObject(bet);
                        }

                        ISFSObject dataObjLC = new SFSObject();
                        dataObjLC.PutSFSArray("bets", betArray);
                        dataObjLC.PutUtfString("cmd", "bet");
                        SFSConnect.Instance.SendExtensionRequest("PRINTER_BET", dataObjLC);
                        break;

                    // TRIPLE_CHANCE, GameS2W and any type not listed above, DOUBLE_CHANCE
                    // included, use the flat {seat, bet} format.
                    case UIManager.GameType.TRIPLE_CHANCE:
                    case UIManager.GameType.GameS2W:
                    default:
                        foreach (KeyValuePair<string, int> item in seatBetDict)
                        {
                            ISFSObject bet = new SFSObject();
                            bet.PutText("seat", item.Key);
                            bet.PutInt("bet", item.Value);
                            betArray.AddSFSObject(bet);
                        }

                        ISFSObject logDataObj = new SFSObject();
                        logDataObj.PutSFSArray("bets", betArray);
                        logDataObj.PutUtfString("cmd", "bet");
                        SFSConnect.Instance.SendExtensionRequest("PRINTER_BET", logDataObj);
                        break;
                }

                // Closes the gate for this round, whichever branch ran.
                betSent = true;
            }
            else
            {
                // Reached when a second submission arrives before betSent is set back to false.
                Debug.Log("bet Sent Failed");
            }
        }

        /// <summary>
        /// Replaces the previous random bets with a new set while betting is open. It takes the old
        /// seats off the board, refunds prevRandBets, then accepts each new bet that is within the
        /// limit for its seat length and charges only the accepted total.
        /// </summary>
        public void SendRandomBetRequest(int section, ISFSArray betArray, int tripleBetTabIndex, int prevRandBets, List<string> prevBetSeatList, int reqChips, int prevBet)
        {
            if (playstatus)
            {
                // Old random seats are removed only when the new set has entries. Each removal
                // also zeroes that seat's chips.
                if (betArray.Count > 0)
                {
                    foreach (string seat in prevBetSeatList)
                    {
                        seatBetDict.Remove(seat);
                        UpdateChipsOnSeat(seat, 0, false);

                        // When the last bet on the board goes, the in-play display is reset. The
                        // seat's digit count is passed as the section, for example "47" gives
                        // section 2.
                        if (seatBetDict.Count == 0)
                        {
                            UIManager.Instance.ResetInplayBets();
                            UIManager.Instance.UpdateButtonControl(seat.Length, 0, true);
                        }
                    }
                }

                ISFSObject dataObj = new SFSObject();
                dataObj.PutSFSArray("bets", betArray);
                dataObj.PutInt("section", section);
                dataObj.PutInt("tab_index", tripleBetTabIndex);
                dataObj.PutUtfString("cmd", "randomBet");

                // The refund comes before the new charge, so the net change is the difference. For
                // example, with balance 500, prevRandBets 30 and new bets of 10 and 20 all
                // accepted, balance ends at 500 + 30 - 30 = 500, and inPlay changes by 0.
                balance += prevRandBets;
                inPlay -= prevRandBets;

                int inlineBets = 0;
                bool greaterLimit = false;
                if (betArray != null && betArray.Count > 0)
                {
                    foreach (SFSObject item in betArray)
                    {
                        bool overLimit = false;
                        int amount = item.GetInt("bet");
                        string seat = item.GetText("seat");
                        // The limit is picked by seat length: 1 digit uses singleBetLimit, 2 uses
                        // doubleBetLimit, 3 uses tripleBetLimit. Any other length is never over
                        // the limit.
                        switch (seat.Length)
                        {
                            case 1:
                                if (amount > singleBetLimit)
                                {
                                    overLimit = true;
                                }
                                break;
                            case 2:
                                if (amount > doubleBetLimit)
                                {
                                    overLimit = true;
                                }
                                break;
                            case 3:
                                if (amount > tripleBetLimit)
                                {
                                    overLimit = true;
                                }
                                break;
                        }

                        if (!overLimit)
                        {
                            // The indexer overwrites rather than adds, so a seat that appears
                            // twice keeps the last amount shown on its chips. Every accepted
                            // entry, though, is added to inlineBets.
                            seatBetDict[seat] = amount;
                            UpdateChipsOnSeat(seat, amount, false); //SINGLE BET UPDATE**********
                            inlineBets += amount;

                            UIManager.Instance.UpdateButtonControl(section, curChip, true);
                        }
                        else
                        {
                            // A rejected bet is neither placed nor charged. It only flags the
                            // limit alert shown below.
                            greaterLimit = overLimit;
                        }
                    }
                }

                // Only the accepted total moves from balance to inPlay.
                balance -= inlineBets;
                inPlay += inlineBets;

                GameUI.Instance.UpdateBalance(balance);
                GameUI.Instance.UpdateInPlayChips(inPlay);

                // The alert is shown only while a game view is loaded, even though the balance
                // update above always happens.
                if (UIManager.Instance.game != null)
                {
                    if (greaterLimit)
                    {
                        UIManager.Instance.alertDialog.SetActive(true);
                        UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("MAXIMUN BET LIMIT REACHED");
                        UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
                        UIManager.Instance.Blink();
                    }
                }
            }
        }

        /// <summary>
        /// Applies a server bet confirmation for one seat to the local dictionary and to that
        /// seat's widget. "bet" and "seatno" are read for every game type before the switch.
        /// </summary>
        public void uiUpdate(ISFSObject dt)
        {
            int bet = dt.GetInt("bet");                                                         //retriving the bet amount
            string seat = dt.GetText("seatno");                                                 //retriving the seat in which the bet is placed 
            switch (UIManager.Instance.gameType)
            {
                // For TRIPLE_CHANCE the server's balance replaces the local field, while "inplay"
                // updates only the display and not the inPlay field.
                case UIManager.GameType.TRIPLE_CHANCE:
                    int section = dt.GetInt("section");
                    balance = dt.GetInt("balance");
                    GameUI.Instance.UpdateBalance(balance);
                    GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));
                    seatBetDict[seat] = bet;

                    // Three-digit seats sit on the tab numbered by their first digit. For example,
                    // "347" is found at tab 3, then "InnerFrame/347".
                    if (seat.Length == 3)
                    {
                        int tabId = Convert.ToInt32(seat.Substring(0, 1));
                        tripleNumberPanelSwitch tripleNumberPanelSwitch = GameObject.Find("Triple").GetComponent<tripleNumberPanelSwitch>();
                        Transform tabTransform = tripleNumberPanelSwitch.GetTabById(tabId).transform;
                        UISetup uiSetup = tabTransform.Find("InnerFrame/" + seat).GetComponent<UISetup>();
                        uiSetup.valueUpdates(bet);
                    }
                    else
                    {
                        // Shorter seats sit under "Container/". The named object must exist,
                        // because the check only covers a missing UISetup component, not a missing
                        // object.
                        if (GameObject.Find("Container/" + seat).GetComponent<UISetup>())
                        {
                            UISetup uiSetup = GameObject.Find("Container/" + seat).GetComponent<UISetup>();
                            uiSetup.valueUpdates(bet);
                        }
                    }
                    break;
                // DOUBLE_CHANCE takes the same authoritative balance and in-play display, and
                // updates a ButtonDC widget instead of UISetup.
                case UIManager.GameType.DOUBLE_CHANCE:
                    balance = dt.GetInt("balance");
                    GameUI.Instance.UpdateBalance(balance);
                    GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));
                    seatBetDict[seat] = bet;

                    if (GameObject.Find("Container/" + seat).GetComponent<ButtonDC>())
                    {
                        ButtonDC buttonDC = GameObject.Find("Container/" + seat).GetComponent<ButtonDC>();
                        buttonDC.valueUpdates(bet);
                    }
                    break;
                // Both S2W variants only refresh the seat widget under "BetContainer/". Balance
                // and seatBetDict are left alone.
                case UIManager.GameType.GameS2W2:
                case UIManager.GameType.GameS2W:
                    UISetup singleUI = GameObject.Find("BetContainer/" + seat).GetComponent<UISetup>();

                    if (singleUI)
                        singleUI.valueUpdates(bet);
                    break;
                // JJ, and any type not listed, changes nothing here.
                case UIManager.GameType.GameJJ:
                    break;
            }
        }

        /// <summary>
        /// Returns all in-play chips to the player and empties the board while betting is open,
        /// then calls Clear(). With betClr true, S2W and LC12 zero inPlay without refunding it. The
        /// countdown sends this at five seconds for types outside RT, S2W and JJ.
        /// </summary>
        public void SendClearRequest(bool betClr = false)
        {
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:
                    if (playstatus)
                    {
                        ISFSObject dataObj = new SFSObject();
                        dataObj.PutUtfString("cmd", "clear");

                        balance += inPlay;
                        inPlay = 0;
                        GameUI.Instance.UpdateInPlayChips(inPlay);
                        GameUI.Instance.UpdateBalance(balance);
                        UIManager.Instance.ResetInplayBets();
                        // TRIPLE_CHANCE has three sections, numbered 1 to 3, and each gets its
                        // button control reset.
                        for (int i = 1; i < 4; i++)
                        {
                            UIManager.Instance.UpdateButtonControl(i, 0, false);
                        }
                        Clear();
                    }
                    break;
                case UIManager.GameType.GameS2W2:
                case UIManager.GameType.GameS2W:
                    if (playstatus)
                    {
                        ISFSObject dataObj = new SFSObject();
                        dataObj.PutUtfString("cmd", "clear");

                        // The betClr path drops in-play chips without adding them back. For
                        // example, balance 400 and inPlay 50 end as 400 and 0, not 450 and 0.
                        if (betClr)
                        {
                            inPlay = 0;
                            GameUI.Instance.UpdateInPlayChips(inPlay);
                            GameUI.Instance.UpdateBalance(balance);
                        }
                        else
                        {
                            balance += inPlay;
                            inPlay = 0;
                            GameUI.Instance.UpdateInPlayChips(inPlay);
                            
                            GameUI.Instance.UpdateBalance(balance);
                        }
                        Clear();
                    }
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    if (playstatus)
                    {
                        ISFSObject dataObj = new SFSObject();
                        dataObj.PutUtfString("cmd", "clear");

                        balance += inPlay;
                        inPlay = 0;
                        GameUI.Instance.UpdateInPlayChips(inPlay);
                        GameUI.Instance.UpdateBalance(balance);
                        Clear();
                    }
                    break;
                case UIManager.GameType.GameJJ:
                    if (playstatus)
                    {
                        ISFSObject dataObj = new SFSObject();
                        dataObj.PutUtfString("cmd", "clear");

                        balance += inPlay;
                        inPlay = 0;
                        GameUI.Instance.UpdateInPlayChips(inPlay);
                        GameUI.Instance.UpdateBalance(balance);
                        // JJ also clears the group button amounts, which Clear() would otherwise
                        // leave on screen.
                        UIManager.Instance.game.GetComponent<GameJoker>().ClearGroupButtonValue();
                        Clear();
                    }
                    break;
                case UIManager.GameType.RT1:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT3:
                    // The RT types all take the same refund-and-clear path.
                    if (playstatus)
                    {
                        ISFSObject dataObj = new SFSObject();
                        dataObj.PutUtfString("cmd", "clear");

                        balance += inPlay;
                        inPlay = 0;
                        GameUI.Instance.UpdateInPlayChips(inPlay);
                        GameUI.Instance.UpdateBalance(balance);
                        Clear();
                    }
                    break;
                case UIManager.GameType.LC12:
                    if (playstatus)
                    {
                        ISFSObject dataObject = new SFSObject();
                        dataObject.PutUtfString("cmd", "clear");

                        // LC12 clears its group button values on both paths. Only the refund
                        // differs.
                        if (betClr)
                        {
                            inPlay = 0;
                            GameUI.Instance.UpdateInPlayChips(inPlay);
                            GameUI.Instance.UpdateBalance(balance);
                            UIManager.Instance.game.GetComponent<GameLC12>().ClearGroupButtonValue();
                        }
                        else
                        {
                            balance += inPlay;
                            inPlay = 0;
                            GameUI.Instance.UpdateInPlayChips(inPlay);
                            GameUI.Instance.UpdateBalance(balance);
                            UIManager.Instance.game.GetComponent<GameLC12>().ClearGroupButtonValue();
                        }
                        Clear();
                    }
                    break;
            }
        }

        /// <summary>
        /// Only logs the event and touches no state.
        /// </summary>
        private void OnUserLeaveRoom(BaseEvent evt)
        {
            Debug.Log("OnUserLeaveRoom");
        }

        /// <summary>
        /// Unsubscribes the extension-response handler before asking SFSConnect to shut down, so
        /// responses that arrive during teardown no longer reach this controller.
        /// </summary>
        public void Disconnect()
        {
            Debug.Log("player ------------ Disconnect");
            RemoveListener();
            SFSConnect.Instance.OnApplicationQuit();
        }

        /// <summary>
        /// Unity calls this when focus changes. Only a focus gain counts and runs the time-away
        /// correction.
        /// </summary>
        void OnApplicationFocus(bool isGameFocus)
        {
            if (isGameFocus)
            {
                focusCounter++;
                GoToMaximize();
            }
        }

        /// <summary>
        /// Application Pause on Browser Minimize / Mobile MultyTasking
        /// </summary>
        void OnApplicationPause(bool isGamePause)
        {
            // Unity calls this on pause. Only entering the pause stamps the start time.
            if (isGamePause)
            {
                pauseCounter++;
                GoToMinimize();
            }
        }

        /// <summary>
        /// to get Total Time Duration of Application Paused State
        /// </summary>
        public void GoToMinimize()
        {
            // Local clock time read later by GoToMaximize.
            lastMinimize = System.DateTime.Now;
            print("GC: GoToMinimize ");
        }

        /// <summary>
        /// To Calculate SpenT Time if Game Minimized
        /// </summary>
        public void GoToMaximize()
        {
            // Takes the time spent away off the round timer.
            print("GC: GoToMaximize");
            // The first focus gain does not count as a return.
            if (focusCounter >= 2)
            {
                // If no pause has been stamped, lastMinimize holds DateTime's default. The elapsed
                // time is then very large, so the reconnect path runs.
                minimizedSeconds = (System.DateTime.Now - lastMinimize).TotalSeconds;
                int secondsLeft = gameTime - (int)minimizedSeconds;
                print(("GC: Total Minimized Seconds : " + (int)minimizedSeconds + ", secondsLeft: " + secondsLeft));
                // For example, with gameTime 60 and 70 seconds away, secondsLeft is -10, so the
                // timer is zeroed and a reconnect is requested.
                if (secondsLeft <= 0)
                {
                    UpdateGameTimer(0);
                    SendReconnectRequest("reconnect");
                }
                else
                {
                    // With 60 seconds left and 25 away, secondsLeft is 35, so 25 is taken off.
                    // When more than 90 seconds would remain, nothing is subtracted.
                    if (secondsLeft > 0 && secondsLeft <= 90)
                    {
                        UpdateGameTimer((int)minimizedSeconds);
                    }
                }
            }
        }

        /// <summary>
        /// Unity calls this on exit. It hands shutdown to SFSConnect without removing the listener
        /// first.
        /// </summary>
        void OnApplicationQuit()
        {
            print("GC: OnApplicationQuit");
            SFSConnect.Instance.OnApplicationQuit();
        }
    }
}
