/*
 * Dispatches each SmartFoxServer extension response for the game screen by its command name,
 * updating the controller's balance, bet dictionaries, timers and UI singletons (UIManager,
 * GameUI) to match the server. A typical round runs "init" or "reconnect", then per-bet
 * acknowledgements ("betting", "double", "betarr", "clrmb", and so on), then "lucky" for the spin
 * result and "reset" for the next round. The "lucky" and "reset" cases share lastResponse so that
 * a repeat of either without the other in between stops the game. A reset that arrives while
 * gameTime is not zero is parked in resetData rather than applied. The countdown coroutine handle
 * is kept in counterCoroutine so that later cases can stop it before starting a new one.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

using UnityEngine.UI;


namespace Aptitude {
	public partial class GameController : MonoBehaviour {

		/// <summary>
		/// Runs on every extension response; cmd selects the case and dt carries the payload. Every
		/// case runs inside one try block, so a missing key or absent component throws partway
		/// through and is only logged, leaving the later steps of that case undone.
		/// </summary>
		private void OnExtensionResponse (string cmd, ISFSObject dt) {
			Debug.Log("exception called cmd: " + cmd);

			try {
				switch (cmd) {
				case "current_time":
					// The server's clock in seconds becomes the local gameTime; the "reset" case
					// uses it to decide whether to apply a new round at once or defer it.
					int timeSeconds = dt.GetInt("sec");
					gameTime = timeSeconds;
					Debug.Log("current time : " + timeSeconds);
					GameUI.Instance.UpdateTimer(timeSeconds);
					break;
				case "init":
					// Session start clears the local bet flags and in-play, unclaimed and
					// unclaimed-in-play totals before the server values are read.
					betSent = false;
					inPlay = 0;
					unClaimedAmount = 0;
					unclaimedBetInplay = 0;
					// Records "init" as the last response, so a following "lucky" or "reset" is
					// not treated as a duplicate.
					lastResponse = cmd;

					HandleInstantiatePlayer(dt);
					int serverBalance = dt.GetInt("balance");
					// The single, double and triple bet limits are taken from the server here and
					// again on every reset.
					singleBetLimit = dt.GetInt("single_bet_limit");
					doubleBetLimit = dt.GetInt("double_bet_limit");
					tripleBetLimit = dt.GetInt("triple_bet_limit");
					powerSpinMode = dt.GetBool("power_spin_mode");
					nextSpinHis = dt.GetText("next_spin");


					UIManager.Instance.AutoClaim = dt.GetBool("auto_claim");

					Debug.Log("next spin "+ nextSpinHis + " reseted "+UIManager.Instance.AutoClaim);

					// Only LC12 and GameS2W2 mirror the auto-claim flag onto their checkbox. LC12
					// only switches its box off and never on, while GameS2W2 copies the flag in
					// both directions.
					switch (UIManager.Instance.gameType) {
					case UIManager.GameType.LC12:
						if (!UIManager.Instance.AutoClaim){
							UIManager.Instance.game.GetComponent<GameLC12>().autoClaim.isOn = false;
						}
						break;
					case UIManager.GameType.GameS2W2:
						Debug.Log("auto claim "+ UIManager.Instance.AutoClaim);
						UIManager.Instance.game.GetComponent<GameSpin2>().autoClaimCheckBox.isOn = UIManager.Instance.AutoClaim;
						break;
					default:
						break;
					}

					UIManager.Instance.UpdateNextSpinTxt(nextSpinHis);

					// game_id is optional in init; when it is missing, spinID keeps whatever value
					// it already held.
					if (dt.ContainsKey("game_id")){
						spinID = dt.GetLong("game_id").ToString();

						// The numeric game id is split at half its digit count (rounded down), and
						// a two-letter game code is inserted at the split. For example, 123456
						// with TRIPLE_CHANCE gives "123" + "TC" + "456" = "123TC456", and the
						// five-digit 12345 gives "12TC345".
						int numCountSpin = spinID.Length/2;
						string half1 = spinID.Substring(0,numCountSpin);
						string half2 = spinID.Substring(numCountSpin,(spinID.Length-numCountSpin));

						switch (UIManager.Instance.gameType) {
						case UIManager.GameType.TRIPLE_CHANCE:
							spinID = half1+"TC"+half2;
							break;
						case UIManager.GameType.DOUBLE_CHANCE:
							spinID = half1+"DC"+half2;
							break;
						case UIManager.GameType.GameS2W2:
						case UIManager.GameType.GameS2W:
							spinID = half1+"SW"+half2;
							break;
						case UIManager.GameType.GameJJ:
							spinID = half1+"JJ"+half2;
							break;
						case UIManager.GameType.RT1:
						case UIManager.GameType.RT2:
						case UIManager.GameType.RT3:
							spinID = half1+"RT"+half2;
							break;
                        case UIManager.GameType.LC12:
                            spinID = half1 + "LC" + half2;
                            break;

                        // Game types without a code keep the plain numeric id.
                        default:
							
							break;
						}

					}
					// power_spin_value is read only in power spin mode; otherwise the multiplier
					// defaults to 1, so the UI always receives a usable value.
					if (powerSpinMode){
						powerSpinValue = dt.GetInt("power_spin_value");
					} else {
						powerSpinValue = 1;
					}

					UIManager.Instance.UpdatePowerModeBeforeSpin(powerSpinMode, powerSpinValue);

					this.balance = serverBalance;
					GameUI.Instance.UpdateBalance(serverBalance);
					// Builds the section-to-prize map. A section already present keeps its first
					// prize, so a repeated section in this payload, or a later init, does not
					// overwrite it.
					var priceArray = dt.GetSFSArray("prize_chips");

					if (priceArray != null && priceArray.Count > 0) {
						foreach (SFSObject j in priceArray) {
							int prize = j.GetInt("prize");
							int secID = j.GetInt("section");
							if (!this.betPriceMap.ContainsKey (secID)) {
								this.betPriceMap.Add (secID, prize);
							}
						}
					}
					this.gameStarted = dt.GetBool("started");

					// A zero or negative balance disables the password button.
					if (serverBalance <= 0)
					{
						UIManager.Instance.EnablePasswordButton(false);
					}

					// Any running countdown is stopped before a new one starts, and the new handle
					// is stored so that reconnect and reset can stop it later.
					StopCoroutine(StartCountdown());

					if (this.counterCoroutine != null) {
						StopCoroutine(counterCoroutine);
					}
					this.counterCoroutine = StartCoroutine(StartCountdown());
					break;
				case "reconnect":
					// Reconnect restores the player, the balance and the started flag, then
					// restarts the countdown. Unlike init, it does not touch the bet limits, the
					// game id or the power spin state.
					print("*** case reconnect start ****");

					// gameStarted is lowered before the countdown is stopped, and the server's
					// "started" value then sets it again below.
					gameStarted = false;

					StopCoroutine("StartCountdown");

					if (this.counterCoroutine != null) {
						StopCoroutine(counterCoroutine);
					}
					HandleInstantiatePlayer(dt);
					serverBalance = dt.GetInt("balance");
					this.balance = serverBalance;
					GameUI.Instance.UpdateBalance(serverBalance);
					this.gameStarted = dt.GetBool("started");

					if (serverBalance <= 0)
					{
						UIManager.Instance.EnablePasswordButton(false);
					}

					this.counterCoroutine = StartCoroutine(StartCountdown());

					print("*** case reconnect* end ***");
					break;
				case "timer":
					timeSeconds = dt.GetInt("sec");
					break;
				case "check_network_delay":
					// Answers the server's delay probe by sending a request with the same command
					// name straight back, giving the server a round trip it can time.
					ISFSObject obj = new SFSObject();
					obj.PutUtfString("cmd", "check_network_delay");
					SFSConnect.Instance.SendExtensionRequest ("check_network_delay", obj);
					break;
				case "lucky":
					
					// "lucky" and "reset" should alternate. If "lucky" arrives twice in a row with
					// no "reset" in between, SlowConnStopGame is called, but the result is still
					// processed below.
					if (lastResponse != cmd) {
						lastResponse = cmd;
					} else {
						SlowConnStopGame ();
					}

					// psv is the power spin multiplier for this result; any value above 1 switches
					// power spin mode on, and 1 or less switches it off.
					this.powerSpinValue = dt.GetInt("psv");
					Debug.Log(powerSpinValue + " psv");

					if (this.powerSpinValue > 1) {
						powerSpinMode = true;
					} else {
						powerSpinMode = false;
					}

					// Drops any reset that was deferred while the previous round's timer was still
					// running, so a stale reset is not applied after this result.
					this.resetData = null;


					// The balance is optional in a result payload; when it is absent, the previous
					// local balance stays in place.
					if (dt.ContainsKey ("balance")) { 
						this.balance = dt.GetInt("balance");
					}

					UpdateSpinHistory (dt);
					UpdateGameHistory (dt);

					UIManager.Instance.firstRun = false;

					if (this.waitForGame != null) {
						StopCoroutine(waitForGame);
					}

					// The result payload is handed to a fresh WaitForGameOver coroutine. Any
					// earlier one is stopped first, so only one result sequence runs at a time.
					this.waitForGame = WaitForGameOver(dt);
					StopCoroutine(waitForGame);
					StartCoroutine(waitForGame);

					break;

				case "betting":
					// A bet acknowledgement: the UI is redrawn from the payload, then the balance
					// and in-play totals are replaced by the server values.
					uiUpdate(dt);

					//Update Player Balance and In-play
					balance = dt.GetInt("balance");

					GameUI.Instance.UpdateBalance(this.balance);
					GameUI.Instance.UpdateInPlayChips (dt.GetInt ("inplay"));

					break;
				case "double":
					// Each seat entry holds a single key, the seat name, whose value is the
					// doubled bet, so the first key names the seat.
					var seats = dt.GetSFSArray("seats");
					if (seats!=null && seats.Count>0) {
						foreach (SFSObject j in seats) {
							string seat = j.GetKeys()[0];

							int doubleBet = j.GetInt (seat);
							UpdateChipsOnSeat (seat, doubleBet, false, false);

							// Removing before adding overwrites the stored bet. Dictionary.Add
							// throws on an existing key, and Remove is a no-op when the key is
							// absent.
							seatBetDict.Remove (seat);
							seatBetDict.Add (seat, doubleBet);							
						}
					} 			
					// Balance is optional here, but inplay is read unconditionally, so a payload
					// without it throws after the balance update.
					if (dt.ContainsKey ("balance")) {
						this.balance = dt.GetInt("balance");
					}

					GameUI.Instance.UpdateBalance(balance);
					GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));

					break;
				case "clear":
					// A server-side clear: in-play and balance come from the payload, and the
					// local chips are then cleared through Clear(false).
					GameUI.Instance.UpdateInPlayChips(dt.GetInt ("inplay"));
					UIManager.Instance.ResetInplayBets ();

					this.balance = dt.GetInt("balance");
					GameUI.Instance.UpdateBalance(this.balance);

					Clear (false);
					break;
				case "stop":
					// A server stop tears down the whole session: listeners, history, coroutines
					// and pending Invoke calls on SFSConnect are stopped, the login and lobby are
					// reset, and a retry panel plus a quit-enabled alert are shown.
					RemoveListener ();
					ClearHistory ();
					Clear (false);
					StopGame ();
					StopAllCoroutines ();
					Reset();
					SFSConnect.Instance.CancelInvoke ();
					UIManager.Instance.EnableHeader (false);
					UIManager.Instance.RestLoginAndLobby (true, false);
					UIManager.Instance.frontPanel.SetActive (true);
					UIManager.Instance.retryConPanel.SetActive (true);
					UIManager.Instance.alertDialog.GetComponent<AlertDialog> ().SetText ("Unable to connect server...");
					UIManager.Instance.alertDialog.GetComponent <AlertDialog>().quitB = true;
					UIManager.Instance.alertDialog.GetComponent <AlertDialog> ().ButtonEnable (true);
					UIManager.Instance.alertDialog.SetActive (true);					
					break;
				case "reset":

					// Clearing betSent here lets the player send bets again in the new round.
					betSent = false;

					// This uses the same alternation check as "lucky": a second "reset" with no
					// result in between triggers SlowConnStopGame, and the reset is still
					// processed.
					if (lastResponse != cmd) {
						lastResponse = cmd;
					} else {
						SlowConnStopGame ();
					}

					// A reset is only applied once the local countdown has reached zero. Otherwise
					// the whole payload is stored in resetData, and this handler does nothing more
					// with it (see the else branch).
					if (gameTime==0) {
						StopCoroutine(StartCountdown());

						if (this.counterCoroutine != null) {
							StopCoroutine(counterCoroutine);
						}

					GameObject gameCurrentObj = UIManager.Instance.game;
					GameUI.Instance.UpdateBalance(this.balance);
					nextSpinHis = dt.GetText("next_spin");

					// This value is overwritten by each game case below before it is shown, so
					// this first read only matters for game types with no case.
					string numSpin = dt.GetInt ("spin_no").ToString ();
					spinID = dt.GetLong ("game_id").ToString ();

					// The same half-split id formatting as in init is used. Here game_id is read
					// unconditionally, so a reset without it throws and the rest of the reset is
					// skipped.
					int numCount = spinID.Length/2;
					string half1 = spinID.Substring(0,numCount);
					string half2 = spinID.Substring(numCount,(spinID.Length-numCount));

					switch (UIManager.Instance.gameType) {
					case UIManager.GameType.TRIPLE_CHANCE:
						spinID = half1+"TC"+half2;
						break;
					case UIManager.GameType.DOUBLE_CHANCE:
						spinID = half1+"DC"+half2;
						break;
					case UIManager.GameType.GameS2W2:
					case UIManager.GameType.GameS2W:
						spinID = half1+"SW"+half2;
						break;
					case UIManager.GameType.GameJJ:
						spinID = half1+"JJ"+half2;
						break;

					case UIManager.GameType.RT1:
					case UIManager.GameType.RT2:
					case UIManager.GameType.RT3:
						spinID = half1+"RT"+half2;
						break;
					case UIManager.GameType.LC12:
						spinID = half1+"LC"+half2;
						break;


					default:

						break;
					}

					Debug.Log(spinID + " new Spin id");
					UIManager.Instance.UpdateHID(spinID);

					// For types other than the four listed, REPEAT is enabled from the bets
					// remembered before this round's copy is made below.
					switch (UIManager.Instance.gameType) {
					case UIManager.GameType.TRIPLE_CHANCE:
					case UIManager.GameType.DOUBLE_CHANCE:
					case UIManager.GameType.GameS2W2:
					case UIManager.GameType.GameS2W:
						break;
					default:
						if (previousBet.Count > 0 || previousGroupBet.Count > 0) {
							UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, true);
						}
						break;
					}

					if (UIManager.Instance.firstRun) {
						UIManager.Instance.firstRun=false;
					}

					// Each game type moves this round's seatBetDict (and, for some types,
					// groupBetDict) into previousBet/previousGroupBet for the REPEAT button. It
					// then reloads the limits, shows spin_no as the room id, marks the game
					// started, takes gameTime from "sec" and asks the server to clear the table.
					// The types differ in when the previous bets are replaced and when REPEAT is
					// enabled.
					switch (UIManager.Instance.gameType) {

					case UIManager.GameType.TRIPLE_CHANCE:
						// TRIPLE_CHANCE replaces the remembered bets only when bets were placed
						// this round, so a round with no bets keeps the earlier ones available for
						// REPEAT.
						inPlay = 0;
						if (seatBetDict.Count > 0){

							if (UIManager.Instance.firstRun) {
								
								UIManager.Instance.firstRun=false;
							}

							UIManager.Instance.SwitchDouble(false);

							previousBet.Clear();
							foreach(KeyValuePair<string,int> item in seatBetDict)
							{
								previousBet.Add(item.Key, item.Value);
							}
						}
						if (previousBet.Count > 0) {
							UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, true);

							UIManager.Instance.SwitchDouble(false);
						}
						playstatus = true;
						GameUI.Instance.UpdateMsg(playstatus);

						singleBetLimit = dt.GetInt("single_bet_limit");
						doubleBetLimit = dt.GetInt("double_bet_limit");
						tripleBetLimit = dt.GetInt("triple_bet_limit");

						// The frame and highlight animators are returned to their idle states
						// ready for the next spin.
						gameCurrentObj.GetComponent<Game>().frameSparkle.Play("FrameWinIdle");
						gameCurrentObj.GetComponent<Game>().highlightAnimator.Play("HighLightSparkleIdle");
						UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

						gameMan.clrAction(false);

						if ((gameCurrentObj != null)){
							gameCurrentObj.GetComponent<Game>().rightPanel.GetComponent<tripleNumberPanelSwitch>().Reset();
						}

						ISFSArray prizeAndSections = dt.GetSFSArray("prize_chips");
						if (prizeAndSections != null && prizeAndSections.Count > 0) {
							
							foreach (SFSObject obj1 in prizeAndSections) {
								obj1.GetInt ("prize");
								obj1.GetInt ("section");
							}
						}

						numSpin = dt.GetInt ("spin_no").ToString();
						GameUI.Instance.UpdateRoomID (numSpin);

						gameStarted = true;

						gameTime = dt.GetInt("sec");
						GameUI.Instance.UpdateTimer(gameTime);
						// Clearing lagProcessed at the start of each round allows lag handling to
						// run again for this round.
						lagProcessed = false;

						UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();

						UIManager.Instance.CloseWinDialog();

						GameUI.Instance.UpdateInPlayChips(inPlay);

						// The countdown is stopped here and restarted for all types after this
						// switch, using the new gameTime.
						if (counterCoroutine != null) {
							StopCoroutine(counterCoroutine);
						}
						UIManager.Instance.ResetInplayBets ();

						SendClearRequest (false);

						break;
					case UIManager.GameType.DOUBLE_CHANCE:

						// DOUBLE_CHANCE always replaces the remembered bets. A round with no bets
						// empties them and disables REPEAT, unlike TRIPLE_CHANCE.
						inPlay = 0;

						if (seatBetDict.Count > 0) {
							UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, true);

							UIManager.Instance.SwitchDouble (false);

							previousBet.Clear();
							foreach(KeyValuePair<string,int> item in seatBetDict)
							{
								previousBet.Add(item.Key, item.Value);
							}
						} else {
							previousBet.Clear();
							UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, false);

							UIManager.Instance.SwitchDouble (false);
						}
						playstatus = true;
						GameUI.Instance.UpdateMsg(playstatus);

						singleBetLimit = dt.GetInt("single_bet_limit");
						doubleBetLimit = dt.GetInt("double_bet_limit");
						tripleBetLimit = dt.GetInt("triple_bet_limit");
						UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
						gameMan.clrAction (false);

						prizeAndSections = dt.GetSFSArray("prize_chips");
						if (prizeAndSections != null && prizeAndSections.Count > 0) {

							foreach (SFSObject obj1 in prizeAndSections) {
								obj1.GetInt ("prize");
								obj1.GetInt ("section");
							}
						}

						numSpin = dt.GetInt ("spin_no").ToString();
						GameUI.Instance.UpdateRoomID (numSpin);

						gameStarted = true;

						gameTime = dt.GetInt("sec");
						GameUI.Instance.UpdateTimer(gameTime);
						lagProcessed = false;

						UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();

						UIManager.Instance.CloseWinDialog();

						GameUI.Instance.UpdateInPlayChips(inPlay);

						if (counterCoroutine != null) {
							StopCoroutine(counterCoroutine);
						}
						UIManager.Instance.ResetInplayBets ();

						SendClearRequest (false);

						break;
					case UIManager.GameType.GameJJ:
						// GameJJ clears both remembered dictionaries unconditionally, then refills
						// them from this round's single and group bets, so REPEAT offers only the
						// round just finished.
						inPlay = 0;

						previousBet.Clear();
						previousGroupBet.Clear();

						if (UIManager.Instance.game.GetComponent<GameJoker>().FirstGame){
							UIManager.Instance.game.GetComponent<GameJoker>().FirstGame = false;
						}
						if (seatBetDict.Count > 0) {
							foreach(KeyValuePair<string,int> item in seatBetDict)
							{
								previousBet.Add(item.Key, item.Value);
							}
						}
						if (groupBetDict.Count > 0) {
							foreach(KeyValuePair<string,int> item in groupBetDict)
							{
								previousGroupBet.Add(item.Key, item.Value);
							}
						}
						Debug.Log(previousBet.Count + " pr bet gr " + previousGroupBet.Count);
						playstatus = true;
						GameUI.Instance.UpdateMsg(playstatus);
						var rulesMultiplier = dt.GetText("rules");

						singleBetLimit = dt.GetInt("single_bet_limit");
						doubleBetLimit = dt.GetInt("double_bet_limit");
						tripleBetLimit = dt.GetInt("triple_bet_limit");
						UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
						gameMan.clrAction (false);

						prizeAndSections = dt.GetSFSArray("prize_chips");
						if (prizeAndSections != null && prizeAndSections.Count > 0) {

							foreach (SFSObject obj1 in prizeAndSections) {
								obj1.GetInt ("prize");
								obj1.GetInt ("section");
							}
						}

						numSpin = dt.GetInt ("spin_no").ToString();
						GameUI.Instance.UpdateRoomID (numSpin);

						gameStarted = true;

						gameTime = dt.GetInt("sec");
						GameUI.Instance.UpdateTimer(gameTime);
						lagProcessed = false;

						// Only seatBetDict is cleared here; groupBetDict keeps its entries into
						// the next round.
						seatBetDict.Clear();
						UIManager.Instance.CloseWinDialog();

						GameUI.Instance.UpdateInPlayChips(inPlay);

						SendClearRequest(false);
						if (previousBet.Count > 0 || previousGroupBet.Count>0) {
							UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, true);

							UIManager.Instance.SwitchDouble (false);
						}
						break;

					case UIManager.GameType.GameS2W:
						// GameS2W clears the remembered bets only when something was bet this
						// round, so after a round with no bets the older bets are still
						// repeatable.
						inPlay = 0;

						if (seatBetDict.Count > 0 || groupBetDict.Count>0) {
							previousBet.Clear ();
							previousGroupBet.Clear ();
						}

						if (seatBetDict.Count > 0) {

							foreach(KeyValuePair<string,int> item in seatBetDict)
							{
								previousBet.Add(item.Key, item.Value);
							}
						} 

						if (groupBetDict.Count > 0) {
							foreach(KeyValuePair<string,int> item in groupBetDict)
							{
								previousGroupBet.Add(item.Key, item.Value);
							}
						}

						playstatus = true;
						GameUI.Instance.UpdateMsg(playstatus);

						singleBetLimit = dt.GetInt("single_bet_limit");
						doubleBetLimit = dt.GetInt("double_bet_limit");
						tripleBetLimit = dt.GetInt("triple_bet_limit");

						UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

						prizeAndSections = dt.GetSFSArray("prize_chips");
						if (prizeAndSections != null && prizeAndSections.Count > 0) {
							foreach (SFSObject obj1 in prizeAndSections) {
								obj1.GetInt ("prize");
								obj1.GetInt ("section");
							}
						}

						numSpin = dt.GetInt ("spin_no").ToString();
						GameUI.Instance.UpdateRoomID (numSpin);
						UIManager.Instance.UpdateNextSpinTxt(nextSpinHis);

						gameStarted = true;

						gameTime = dt.GetInt("sec");
						GameUI.Instance.UpdateTimer(gameTime);
						lagProcessed = false;

						UIManager.Instance.CloseWinDialog();

						// GameS2W is the only reset case that passes true to SendClearRequest.
						SendClearRequest(true);

						// A positive unclaimed amount stays on the win display across the new
						// round.
						if (unClaimedAmount > 0) {
							UIManager.Instance.winTxt(unClaimedAmount.ToString());
						}

						break;

					case UIManager.GameType.RT1:
					case UIManager.GameType.RT2:
					case UIManager.GameType.RT3:

					// For RT games, the copy below adds this round's bets to previousBet. RT3 with
					// nothing on the table skips the clear above, so those earlier entries remain.
					inPlay = 0;
					if (UIManager.Instance.gameType != UIManager.GameType.RT3 || seatBetDict.Count > 0 || groupBetDict.Count > 0) {	// RT3: TAKE has cleared the table, keep the bets taken at the spin
					previousBet.Clear ();
					previousGroupBet.Clear ();
					}


						// Only RT2 re-enables its timed buttons at the start of a round.
						if (UIManager.Instance.gameType == UIManager.GameType.RT2) {
							UIManager.Instance.EnableTimedButtons (true);
						}

						if (seatBetDict.Count > 0) {

							foreach(KeyValuePair<string,int> item in seatBetDict)
							{
								previousBet.Add(item.Key, item.Value);
							}
						} 

						if (groupBetDict.Count > 0) {
							foreach(KeyValuePair<string,int> item in groupBetDict)
							{
								previousGroupBet.Add(item.Key, item.Value);
							}
						}

						// RT3 never enables REPEAT here; "claim_today_tickets" enables it after a
						// successful take.
						if (UIManager.Instance.gameType != UIManager.GameType.RT3) {
							if (seatBetDict.Count > 0 || groupBetDict.Count>0) {
								UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, true);
							}
						}

						playstatus = true;
						UIManager.Instance.startG = true;
						GameUI.Instance.UpdateMsg(playstatus);

						var ruleset = dt.GetText("rules");

						singleBetLimit = dt.GetInt("single_bet_limit");
						doubleBetLimit = dt.GetInt("double_bet_limit");
						tripleBetLimit = dt.GetInt("triple_bet_limit");

						UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

						if ((gameCurrentObj != null)){

							UIManager.Instance.winMarker.SetActive(false);
						}

						prizeAndSections = dt.GetSFSArray("prize_chips");
						if (prizeAndSections != null && prizeAndSections.Count > 0) {
							foreach (SFSObject obj1 in prizeAndSections) {
								obj1.GetInt ("prize");
								obj1.GetInt ("section");
							}
						}

						numSpin = dt.GetInt ("spin_no").ToString();
						GameUI.Instance.UpdateRoomID (numSpin);

						gameStarted = true;

						gameTime = dt.GetInt("sec");

					UIManager.Instance.winMarker.SetActive(false);


						lagProcessed = false;

						// RT games clear both bet dictionaries after copying them, so the next
						// round starts with an empty table.
						seatBetDict.Clear();
						groupBetDict.Clear();
						UIManager.Instance.CloseWinDialog();

							// RT resets do not update the timer inside this case; the shared
							// UpdateTimer call after the switch shows the new gameTime.
							GameUI.Instance.UpdateInPlayChips (inPlay);
							SendClearRequest (false);
							gameMan.clrAction (false);

					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, true);

					break;
				case UIManager.GameType.GameS2W2:

					inPlay = 0;

					// GameS2W2 unlocks its evens, odds, lower, higher and info buttons for the new
					// betting window.
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.EVENS, true);
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.ODDS, true);
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.LOWER, true);
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.HIGHER, true);
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, true);


					// GameS2W2 replaces the remembered bets only when bets were placed, and
					// enables REPEAT whenever any remembered bets exist.
					if (seatBetDict.Count > 0) {
						UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, true);

						UIManager.Instance.SwitchDouble (false);

						previousBet.Clear();
						foreach(KeyValuePair<string,int> item in seatBetDict)
						{
							previousBet.Add(item.Key, item.Value);
						}
					} 
					if (previousBet.Count > 0) {
						UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, true);
						UIManager.Instance.SwitchDouble (false);
					}

					playstatus = true;
					GameUI.Instance.UpdateMsg(playstatus);

					ruleset = dt.GetText("rules");

					singleBetLimit = dt.GetInt("single_bet_limit");
					doubleBetLimit = dt.GetInt("double_bet_limit");
					tripleBetLimit = dt.GetInt("triple_bet_limit");

					UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

					gameMan.clrAction (false);

					UIManager.Instance.UpdateNextSpinTxt(nextSpinHis);

					prizeAndSections = dt.GetSFSArray("prize_chips");
					if (prizeAndSections != null && prizeAndSections.Count > 0) {
						
						foreach (SFSObject obj1 in prizeAndSections) {
							obj1.GetInt ("prize");
							obj1.GetInt ("section");
						}
					}

					numSpin = dt.GetInt ("spin_no").ToString();
					GameUI.Instance.UpdateRoomID (numSpin);

					gameStarted = true;

					gameTime = dt.GetInt("sec");
					Debug.Log(gameTime);

                        lagProcessed = false;

					UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();

					seatBetDict.Clear();
					UIManager.Instance.CloseWinDialog();

					GameUI.Instance.UpdateInPlayChips (inPlay);

					SendClearRequest (false);

					break;

				case UIManager.GameType.LC12:
						// LC12 reloads the next-spin text from the payload before passing it to
						// its game component below.
						inPlay = 0;

						nextSpinHis = dt.GetText("next_spin");
						
						// The component's FirstGame flag is lowered once the first real round
						// begins.
						if (UIManager.Instance.game.GetComponent<GameLC12>().FirstGame){
							UIManager.Instance.game.GetComponent<GameLC12>().FirstGame = false;
						}
					playstatus = true;
					GameUI.Instance.UpdateMsg(playstatus);

					ruleset = dt.GetText("rules");

					singleBetLimit = dt.GetInt("single_bet_limit");
					doubleBetLimit = dt.GetInt("double_bet_limit");
					tripleBetLimit = dt.GetInt("triple_bet_limit");

					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, true);
						
					UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

						gameMan.clrAction (false);

						if ((gameCurrentObj != null)){
							gameCurrentObj.GetComponent<GameLC12>().UpdateNextSpinTxt(nextSpinHis);
						}

						prizeAndSections = dt.GetSFSArray("prize_chips");
						if (prizeAndSections != null && prizeAndSections.Count > 0) {
							foreach (SFSObject obj1 in prizeAndSections) {
								obj1.GetInt ("prize");
								obj1.GetInt ("section");
							}
						}

						numSpin = dt.GetInt ("spin_no").ToString();
						GameUI.Instance.UpdateRoomID (numSpin);

						gameStarted = true;

						gameTime = dt.GetInt("sec");
						GameUI.Instance.UpdateTimer(gameTime);
						lagProcessed = false;

						
						// Only seatBetDict is cleared for LC12, and no REPEAT handling takes place
						// in this case.
						seatBetDict.Clear();
						UIManager.Instance.CloseWinDialog();

						GameUI.Instance.UpdateInPlayChips (inPlay);

						SendClearRequest (false);

						break;

				}

				// Every applied reset ends by showing the new gameTime, starting a fresh countdown
				// and asking the server for the current time so that the local clock re-syncs.
				GameUI.Instance.UpdateTimer(gameTime);
				this.counterCoroutine = StartCoroutine(StartCountdown());
				SendCurrentTimeRequest();
				} else {
					// The reset payload is kept for later, and a following "lucky" sets it back to
					// null.
					this.resetData = dt;
				}


				break;
			case "history":
				HandleHistory (dt);
				break;
			case "bet_saved":
					// A bet acknowledgement reopens betting. A ticket_id of 0 means the server did
					// not save the ticket.
					betSent = false;
					this.ticketID = dt.GetLong ("ticket_id").ToString ();
					Debug.Log(ticketID + " bet saved");
					nextSpinHis = dt.GetText("next_spin");

					if (dt.GetLong ("ticket_id") == 0) {
							UIManager.Instance.UpdateStatusMsg(Constants.TICKET_SAVED_FAILED);
					} else {
							switch (UIManager.Instance.gameType) {
                              case UIManager.GameType.LC12:
                              case UIManager.GameType.GameS2W2:
									UIManager.Instance.UpdateStatusMsg (Constants.TICKET_SAVED + ticketID);

									// For LC12 and GameS2W2, the ticket details are read from the
									// nested bet_data object.
									SFSObject additionalData = (SFSObject)dt.GetSFSObject ("bet_data");

									long ticketId;
									string nextSpin, ticketTime;
									int totalBet = 0;

									Debug.Log(additionalData);

									//New GameID
									var gameIDorigNumber = additionalData.GetInt("game_id").ToString();
									
									// bet_data's game_id is formatted with the same half-split
									// rule used for spin ids.
									int numCountSpin = gameIDorigNumber.Length/2;
									string half1 = gameIDorigNumber.Substring(0,numCountSpin);
									string half2 = gameIDorigNumber.Substring(numCountSpin,(gameIDorigNumber.Length-numCountSpin));
									
									switch (UIManager.Instance.gameType) {
									case UIManager.GameType.TRIPLE_CHANCE:
										gameIDorigNumber = half1+"TC"+half2;
										break;
									case UIManager.GameType.DOUBLE_CHANCE:
										gameIDorigNumber = half1+"DC"+half2;
										break;
									case UIManager.GameType.GameS2W2:
									case UIManager.GameType.GameS2W:
										gameIDorigNumber = half1+"SW"+half2;
										break;
									case UIManager.GameType.GameJJ:
										gameIDorigNumber = half1+"JJ"+half2;
										break;
									case UIManager.GameType.RT1:
									case UIManager.GameType.RT2:
									case UIManager.GameType.RT3:
										gameIDorigNumber = half1+"JJ"+half2;
										break;
                                    case UIManager.GameType.LC12:
                                        gameIDorigNumber = half1 + "LC" + half2;
                                        break;


                                    default:
										
										break;
									}
                                    ticketId = additionalData.GetLong("ticket_id");
									nextSpin = additionalData.GetText("next_spin");
									ticketTime = additionalData.GetText("ticket_time");


									List<Bets> sb = new List<Bets>(); //Single's info
									List<Bets> db = new List<Bets>(); //Double's info
									List<Bets> tb = new List<Bets>(); //Triple's info
									List<GroupBets> gb = new List<GroupBets>(); //Group bets info


									// Each seat's chips arrive as a float and are truncated to
									// whole chips before being added to totalBet. For example, a
									// seat holding 2.9 counts as 2.
									var seatsObjArr = (SFSArray)additionalData.GetSFSArray("seats");
									foreach (SFSObject item in seatsObjArr)
									{
										long chips;

										string seat = item.GetText("seat");
										chips =  (long)item.GetFloat("chips");

										totalBet += (int)chips;

										// Group-style games record each seat as a group bet named
										// by itself. The other games sort bets by seat name
										// length, with one, two and three characters giving
										// singles, doubles and triples; any other length is
										// dropped.
										switch (UIManager.Instance.gameType) {
										case UIManager.GameType.TRIPLE_CHANCE:
										case UIManager.GameType.DOUBLE_CHANCE:
										case UIManager.GameType.GameS2W2:
										case UIManager.GameType.GameJJ:
                                            GroupBets groupBets1 = new GroupBets (seat, seat,(int)chips, 0);
												gb.Add (groupBets1);
											break;
										default:
											Bets betOne = new Bets (seat, (int)chips, 0);
												switch (seat.Length) {
												case 1:
													sb.Add (betOne);
													break;
												case 2:
													db.Add (betOne);
													break;
												case 3:
													tb.Add (betOne);
													break;
												}
											break;
										}
									}
									break;
                              case UIManager.GameType.RT1:
                              case UIManager.GameType.RT3:
                              case UIManager.GameType.GameS2W:
									// For RT1, RT3 and GameS2W, a saved ticket locks further
									// betting until the winnings are taken ("claim_today_tickets"
									// with claimed set to true unlocks it).
									allowBetting = false;
									UIManager.Instance.UpdateStatusMsg (Constants.BET_ACCEPTED);
									break;
                              default:
									// All other games confirm the ticket and immediately ask the
									// server to clear the table.
									UIManager.Instance.UpdateStatusMsg (Constants.TICKET_SAVED + ticketID);
									SendClearRequest (true);
									break;
							}

					}

						UIManager.Instance.Blink ();


				string sqlFormattedDate = DateTime.Now.ToString("MM-dd-yyyy hh:mm tt");

						// This balance is read as a long and cast to int, whereas most other cases
						// read it with GetInt.
						if (dt.ContainsKey("balance")) {
							balance = (int)dt.GetLong("balance");
						}
						GameUI.Instance.UpdateBalance(this.balance);
				break;
			case "not_claimed":
				// The server reports unclaimed winnings: the table is cleared, betting is blocked
				// and the TAKE button is offered.
				SendClearRequest (false);
				allowBetting = false;
				UIManager.Instance.EnablePlayButton (UIManager.ButtonType.TAKE, true);
				break;
			case "claim_ticket":
				this.ticketID = dt.GetLong ("ticket_id").ToString ();
				// A ticket_id of 0 marks a rejected claim. The balance only changes when the claim
				// succeeds and the payload carries a balance.
				if (dt.GetLong ("ticket_id") == 0) {
					UIManager.Instance.UpdateStatusMsg (Constants.INVALID_CLAIM);
				} else {
					UIManager.Instance.UpdateStatusMsg (Constants.TICKET_CLAIMED);

						if (dt.ContainsKey("balance")) {
							balance = (int)dt.GetLong("balance");
						}
						GameUI.Instance.UpdateBalance(this.balance);
					}

				UIManager.Instance.Blink ();

				// An open info panel is refreshed so the claimed ticket's new state appears.
				if (UIManager.Instance.infoPanel.activeSelf) {
					UIManager.Instance.OnHistoryPressed ();
				}
				break;
			case "auto_claim":
				// The auto-claim setting is taken from the server reply, and the checkbox locked
				// for the request is made interactable again.
				UIManager.Instance.AutoClaim = dt.GetBool("auto_claim");

				Debug.Log ("res AutoClaim: "+UIManager.Instance.AutoClaim);
				if (UIManager.Instance.AutoClaim){
					UIManager.Instance.UpdateStatusMsg ("AUTO CLAIM ENABLED");
				}else{
					UIManager.Instance.UpdateStatusMsg ("AUTO CLAIM DISABLED");
				}
					switch (UIManager.Instance.gameType) {
                       case UIManager.GameType.LC12:
							UIManager.Instance.AutoClaim = dt.GetBool("auto_claim");
							UIManager.Instance.game.GetComponent<GameLC12>().autoClaim.interactable = true;
							break;
					// Every game type except LC12 looks up a GameSpin2 component here.
					default:
						UIManager.Instance.game.GetComponent<GameSpin2>().autoClaimCheckBox.interactable = true;
						break;
					}
				UIManager.Instance.Blink();
				Debug.Log(dt.GetBool("auto_claim")+" auto claim");
				break;
			case "claim_today_tickets":
				Debug.Log("Balance "+balance);
					// The balance is applied whether or not the take succeeded.
					balance = (int)dt.GetLong("balance");
				Debug.Log("Balance "+balance);
				GameUI.Instance.UpdateBalance(this.balance);
				Debug.Log ("Claimed " + dt.GetBool ("claimed"));
				// A successful take returns the game to betting: the unclaimed amount and in-play
				// are zeroed, the win text is set to "0", the timer is unhidden and the local
				// chips are cleared at the end.
				if (dt.GetBool ("claimed")) {
					ShowSpinHistory ();
					allowBetting = true;
					unClaimedAmount = 0;
					betClaimed = true;
					UIManager.Instance.winTxt("0");
					hideTimer = false;
					inPlay = 0;
					GameUI.Instance.UpdateInPlayChips (inPlay);
					switch (UIManager.Instance.gameType) {
					case UIManager.GameType.RT1:
					case UIManager.GameType.RT2:
						UIManager.Instance.UpdateStatusMsg(Constants.BET_TIME);
						break;
					case UIManager.GameType.RT3:
						UIManager.Instance.UpdateStatusMsg(Constants.BET_TIME);
						UIManager.Instance.game.GetComponent<GameR3>().DisableBetButtonAnim();
						break;
					case UIManager.GameType.GameS2W:
						UIManager.Instance.game.GetComponent<GameSpinPrint>().DisableButtonAnim();
						UIManager.Instance.UpdateStatusMsg(Constants.BET_TIME);
						break;
					default:
						UIManager.Instance.UpdateStatusMsg(Constants.ALL_TICKETS_CLAIMED);
						break;
					}

					Debug.Log(previousBet.Count + " " + previousGroupBet.Count);
					// After a take, remembered bets enable REPEAT. RT3 and GameS2W also turn BET
					// off, so the player chooses between repeating and betting afresh.
					if (previousBet.Count > 0 || previousGroupBet.Count>0) {
						UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, true);
						switch (UIManager.Instance.gameType) {
						case UIManager.GameType.RT3:
						case UIManager.GameType.GameS2W:
							UIManager.Instance.EnablePlayButton (UIManager.ButtonType.BET, false);
							UIManager.Instance.SwitchBet (false);
							break;
						default:
							break;
						}
					}
					if (UIManager.Instance.infoPanel.activeSelf) {
						UIManager.Instance.OnHistoryPressed ();
					}
					Clear (false);
				} else {
					// A failed take leaves betting blocked and offers TAKE again.
					UIManager.Instance.UpdateStatusMsg (Constants.TAKE_FAILED);
					UIManager.Instance.EnablePlayButton (UIManager.ButtonType.TAKE, true);
				}
				break;
			case "delete":
					// The delete reply always carries the balance, even when cancellation fails.
					balance = (int)dt.GetLong("balance");
					GameUI.Instance.UpdateBalance(this.balance);

				if (dt.GetLong ("ticket_id") == 0) {
					UIManager.Instance.UpdateStatusMsg (Constants.TICKET_CANCEL_FAILED);
				} else {
					UIManager.Instance.UpdateStatusMsg (Constants.TICKET_CANCELED);
					if (UIManager.Instance.infoPanel.activeSelf) {
						UIManager.Instance.OnHistoryPressed ();
					}
				}

				UIManager.Instance.Blink ();
				Debug.Log(balance);
				Debug.Log(dt.GetLong ("ticket_id").ToString () + " delete ticket");

				string delTicketID = dt.GetLong ("ticket_id").ToString ();
				MultiBet objectToRemove = null;

				// The search keeps the last history entry whose ticketID matches. When none match,
				// Remove is given null, which removes nothing from a List.
				foreach (MultiBet st in multiBetHistory) {
					if (st.ticketID == delTicketID) {
						objectToRemove = st;
					}
				}

				multiBetHistory.Remove (objectToRemove);
				break;
			case "reBet":
					// A server-side rebet: each seat's chips are redrawn and stored, overwriting
					// any existing entry, before the totals are updated.
					var arr = dt.GetSFSArray("seats");
					if (arr!=null && arr.Count>0) {
						foreach (SFSObject j in arr) {
							string seatNo = j.GetText("seat");
							int bet = j.GetInt("bet");
							UpdateChipsOnSeat(seatNo, bet, false, false);
							seatBetDict.Remove(seatNo);
							seatBetDict.Add(seatNo, bet);
						}
					}   
					this.balance = dt.GetInt("balance");
					GameUI.Instance.UpdateBalance(this.balance);
					GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));
					break;
			case "clrsb":
					this.balance = dt.GetInt("balance");
					// The reply reports a single seat's remaining bet. Zero or less undoes that
					// seat's selection and drops it from seatBetDict, while a positive amount
					// overwrites the stored bet and is applied through OnUndo.
					string seatNumber = dt.GetText("seatno");
					int seatBet = dt.GetInt("bet");
					if (seatBet <= 0){
						revertUISelectionSystem(seatNumber);
					}

					GameUI.Instance.UpdateBalance(this.balance);
					GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));

					if(seatBetDict.ContainsKey(seatNumber) && seatBet <= 0) {
						seatBetDict.Remove(seatNumber);
					}

					if (seatBet > 0) {
						seatBetDict.Remove(seatNumber);
						seatBetDict.Add (seatNumber, seatBet);
						OnUndo (seatNumber, seatBet);
					}
					break;
			case "betarr":

				// Each listed seat gets its chips drawn and its bet stored, overwriting any
				// earlier entry; the group info panel is then refreshed.
				var barr = dt.GetSFSArray("bets");
				if (barr!=null && barr.Count>0) {
					foreach (SFSObject j in barr) {
						
						int bet = j.GetInt("bet");
						string seatNo = j.GetText("seat");

						UpdateChipsOnSeat(seatNo, bet, false, false);
						seatBetDict.Remove(seatNo);
						seatBetDict.Add(seatNo, bet);
					}
				}

				this.balance = dt.GetInt("balance");
				GameUI.Instance.UpdateBalance(this.balance);
				GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));

				GroupBtnScript.RefreshInfoUI ();
				break;
			case "clrmb":
					// A multi-seat removal: each listed seat is redrawn, and it stays in
					// seatBetDict only while its remaining bet is above zero.
					var arrmb = dt.GetSFSArray("bets");
					if (arrmb!=null && arrmb.Count>0) {
						foreach (SFSObject j in arrmb) {
							
							int bet = j.GetInt("bet");
							string seatNo = j.GetText("seat");
							UpdateChipsOnSeat(seatNo, bet, false, false);
							seatBetDict.Remove(seatNo);
						
							if (bet>0)
								seatBetDict.Add(seatNo, bet);
						}
					}   
					this.balance = dt.GetInt("balance");
					Debug.Log("OnExtensionResponse : clrmb Ack..... " + dt.GetInt("inplay"));
					GameUI.Instance.UpdateBalance(this.balance);
					GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));
					GroupBtnScript.RefreshInfoUI ();

					// If seats still hold bets, the buttons stay as they are. Once
					// gameController.seatBetDict is empty, the clear, double and remove controls
					// are switched off and remove mode ends.
					if (gameController.seatBetDict.Count > 0) {
						break;
					}
					UIManager.Instance.EnablePlayButton (UIManager.ButtonType.CLEAR, false);
					UIManager.Instance.EnablePlayButton (UIManager.ButtonType.DOUBLE, false);
					UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REMOVE, false);
					UIManager.Instance.RemoveMode = false;
					UIManager.Instance.SwitchDouble (false);
					break;
			case "randomBet":
					
					// Random bets are applied like a rebet: each seat is drawn and stored,
					// overwriting any existing value.
					var arr1 = dt.GetSFSArray("bets");
					if (arr1!=null && arr1.Count>0) {
						foreach (SFSObject j in arr1) {
							
							int bet = j.GetInt("bet");
							string seatNo = j.GetText("seat");
							UpdateChipsOnSeat(seatNo, bet, false, false);
							seatBetDict.Remove(seatNo);
							seatBetDict.Add(seatNo, bet);
						}
					}   
					this.balance = dt.GetInt("balance");
					GameUI.Instance.UpdateBalance(this.balance);
					GameUI.Instance.UpdateInPlayChips(dt.GetInt("inplay"));
					break;
			case "paySlip":
					// The three pay slip arrays are passed with levels 1, 2 and 3, matching the
					// single, double and triple bet tiers.
					var sbReq = dt.GetSFSArray("sb_pay_slip");
					var dbReq = dt.GetSFSArray("db_pay_slip");
					var tbReq = dt.GetSFSArray("tb_pay_slip");

					UIManager.Instance.PopulatePaySlip(sbReq, 1);
					UIManager.Instance.PopulatePaySlip(dbReq, 2);
					UIManager.Instance.PopulatePaySlip(tbReq, 3);
					break;
			case "bet":
					Debug.Log("balkance: " +dt.GetInt("balance"));
					Debug.Log("inplay: " + dt.GetInt("inplay"));
					break;

				case "stop_betting":
						break;
				}
			} catch (Exception e) {
				// Any exception from a case ends up here, so the handler never throws back into
				// the network callback; the failure is only logged.
				Debug.Log("Exception handling response: " + e.Message + " >>> " + e.StackTrace);
			}
		}
	}
}
