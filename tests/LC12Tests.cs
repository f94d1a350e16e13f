/*
 * Plays Lucky 12 in room LC12_1 through the client against the StubServer. It covers chips on
 * single seats, on the row groups R1 to R3 and on the colour and odd/even bets that spread one
 * chip over several seats, and the limits that refuse them. It also covers the clear, repeat,
 * double and random buttons, sending a ticket, a whole spin to its result and win, and claiming by
 * ticket number. Open can shorten the first round and choose its drawn seat. Stakes are read from
 * each seat's stake label, which is empty on a seat with nothing, and group bets from their total
 * sprite.
 */
using System.Linq;
using StubServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    // Lucky 12 (room LC12_1): seats "00".."23", row groups R1..R3, RED/BLACK/ODD/EVEN, tickets.
    public class LC12Tests
    {
        // logged in, the game open, the chip of 50 picked; with `seconds`, the first round ends that much after
        // the start (the next ones last as usual) with the given seat as its result; with `balance`, the user has that much
        static Play Open(string user = "demo", int seconds = 0, string result = null, long balance = 0)
        {
            Play play = new Play();
            // Without a positive `balance` the account keeps the server's own, 10000 for demo and
            // 500 for guest in these tests.
            if (balance > 0) play.Server.accounts.Find(a => a.name == user).balance = balance;
            if (seconds > 0)
            {
                GameRoom room = play.Server.rooms.Find(r => r.name == "LC12_1");
                room.secondsLeft = seconds;
                // LC12's draw comes first: the server's first number picks its result
                int seed = Enumerable.Range(0, 1000).First(s => GameRoom.Cards[new System.Random(s).Next(12)] == result);
                play.Server.random = new System.Random(seed);
            }
            // The chip of 50 is picked last, so every plain click on a seat or group stakes 50.
            return play.LogIn(user, user).Do("click LC12_1", "wait 3", "click chip50");
        }

        static string Stake(Play play, string seat) => play.Text("betButtonContainer/" + seat + "/stake/value");

        static string SpriteOf(Play play, string path) => play.Find(path).GetComponent<Image>().sprite.name;

        [Fact]
        public void OpensFromTheLobbyAndQuitAsksToExit()
        {
            Play play = Open();
            Assert.Equal(12, play.Find("LC12(Clone)/betButtonContainer").GetComponentsInChildren<ButtonLC12>().Length);
            Assert.Equal("10000", play.Text("LC12(Clone)/Balance"));
            Assert.False(play.Shown("exitPopup"));
            play.Do("click quitBtn");
            Assert.True(play.Shown("exitPopup"));
        }

        [Fact]
        public void ChipsOnSeatsGroupsAndColoursAndRightClickTakesBack()
        {
            Play play = Open().Do("click 00", "click R1", "click RED", "click BLACK", "click ODD", "click EVEN");
            // 00: seat, R1, RED, ODD; 01: R1, RED, EVEN; 10: RED, ODD; 13: BLACK, EVEN
            Assert.Equal(new[] { "200", "150", "150", "150", "100", "100", "100", "100" },
                new[] { "00", "01", "02", "03", "10", "11", "12", "13" }.Select(s => Stake(play, s)));
            Assert.Equal("betSprite", SpriteOf(play, "R1/total"));
            Assert.Equal("normalSprtie", SpriteOf(play, "R2/total"));
            // In play: 50 on 00 + 4 × 50 for R1 + 4 × 6 × 50 for the colours and odd/even = 1450,
            // leaving 8550 of 10000.
            Assert.Equal("1450", play.Text("txtInPlay"));
            Assert.Equal("8550", play.Text("LC12(Clone)/Balance"));

            // Right click takes one chip off 00, from 200 down to 150.
            play.Do("rclick 00");
            Assert.Equal("150", Stake(play, "00"));
            play.Do("rclick R1");
            Assert.Equal(new[] { "100", "100", "100", "100" }, new[] { "00", "01", "02", "03" }.Select(s => Stake(play, s)));
            // 1450 - 50 - 4 × 50 = 1200.
            Assert.Equal("1200", play.Text("txtInPlay"));
            Assert.Equal("8800", play.Text("LC12(Clone)/Balance"));

            // guest has 500: a colour (six seats) or a second chip of 500 is refused
            play = Open("guest").Do("click chip500", "click RED");
            Assert.Equal(Constants.NOT_ENOUGH_POINTS, play.Text("txtMsg"));
            Assert.Equal("", Stake(play, "00"));
            // The first chip of 500 spends guest's whole balance, so the second on the same seat
            // is refused.
            play.Do("wait 4", "click 00", "click 00");
            Assert.Equal(Constants.NOT_ENOUGH_POINTS, play.Text("txtMsg"));
            Assert.Equal("500", Stake(play, "00"));
            Assert.Equal("0", play.Text("LC12(Clone)/Balance"));
        }

        [Fact]
        public void RightClickOnASeatTakesItsShareFromTheRow()
        {
            // R1's bet on 00 goes back, so R1 holds no bet when 00 gets a chip of its own
            Play play = Open().Do("click R1", "rclick 00", "click 00");
            Assert.Equal("normalSprtie", SpriteOf(play, "R1/total"));
            Assert.DoesNotContain(play.Log, l => l.StartsWith("Error") || l.StartsWith("Exception handling"));
        }

        [Fact]
        public void ColoursAndOddEvenAreRefusedPastTheBalanceOrASeatsLimit()
        {
            Play play = Open("guest").Do("click chip100", "click RED");     // six seats: 600 of guest's 500
            Assert.Equal(Constants.NOT_ENOUGH_POINTS, play.Text("txtMsg"));
            Assert.Equal("500", play.Text("LC12(Clone)/Balance"));

            // Twenty chips of 500 bring 00 to 10000, a seat's limit.
            play = Open(balance: 20000).Do("click chip500").Do(Enumerable.Repeat("click 00", 20).ToArray());
            play.Do("click chip10", "click ODD", "click RED");      // 00 has its limit of 10000
            Assert.Equal(Constants.MAX_LIMIT_REACHED, play.Text("txtMsg"));
            // ODD and RED each cover 00, so both are refused whole and nothing is added to the
            // 10000.
            Assert.Equal("10000", play.Text("txtInPlay"));
        }

        [Fact]
        public void ClearRepeatDoubleAndRandomBet()
        {
            Play play = Open().Do("click 00", "click R3", "click doubleUpBtn");
            Assert.Equal("100", Stake(play, "00"));
            Assert.Equal("100", Stake(play, "23"));
            // 00 doubles to 100 and each of R3's four seats to 100: 500 in play.
            Assert.Equal("500", play.Text("txtInPlay"));

            play.Do("click clearBtn");
            Assert.All(new[] { "00", "20", "23" }, s => Assert.Equal("", Stake(play, s)));
            Assert.Equal("10000", play.Text("LC12(Clone)/Balance"));
            play.Do("click 20", "click 21", "click 22", "click 23");     // the cleared group bet is gone from R3
            Assert.Equal("normalSprtie", SpriteOf(play, "R3/total"));
            play.Do("click clearBtn");

            play.Do("click 03", "click betButton", "wait 0.5", "click rebetBtn");
            Assert.Equal("50", Stake(play, "03"));
            // 9900 is the sent ticket's 50 plus the repeated 50 on 03.
            Assert.Equal("9900", play.Text("LC12(Clone)/Balance"));

            play.Do("click clearBtn", "click random6");
            Assert.Equal(6, new[] { "00", "01", "02", "03", "10", "11", "12", "13", "20", "21", "22", "23" }.Count(s => Stake(play, s) == "50"));
            Assert.Equal("300", play.Text("txtInPlay"));
        }

        [Fact]
        public void BetSendsTheBetsAndShowsTheSavedTicket()
        {
            Play play = Open().Do("click 00", "click R2", "click betButton", "wait 0.5");
            Ticket ticket = play.Server.tickets.Single();
            Assert.Equal(250, ticket.play);
            Assert.Equal(new[] { "00", "10", "11", "12", "13" }, ticket.bets.SelectMany(b => b.seats).OrderBy(s => s));
            // The saved message ends with the new ticket's id.
            Assert.Equal(Constants.TICKET_SAVED + ticket.id, play.Text("txtMsg"));
            // The ticket plays 250: 50 on 00 + 4 × 50 for R2 (10 to 13), all taken off 10000.
            Assert.Equal("9750", play.Text("LC12(Clone)/Balance"));
            Assert.DoesNotContain(play.Log, l => l.StartsWith("Error"));    // bet_data read
        }

        [Fact]
        public void AtZeroTheSpinPanelLeavesTheResultWhichWinsAndResetOpensTheNextRound()
        {
            // A 16-second first round drawing seat 12; the chip of 50 on it wins 600.
            Play play = Open(seconds: 16, result: "12");
            play.Do("click 12", "click betButton", "wait 0.5");
            GameObject[] panels = UIManager.Instance.game.GetComponent<GameLC12>().wheelSpinpanel.GetComponent<SpinPanelLC>().spinButtons;
            play.Do("wait 15");             // 0 was 3.5 s ago: a few panels off
            int left = panels.Count(p => p.activeSelf);
            // Partway through the spin some panels have gone but not all, and the winning seat's
            // panel is still there.
            Assert.InRange(left, 2, 11);
            Assert.True(play.Shown("W12"));

            play.Do("wait 12");             // the spin is over: the winning seat lit, result and history shown
            Assert.DoesNotContain(panels, p => p.activeSelf && p.name != "W12");
            Assert.Equal("winSprite", SpriteOf(play, "betButtonContainer/12"));
            Assert.Contains("600 totalWin amount", play.Log);
            Assert.Equal("number6", SpriteOf(play, "ResultNumber"));
            Result result = play.Server.results.Single();
            Assert.Equal("7", play.Text("his0/number"));
            Assert.Equal("icon6", SpriteOf(play, "his0/icon"));
            // History time is the result's time in the 12-hour invariant form.
            Assert.Equal(result.time.ToString("hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture), play.Text("his0/time"));
            Assert.False(play.Find("his0").transform.GetChild(1).gameObject.activeSelf);    // no bonus

            play.Do("wait 4");              // then the win dialog shows the win
            Assert.Equal("600", play.Text("winDialog/winTxt"));

            play.Do("wait 1");              // reset: a new round takes chips again
            // A new round brings a new room id and empties the group bets back to "Play".
            Assert.Equal("2LC", play.Text("txtRoomID"));
            Assert.Equal("Play", play.Text("R1/play/txt"));
            play.Do("click 00");
            Assert.Equal("50", Stake(play, "00"));
            Assert.DoesNotContain(play.Log, l => l.StartsWith("Error"));
        }

        [Fact]
        public void ClaimATicketByNumberAndToggleAutoClaim()
        {
            // "wait 32" passes the 16-second round and its spin, leaving the win of 600 on the
            // unclaimed ticket.
            Play play = Open(seconds: 16, result: "00").Do("click 00", "click betButton", "wait 32");
            Ticket ticket = play.Server.tickets.Single();
            Assert.Equal(600, ticket.win);
            Assert.False(ticket.claimed);   // auto claim is off: the win waits for a claim

            play.Do("click claimBtn");
            // With no ticket number typed, the claim is refused.
            Assert.Equal(Constants.INVALID_CLAIM, play.Text("txtMsg"));
            play.Do("wait 3.5", "type claimTicketIF " + ticket.id, "click claimBtn", "wait 0.5");
            Assert.Equal(Constants.TICKET_CLAIMED, play.Text("txtMsg"));
            // 10000 - 50 staked + 600 claimed = 10550.
            Assert.Equal("10550", play.Text("LC12(Clone)/Balance"));
            play.Do("wait 3", "click claimBtn", "wait 0.5");
            // The same ticket number, claimed a second time, is refused.
            Assert.Equal(Constants.INVALID_CLAIM, play.Text("txtMsg"));

            play.Do("toggle autoClaim", "wait 0.5");
            // The toggle is saved on the server account as well as shown in the message.
            Assert.True(play.Server.accounts[0].autoClaim);
            Assert.Equal("AUTO CLAIM ENABLED", play.Text("txtMsg"));
            Assert.True(play.Find("autoClaim").GetComponent<Toggle>().interactable);
            play.Do("wait 3", "toggle autoClaim", "wait 0.5");
            Assert.False(play.Server.accounts[0].autoClaim);
            Assert.Equal("AUTO CLAIM DISABLED", play.Text("txtMsg"));
        }
    }
}
