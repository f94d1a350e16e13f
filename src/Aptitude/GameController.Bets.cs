/*
 * Checks chip bets against the balance and the per-seat or per-game caps, then records them on the
 * client. A bet is kept in seatBetDict or groupBetDict, and its coins move from balance to inPlay.
 * Afterwards the chip displays and the balance UI are refreshed. The validators throw
 * NotEnoughCoinsException or MaxLimitReachedException. The public Send and GenRandomBet methods
 * catch any exception, log it and pass it to onError. They do nothing while playstatus is false.
 * In each betting path the validator is called before seatBetDict, groupBetDict, balance or inPlay
 * is changed, so a rejected bet leaves them as they were. GenRandomBet does not change local state
 * at all: it only builds a request and passes it to SendRandomBetRequest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Sfs2X.Entities.Data;
using System.Linq;

namespace Aptitude {
	public partial class GameController : MonoBehaviour
	{

		/// <summary>
		/// Caps the stake that would sit on one seat after this bet. LC12 and GameJJ cap at 10000
		/// and RT1 to RT3 at 50000. Other game types pick singleBetLimit, doubleBetLimit or
		/// tripleBetLimit by the length of the seat key, and keys of any other length get no cap
		/// check. Example: seat "07" already holds 300 and bet is 200, so the total of 500 is
		/// checked against doubleBetLimit. The method returns normally when the bet passes.
		/// </summary>
		public void ValidateSingleBet(int bet, string seat, bool Group=false)
		{
			// Only the new bet is compared with balance, because earlier stakes were already
			// subtracted from balance when they were placed.
			int totalBet = bet;
			if (totalBet > balance)
				throw new NotEnoughCoinsException();

			// Group is true only from SendGroupBetRequest, so group stakes are capped separately
			// from seat stakes that share the same key.
			Dictionary<string, int> bets = Group ? groupBetDict : seatBetDict;
			if (bets.ContainsKey(seat))
				totalBet += bets[seat];
			switch (UIManager.Instance.gameType)
			{
				case UIManager.GameType.LC12:
				case UIManager.GameType.GameJJ:
					if (totalBet > 10000)
						throw new MaxLimitReachedException();
					return;

				case UIManager.GameType.RT1:
				case UIManager.GameType.RT2:
				case UIManager.GameType.RT3:
					if (totalBet > 50000)
						throw new MaxLimitReachedException();
					return;

				default:
					switch (seat.Length)
					{
						// Single Bet
						case 1:
							if (totalBet > singleBetLimit)
								throw new MaxLimitReachedException();
							break;

						// Double Bet
						case 2:
							if (totalBet > doubleBetLimit)
								throw new MaxLimitReachedException();
							break;

						// Triple bet
						case 3:
							if (totalBet > tripleBetLimit)
								throw new MaxLimitReachedException();

							break;
					}
					break;
			}
		}
		/// <summary>
		/// Validates a bet that spreads curChip over a fixed set of seats named by a letter. First
		/// the balance must cover every seat of the set at once. Then each seat in the set is
		/// checked against its own cap with ValidateSingleBet. A name that matches no case builds
		/// an empty list, so only the balance check applies.
		/// </summary>
		void ValidateOEBet(int section, bool row, int tab, string name)
        {
			// LC12 sets have six seats and the others have five. Example: curChip 100 on LC12
			// needs a balance of at least 600.
			if (curChip * (UIManager.Instance.gameType == UIManager.GameType.LC12 ? 6 : 5) > balance)
            {
				throw new NotEnoughCoinsException();
            }

			List<string> seatList = new List<string>();
			seatList.Clear();
			string seatKey = null;
			switch (UIManager.Instance.gameType) {
				case UIManager.GameType.LC12:
					GameLC12 gameLC12 = UIManager.Instance.game.GetComponent<GameLC12>();
					switch (name)
					{
						// "E" takes the odd indexes 1, 3, ..., 11 of betButtonKeys and "O" the
						// even indexes 0 to 10. Each gives six keys, which matches the multiplier
						// of 6.
						case "E":
							for (int i = 0; i < 12; i++)
							{
								if (i % 2 != 0) { 
									seatKey = gameLC12.betButtonKeys[i];
									seatList.Add(seatKey);
								}
							}
							break;
						case "O":
							for (int i = 0; i < 12; i++)
							{
								if (i % 2 == 0)
								{
									seatKey = gameLC12.betButtonKeys[i];
									seatList.Add(seatKey);
								}
							}
							break;
						case "R":
							for (int i = 0; i < gameLC12.redButtonKeys.Length; i++)
                            {
								seatKey = gameLC12.redButtonKeys[i];
								seatList.Add(seatKey);
							}
							break;
						case "B":
							for (int i = 0; i < gameLC12.blackButtonKeys.Length; i++)
							{
								seatKey = gameLC12.blackButtonKeys[i];
								seatList.Add(seatKey);
							}
							break;
					}
					break;

				default:
					switch (name)
					{
						// The other game types use the single digits "0" to "9". "E" gives
						// 0,2,4,6,8, "O" gives 1,3,5,7,9, "L" gives 0 to 4 and "H" gives 5 to 9,
						// five seats each.
						case "E":
						{
							for (int i = 0; i < 10; i++)
							{
								if (i % 2 != 0) continue;
								seatKey = i.ToString();
								seatList.Add(seatKey);
							}

						}
						break;
						case "O":
						{
							for (int i = 0; i < 10; i++)
							{
								if (i % 2 == 0) continue;
								seatKey = i.ToString();
								seatList.Add(seatKey);
							}
						}
						break;
						case "L":
						{
							for (int i = 0; i < 10; i++)
							{
								if (i < 5 && i>=0)
								{
									seatKey = i.ToString();
									seatList.Add(seatKey);
								}
							}
						}
						break;
						case "H":
						{
							for (int i = 0; i < 10; i++)
							{
								if (i >= 5 && i <= 9)
								{
									seatKey = i.ToString();
									seatList.Add(seatKey);
								}
							}
						}
						break;
					}
					break;
			}

			// The first seat that fails stops the loop, and its exception is logged and thrown
			// again to the caller.
			foreach (string seat in seatList){
				try
				{
					ValidateSingleBet(curChip, seat);
				}
				catch (System.Exception exception)
				{
					Debug.Log(exception.ToString());
					throw exception;
				}
			}
		}

		// 三中二二中三のvalidation
		public void ValidateMultiBet(int section, bool row, int tab, string name)
		{
			//block when multipple 10 of chip is over balance
			if (curChip * 10 > balance)
			{
				throw new NotEnoughCoinsException();
			}

			// After the tenfold balance check, this builds each seat a group covers and caps it
			// with ValidateSingleBet. For GameJJ, a row gives three seats, i followed by tab: tab
			// 4 gives "04", "14", "24". A column gives four seats, tab followed by i: tab 4 gives
			// "40" to "43". For LC12 the seats are the ConnectButtons of the scene object called
			// name. GameObject.Find only finds active objects.
			string seat;
			switch (UIManager.Instance.gameType)
            {
				case UIManager.GameType.GameJJ:
					if (row) { 
						for (int i = 0; i < 3; i++) {
							seat = null; 
							if (curChip * 3 > balance)
							{
								throw new NotEnoughCoinsException();
							}
							seat = i + tab.ToString();
							try
							{
								ValidateSingleBet(curChip, seat);
							}
							catch (System.Exception exception)
							{
								Debug.Log(exception.ToString());
								throw exception;
							}
							
							
						} 
					}
					else { 
						for (int i = 0; i < 4; i++) {
							seat = null; 
							if (curChip * 4 > balance)
							{
								throw new NotEnoughCoinsException();
							}
							seat = tab.ToString() + i;
							try
							{
								ValidateSingleBet(curChip, seat);
							}
							catch (System.Exception exception)
							{
								Debug.Log(exception.ToString());
								throw exception;
							}
							
						} 
					}
					break;
				case UIManager.GameType.LC12:
                    if (row)
					{
						foreach (string connectedSeat in GameObject.Find(name).GetComponent<GroupBtnLC>().ConnectButtons)
						{
							if (curChip * 3 > balance)
							{
								throw new NotEnoughCoinsException();
							}
							seat = connectedSeat;
							try
							{
								ValidateSingleBet(curChip, seat);
							}
							catch (System.Exception exception)
							{
								Debug.Log(exception.ToString());
								throw exception;
							}
						}
						break;
					}
					else
                    {
						foreach (string connectedSeat in GameObject.Find(name).GetComponent<GroupBtnLC>().ConnectButtons)
						{
							if (curChip * 4 > balance)
							{
								throw new NotEnoughCoinsException();
							}
							seat = connectedSeat;
							try
							{
								ValidateSingleBet(curChip, seat);
							}
							catch (System.Exception exception)
							{
								Debug.Log(exception.ToString());
								throw exception;
							}
						}
						break;
					}
                default:
					// For other game types, a row in section 2 gives name*10 + i: name "3" gives
					// "30" to "39". A column gives i*10 + name: "03", "13", ..., "93". Section 3
					// adds tab*100 and pads to three digits, so tab 2, name "3", row gives "230"
					// to "239".
					for (int i = 0; i < 10; i++)
					{
						int bet = curChip;
						seat = null;
						if (row)
						{
							if (section == 2)
							{
								int tipBetCalc = i + System.Convert.ToInt32(name) * 10;
								seat = tipBetCalc.ToString("D2");
							}
							else if (section == 3)
							{
								int tipBetCalc = (tab == 0 ? 0 : tab * 100) + (i + System.Convert.ToInt32(name) * 10);
								seat = tipBetCalc.ToString("D3");
							}
						}
						else
						{
							if (section == 2)
							{
								int tipBetCalc = i * 10 + System.Convert.ToInt32(name);
								seat = tipBetCalc.ToString("D2");
							}
							else if (section == 3)
							{
								int tipBetCalc = (tab == 0 ? 0 : tab * 100) + (i * 10 + System.Convert.ToInt32(name));
								seat = tipBetCalc.ToString("D3");
							}
						}
						try
						{
							ValidateSingleBet(bet, seat);
						}
						catch (System.Exception exception)
						{
							Debug.Log(exception.ToString());
							throw exception;
						}
					}
					break;
			}
		}


		// Slot bet request for S2W3,DC,TC
		public List<string> ValidateRandBet(int section, int randBetChip, List<string> prevSeats)
		{
			// Works on copies of the shared slot lists, so the removals below do not change them.
			// Section 3 takes the 100-entry block of section3Slots for tripleBetTabIndex: index 2
			// gives entries 200 to 299.
			List<string> slots = null;
			List<string> betSeats = new List<string>();
			int secLen = 0;

			// Setup slots
			if (section == 1)
			{
				secLen = section1Slots.Count;
				slots = new List<string>(section1Slots);
			}
			else if (section == 2)
			{
				secLen = section2Slots.Count;
				slots = new List<string>(section2Slots);
			}
			else if (section == 3)
			{
				int start = tripleBetTabIndex * 100;
				int end = (tripleBetTabIndex + 1) * 100;
				slots = new List<string>();
				for (int i = start; i < end; i++)
					slots.Add(section3Slots[i]);
			}
			else if (section == 4)
			{
				secLen = section4Slots.Count;
				slots = new List<string>(section4Slots);
			}

			// previous bet
			int preBet = 0;
			// Adds up the stakes already on this section and appends those seats to the caller's
			// prevSeats list, which serves as a second output.
			foreach (var slot in slots)
			{
				if (seatBetDict.ContainsKey(slot))
				{
					preBet += seatBetDict[slot];
					prevSeats.Add(slot);
				}
			}

			// Fill bet Seats
			for (int i = 0; i < randBetChip; i++)
			{
				// Random.Range with int arguments excludes the upper bound. Each picked slot is
				// removed, so the seats are distinct. A randBetChip larger than the slot count
				// runs out of slots and throws.
				int rand = UnityEngine.Random.Range(0, slots.Count);
				string slot = slots[rand];
				betSeats.Add(slot);
				slots.Remove(slot);
			}

			// Validate
			int totalBet = 0;
			int accptNo = 0;
			SFSArray betData = new SFSArray();
			// The section's existing stakes count as available money. Example: balance 500, preBet
			// 200, curChip 100 and ten seats give running totals of 100 to 1000, and seven of them
			// stay within 700, so the first seven seats are returned.
			foreach (var seat in betSeats)
			{
				totalBet += curChip;
				if (totalBet <= balance + preBet)
				{
					accptNo += 1;					
				}
			}

			if (accptNo <= 0)
				throw new NotEnoughCoinsException();
			return betSeats.GetRange(0, accptNo);
		}

		// Random bet: curChip on randBetChip random seats of the section, in place of the section's bets
		public RandomBet GenRandomBet(int section, int randBetChip, Action<Exception> onError)
		{
			// NONE tells the caller that no request was sent, whether play is off or an error
			// occurred.
			if (!playstatus) return RandomBet.NONE;

			try
			{
				List<string> prevSeats = new List<string>();
				List<string> seats = ValidateRandBet(section, randBetChip, prevSeats);
				// Each prevSeats key came from seatBetDict in ValidateRandBet, so the lookup here
				// finds every key.
				int prevBets = prevSeats.Sum(seat => seatBetDict[seat]);

				// Every seat carries the same stake, curChip, and the total sent is the number of
				// seats times curChip.
				SFSArray betArray = new SFSArray();
				foreach (string seat in seats)
				{
					SFSObject bet = new SFSObject();
					bet.PutText("seat", seat);
					bet.PutInt("bet", curChip);
					betArray.AddSFSObject(bet);
				}
				SendRandomBetRequest(section, betArray, tripleBetTabIndex, prevBets, prevSeats, seats.Count * curChip, prevBets);
				// PARTIAL means the balance allowed fewer seats than were asked for.
				return seats.Count < randBetChip ? RandomBet.PARTIAL : RandomBet.FULL;
			}
			catch (Exception err)
			{
				Debug.Log(err.ToString());
				onError.Invoke(err);
				return RandomBet.NONE;
			}
		}

		/// <summary>
		/// Checks that the current stakes could be placed again. Seat stakes are added first and
		/// group stakes second, in dictionary order, into one running total. The exception is
		/// thrown only when no entry keeps that total within balance. With non-negative stakes,
		/// that happens when the first entry already exceeds balance or when both dictionaries are
		/// empty.
		/// </summary>
		public void ValidateDoubleBet()
		{
			int totalBet = 0;
			List<string> betSeats = new List<string>();

			// Validate Seat Bet
			foreach (KeyValuePair<string, int> entry in seatBetDict)
			{
				totalBet += entry.Value;
				if (totalBet <= balance)
					betSeats.Add(entry.Key);				
			}

			// Validate Group Bet
			foreach (KeyValuePair<string, int> entry in groupBetDict)
			{
				totalBet += entry.Value;
				if (totalBet <= balance)	
					betSeats.Add(entry.Key);				
			}

			if (betSeats.Count <= 0)
				throw new NotEnoughCoinsException();
		}

		/// <summary>
		/// The outcome depends only on the previousBet and previousGroupBet totals together: their
		/// sum must not exceed balance.
		/// </summary>
		public void ValidateRebet()
		{
			int totalBet = 0;
			foreach (KeyValuePair<string, int> entry in seatBetDict)
			{
				totalBet += entry.Value;
			}

			int totalPrevBet = 0;
			foreach (KeyValuePair<string, int> entry in previousBet)
			{
				totalPrevBet += entry.Value;
			}

			foreach (KeyValuePair<string, int> entry in groupBetDict)
			{
				totalBet += entry.Value;
			}

			foreach (KeyValuePair<string, int> entry in previousGroupBet)
			{
				totalPrevBet += entry.Value;
			}

			if (totalPrevBet > balance)
				throw new NotEnoughCoinsException();
		}

		/// <summary>
		/// Validates curChip for the seat, moves it from balance to inPlay, and stores the new
		/// total on the seat. Example: seat "5" holds 200 and curChip is 100, so 300 is stored and
		/// drawn. The seat key length tells UpdateButtonControl which bet type changed.
		/// </summary>
		public void SendBetRequest(string seat,Action<Exception> onError)
		{
			if (!playstatus) return;

			try
			{
				int bet = curChip;
				ValidateSingleBet(bet, seat);

				inPlay += bet;
				balance -= bet;
				GameUI.Instance.UpdateBalance(balance);
				GameUI.Instance.UpdateInPlayChips(inPlay);

				int totalBet = 0;

				if (seatBetDict.ContainsKey(seat))
					totalBet = seatBetDict[seat];
				totalBet += bet;
				seatBetDict[seat] = totalBet;
				// Seat Position Update
				UpdateChipsOnSeat(seat, totalBet);

				UIManager.Instance.UpdateButtonControl(seat.Length, bet, enable: true);
			}
			catch (Exception err)
			{
				Debug.Log(err.ToString());
				onError.Invoke(err);
				return;
			}
		}

		/// <summary>
		/// Places curChip on every seat of a group, with seats chosen by game type, section, row,
		/// tab and name. Each branch validates the whole group first. It then adds curChip to each
		/// seat's total in seatBetDict, redraws that seat's chips and adds to bet. The sum is moved
		/// from balance to inPlay once at the end. Game types not listed do nothing.
		/// </summary>
		public void SendBetArrayRequest(int section,bool row,int tab,string name, Action<Exception> onError)
		{
			if (!playstatus) return;
			try
			{
				int bet = 0;
				SFSArray betData = new SFSArray();
				string seat = null;
				int seatTotal = 0;

				switch (UIManager.Instance.gameType)
				{
					case UIManager.GameType.TRIPLE_CHANCE:
						// In remove mode the loop still works out each seat but skips staking, so
						// bet stays 0 and the balance is unchanged.
						bool removalMode = UIManager.Instance.RemoveMode;
						ValidateMultiBet(section, row, tab, name);
						Debug.Log("** seat **");
						// The seat formulas are the same as in ValidateMultiBet's default branch,
						// so the seats validated are exactly the seats staked.
						for (var i = 0; i < 10; i++)
						{
							seat = null;
							if (row)
							{
								if (section == 2)
								{
									int tipBetCalc = i + System.Convert.ToInt32(name) * 10;
									seat = tipBetCalc.ToString("D2");
								}
								else if (section == 3)
								{
									int tipBetCalc = (tab == 0 ? 0 : tab * 100) + (i + System.Convert.ToInt32(name) * 10);
									seat = tipBetCalc.ToString("D3");
								}
							}
							else
							{
								if (section == 2)
								{
									int tipBetCalc = i * 10 + System.Convert.ToInt32(name);
									seat = tipBetCalc.ToString("D2");
								}
								else if (section == 3)
								{
									int tipBetCalc = (tab == 0 ? 0 : tab * 100) + (i * 10 + System.Convert.ToInt32(name));
									seat = tipBetCalc.ToString("D3");
								}
							}
							seatTotal = 0;
							if (removalMode)
							{
								continue;
							}

							seatTotal = curChip;

							if (seatBetDict.ContainsKey(seat))
							{
								seatTotal += seatBetDict[seat];
							}

							UpdateChipsOnSeat(seat, seatTotal);

							seatBetDict[seat] = seatTotal;
							bet += curChip;
							UIManager.Instance.UpdateButtonControl(seat.Length, curChip, enable: true);
						}
						balance -= bet;
						inPlay += bet;
						GameUI.Instance.UpdateBalance(balance);
						GameUI.Instance.UpdateInPlayChips(inPlay);
						GroupBtnScript.RefreshInfoUI();
						break;

					case UIManager.GameType.DOUBLE_CHANCE:
						var removalMode_DC = UIManager.Instance.RemoveMode;
						ValidateMultiBet(section, row, tab, name);
						
						for (var i = 0; i < 10; i++)
						{
							seat = null;
							if (row)
							{
								if (section == 2)
								{
									int tipBetCalc = i + System.Convert.ToInt32(name) * 10;
									seat = tipBetCalc.ToString("D2");
								}
								else if (section == 3)
								{
									int tipBetCalc = (tab == 0 ? 0 : tab * 100) + (i + System.Convert.ToInt32(name) * 10);
									seat = tipBetCalc.ToString("D3");
								}
							}
							else
							{
								if (section == 2)
								{
									int tipBetCalc = i * 10 + System.Convert.ToInt32(name);
									seat = tipBetCalc.ToString("D2");
								}
								else if (section == 3)
								{
									int tipBetCalc = (tab == 0 ? 0 : tab * 100) + (i * 10 + System.Convert.ToInt32(name));
									seat = tipBetCalc.ToString("D3");
								}
							}
							seatTotal = 0;
							if (removalMode_DC)
							{
								continue;
							}

							seatTotal = curChip;

							if (seatBetDict.ContainsKey(seat))
							{
								seatTotal += seatBetDict[seat];
							}

							UpdateChipsOnSeat(seat, seatTotal);

							seatBetDict[seat] = seatTotal;
							bet += curChip;
							UIManager.Instance.UpdateButtonControl(seat.Length, curChip, enable: true);
						}
						balance -= bet;
						inPlay += bet;
						GameUI.Instance.UpdateBalance(balance);
						GameUI.Instance.UpdateInPlayChips(inPlay);
						GroupBtnDC.RefreshInfoUI();
						break;
					// Here "E" stakes the even digits and any other name the odd digits.
					case UIManager.GameType.GameS2W:
						ValidateOEBet(section, row, tab, name);
						for (var i = 0; i < 10; i++)
						{
							if (name == "E") { 
								seat = null;
								if (i % 2 == 0) { 
									seat = i.ToString();
									seatTotal = curChip;
									
									if (seatBetDict.ContainsKey(seat))
									{
										seatTotal += seatBetDict[seat];
									}

									UpdateChipsOnSeat(seat, seatTotal);
									seatBetDict[seat] = seatTotal;
									bet += curChip;
								}
							}
							else {
								seat = null;
								if (i % 2 != 0) { 
									seat = i.ToString();
									seatTotal = curChip;
									
									if (seatBetDict.ContainsKey(seat))
									{
										seatTotal += seatBetDict[seat];
									}

									UpdateChipsOnSeat(seat, seatTotal);
									seatBetDict[seat] = seatTotal;
									bet += curChip;
								}
							}
						}
						balance -= bet;
						inPlay += bet;
						GameUI.Instance.UpdateBalance(balance);
						GameUI.Instance.UpdateInPlayChips(inPlay);
						GroupBtnScript.RefreshInfoUI();
						break;
					case UIManager.GameType.GameJJ:
						ValidateMultiBet(section, row, tab, name);
						seat = null;
						// Records the chip in the group button's history and count. Each connected
						// seat's button gets a higher group count and the group's name.
						GroupButtonJJ groupButtonJJ = GameObject.Find(name).GetComponent<GroupButtonJJ>();
						groupButtonJJ.chipValueHistory.Add(gameController.curChip);
						groupButtonJJ.GroupbetCount++;
						string[] connectButtonsJJ = groupButtonJJ.ConnectButtons;
						for (var i = 0; i < connectButtonsJJ.Length; i++)
						{
							string connectedSeat = connectButtonsJJ[i];
							ButtonJJ seatButton = GameObject.Find(connectedSeat).GetComponent<ButtonJJ>();
							seatButton.groupBetCount++;
							seatButton.parentName.Add(name);
							// Row groups index childBetValue by the first character of the seat
							// button's name and column groups by the second. Example: button "23"
							// in a row group increments index 2.
							if (GameObject.Find(name).GetComponent<GroupButtonJJ>().row) { 
								GameObject.Find(name).GetComponent<GroupButtonJJ>().childBetValue[System.Int32.Parse(seatButton.name.Substring(0, 1))]++;
							}
							else { 
								GameObject.Find(name).GetComponent<GroupButtonJJ>().childBetValue[System.Int32.Parse(seatButton.name.Substring(1, 1))]++;
							} 
							seatTotal = curChip;
							if (seatBetDict.ContainsKey(connectedSeat))
							{
								seatTotal += seatBetDict[connectedSeat];
							}

							UpdateChipsOnSeat(connectedSeat, seatTotal);
							seatBetDict[connectedSeat] = seatTotal;
							bet += curChip;
						}
						balance -= bet;
						inPlay += bet;
						GameUI.Instance.UpdateBalance(balance);
						GameUI.Instance.UpdateInPlayChips(inPlay);
						// Refreshes the game's group balance display after balance and inPlay
						// change.
						UIManager.Instance.game.GetComponent<GameJoker>().UpdateTotalBalanceGroup();	//change balance
						break;
					case UIManager.GameType.GameS2W2:
						ValidateOEBet(section, row, tab, name);
						for (var i = 0; i < 10; i++)
						{
							seat = null;
							switch (name) {
								case "L":
									// A continue inside this switch applies to the enclosing for
									// loop, so digits outside the named range are skipped without
									// staking.
									if (i >= 5 || i < 0) continue;
									seat = i.ToString();
									seatTotal = curChip;
									
									if (seatBetDict.ContainsKey(seat))
									{
										seatTotal += seatBetDict[seat];
									}

									UpdateChipsOnSeat(seat, seatTotal);
									seatBetDict[seat] = seatTotal;
									bet += curChip;
									break;
								case "H":
									if (i < 5 || i > 9) continue;
									seat = i.ToString();
									seatTotal = curChip;
									
									if (seatBetDict.ContainsKey(seat))
									{
										seatTotal += seatBetDict[seat];
									}

									UpdateChipsOnSeat(seat, seatTotal);
									seatBetDict[seat] = seatTotal;
									bet += curChip;
									break;
								case "E":
									if (i % 2 != 0) continue;
									seat = i.ToString();
									seatTotal = curChip;
									
									if (seatBetDict.ContainsKey(seat))
									{
										seatTotal += seatBetDict[seat];
									}

									UpdateChipsOnSeat(seat, seatTotal);
									seatBetDict[seat] = seatTotal;
									bet += curChip;
									break;
								case "O":
									if (i % 2 != 0) { 
										seat = i.ToString();
										seatTotal = curChip;
										
										if (seatBetDict.ContainsKey(seat))
										{
											seatTotal += seatBetDict[seat];
										}

										UpdateChipsOnSeat(seat, seatTotal);
										seatBetDict[seat] = seatTotal;
										bet += curChip;
									}
									break;
							}
						}
						GameController.Instance.balance -= bet;
						inPlay += bet;
						GameUI.Instance.UpdateBalance(GameController.Instance.balance);
						GameUI.Instance.UpdateInPlayChips(inPlay);
						GroupBtnScript.RefreshInfoUI();
						break;
					case UIManager.GameType.LC12:
						seat = null;
						GameLC12 gameLC12 = UIManager.Instance.game.GetComponent<GameLC12>();
						// Each named case runs its own validation. An unlisted name skips both
						// validation and staking but still reaches the balance update below with
						// bet 0.
						switch (name)
						{
							case "R":
								ValidateOEBet(section, row, tab, name);
								for (int i = 0; i < gameLC12.redButtonKeys.Length; i++)
								{
									seat = gameLC12.redButtonKeys[i];
									seatTotal = curChip;

									if (seatBetDict.ContainsKey(seat))
									{
										seatTotal += seatBetDict[seat];
									}

									UpdateChipsOnSeat(seat, seatTotal);
									seatBetDict[seat] = seatTotal;
									bet += curChip;
								}
								break;
							case "B":
								ValidateOEBet(section, row, tab, name);
								for (int i = 0; i < gameLC12.blackButtonKeys.Length; i++)
								{
									seat = gameLC12.blackButtonKeys[i];
									seatTotal = curChip;

									if (seatBetDict.ContainsKey(seat))
									{
										seatTotal += seatBetDict[seat];
									}

									UpdateChipsOnSeat(seat, seatTotal);
									seatBetDict[seat] = seatTotal;
									bet += curChip;
								}
								break;
							case "E":
								ValidateOEBet(section, row, tab, name);
								for (int i = 0; i < gameLC12.betButtonKeys.Length; i++)
								{
									if (i % 2 != 0)
									{
										seat = gameLC12.betButtonKeys[i];
										seatTotal = curChip;

										if (seatBetDict.ContainsKey(seat))
										{
											seatTotal += seatBetDict[seat];
										}

										UpdateChipsOnSeat(seat, seatTotal);
										seatBetDict[seat] = seatTotal;
										bet += curChip;
									}
								}
								break;
							case "O":
								ValidateOEBet(section, row, tab, name);
								for (int i = 0; i < gameLC12.betButtonKeys.Length; i++)
								{
									if (i % 2 == 0)
									{
										seat = gameLC12.betButtonKeys[i];
										seatTotal = curChip;

										if (seatBetDict.ContainsKey(seat))
										{
											seatTotal += seatBetDict[seat];
										}

										UpdateChipsOnSeat(seat, seatTotal);
										seatBetDict[seat] = seatTotal;
										bet += curChip;
									}
								}
								break;
							case "R1":
							case "R2":
							case "R3":
								ValidateMultiBet(section, row, tab, name);
								seat = null;
								GroupBtnLC groupButtonLC = GameObject.Find(name).GetComponent<GroupBtnLC>();
								groupButtonLC.GroupbetCount++;
								groupButtonLC.chipValueHistory.Add(curChip);
								string[] connectButtonsLC = groupButtonLC.ConnectButtons;
								for (var i = 0; i < connectButtonsLC.Length; i++)
								{
									string connectedSeat = connectButtonsLC[i];
									ButtonLC12 seatButton = GameObject.Find(connectedSeat).GetComponent<ButtonLC12>();
									seatButton.groupBetCount++;
									seatButton.parentName.Add(name);
									// The parent used next is the last one added, which is the
									// name just appended. lastbetGroup, set from row, picks the
									// first or second character of the button name as the
									// childBetValue index.
									seatButton.lastbetGroup = row;

									if (seatButton.lastbetGroup) { 
										GameObject.Find(seatButton.parentName[seatButton.parentName.Count - 1]).GetComponent<GroupBtnLC>().childBetValue[System.Int32.Parse(seatButton.name.Substring(0, 1))]++;
									}
									else { 
										GameObject.Find(seatButton.parentName[seatButton.parentName.Count - 1]).GetComponent<GroupBtnLC>().childBetValue[System.Int32.Parse(seatButton.name.Substring(1, 1))]++;
									} 
									seatTotal = curChip;
									if (seatBetDict.ContainsKey(connectedSeat))
									{
										seatTotal += seatBetDict[connectedSeat];
									}

									UpdateChipsOnSeat(connectedSeat, seatTotal);
									seatBetDict[connectedSeat] = seatTotal;
									bet += curChip;
								}
								break;
						}
						
						balance -= bet;
						inPlay += bet;
						GameUI.Instance.UpdateBalance(balance);
						GameUI.Instance.UpdateInPlayChips(inPlay);
						UIManager.Instance.game.GetComponent<GameLC12>().UpdateTotalBalanceGroup();	//change balance
						break;
				}
			}
			catch (Exception err)
			{
				Debug.Log(err.ToString());
				onError.Invoke(err);
				return;
			}
		}

		/// <summary>
		/// The stake is kept in groupBetDict under seat and capped with the Group flag. The chips
		/// are drawn on the object called GroupName instead. The balance moves to inPlay before the
		/// dictionary is updated, and both steps run only after validation passes.
		/// </summary>
		public void SendGroupBetRequest(string seat, string GroupName, Action<Exception> onError)
		{
			if (!playstatus) return;

			try
			{
				int bet = curChip;
				ValidateSingleBet(curChip, seat, true);

				inPlay += bet;
				balance -= bet;
				GameUI.Instance.UpdateBalance(balance);
				GameUI.Instance.UpdateInPlayChips(inPlay);

				int totalBet = 0;

				if (groupBetDict.ContainsKey(seat))
				{
					totalBet = groupBetDict[seat];
					Debug.Log(totalBet + " c");
				}
				totalBet += bet;
				groupBetDict[seat] = totalBet;
				UpdateChipsOnSeat(GroupName, totalBet);
			}
			catch (Exception err)
			{
				Debug.Log(err.ToString());
				onError.Invoke(err);
				return;
			}
			
		}

	}
}
