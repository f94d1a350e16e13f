/*
 * Drives Spin to Win 2 through Play: each test sets the STW2 room's round length and the demo
 * balance on the stub server, logs in, opens the room and works the widgets under the S2W2(Clone)
 * root. Bets go on ten seats 0 to 9, one by one or through the lower, higher, evens and odds
 * buttons, and Seats reads all ten chip texts at once. Rounds are run by waiting game time, and
 * the results, tickets and account flags on the server are checked against the balance, win,
 * history and wheel shown.
 */
using System.Linq;
using StubServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    // Spin to Win 2 (room STW2, GameSpin2): opened from the lobby, bets, whole rounds, auto claim.
    public class S2W2Tests
    {
        const string G = "S2W2(Clone)/";

        // logged in as demo (balance set), STW2 opened with `seconds` in this round and the next
        static Play Open(int seconds = 90, long balance = 10000)
        {
            // Round times and balance are set before LogIn and the opening of the room, so the
            // game starts with them.
            Play play = new Play();
            GameRoom room = Room(play);
            room.roundSeconds = seconds;
            room.secondsLeft = seconds;
            play.Server.accounts[0].balance = balance;
            return play.LogIn().Do("click STW2", "wait 1");
        }

        static GameRoom Room(Play play) => play.Server.rooms.Single(r => r.name == "STW2");

        // the chips on each seat "0".."9" ("" when none)
        static string Seats(Play play) =>
            string.Join(" ", Enumerable.Range(0, 10).Select(i => play.Text(G + "BetContainer/" + i + "/chips/chipsTxt")));

        static bool Interactable(Play play, string button) => play.Find(G + button).GetComponent<Button>().interactable;

        [Fact]
        public void OpensWithCountdownBalanceAndNextSpinAndExitCloses()
        {
            Play play = Open();
            // Open has waited 1 second of a 90-second round, so the timer is in the high 80s.
            Assert.InRange(int.Parse(play.Text(G + "timer/txtTimer")), 85, 89);
            Assert.Equal("10000", play.Text(G + "balance"));
            // nextSpin shows the room's draw time in 12-hour form.
            Assert.Equal(Room(play).drawTime.ToString("hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture), play.Text(G + "nextSpin"));
            Assert.Equal("Place your chips", play.Text(G + "txtMsg"));

            play.Do("click " + G + "exitButton", "wait 1");
            Assert.True(play.Shown("lobby/tab0/STW2"));
            Assert.False(UIManager.Instance.GameActive);
            Assert.Empty(Room(play).players);
        }

        [Fact]
        public void ChipsGoOnNumbersLowerHigherEvensOddsUntilPointsRunOut()
        {
            Play play = Open().Do("click chips/chip5", "click BetContainer/3", "click lowerBtn", "click higherBtn", "click evensBtn", "click oddsBtn");
            // Each seat gets two chips of 5 from the four buttons, and 3 has its own 5 on top: 10
            // x 10 + 5 = 105.
            Assert.Equal("10 10 10 15 10 10 10 10 10 10", Seats(play));
            Assert.Equal("105", play.Text(G + "txtInPlay"));
            Assert.Equal("9895", play.Text(G + "balance"));

            // With a balance of 3 a chip of 5 cannot be placed, so no seat changes and the balance
            // stays.
            play = Open(balance: 3).Do("click chips/chip5", "click BetContainer/3", "click lowerBtn");
            Assert.Equal("         ", Seats(play));
            Assert.Equal("Not enough points", play.Text(G + "txtMsg"));
            Assert.True(play.Shown("alertDialog"));
            Assert.Equal("3", play.Text(G + "balance"));
        }

        [Fact]
        public void DoubleClearRandomAndRepeatOfTheLastRound()
        {
            Play play = Open(20).Do("click chips/chip5", "click BetContainer/3", "click evensBtn", "click doubleUpBtn");
            // Seat 3 and the evens hold 5 each before double: six seats of 10 make 60.
            Assert.Equal("10  10 10 10  10  10 ", Seats(play));
            Assert.Equal("60", play.Text(G + "txtInPlay"));

            play.Do("click clearBtn");
            Assert.Equal("         ", Seats(play));
            Assert.Equal("10000", play.Text(G + "balance"));

            play.Do("click random2");      // 4 random seats with the chip
            // Four seats of 5 take 20 from the balance.
            Assert.Equal(4, Seats(play).Split(' ').Count(s => s == "5"));
            Assert.Equal("9980", play.Text(G + "balance"));

            // a lost round (the seat that the seeded draw misses), then REPEAT in the next
            play.Do("click clearBtn");
            play.Server.random = new System.Random(7);
            // One past the seat the seeded first Next(10) draws, so the bet loses.
            string seat = ((new System.Random(7).Next(10) + 1) % 10).ToString();
            // 37 seconds cover the 20-second round, its draw and the reset, so rebet acts in the
            // next round.
            play.Do("click BetContainer/" + seat, "click betBtn", "wait 37", "click " + G + "rebetBtn");
            Assert.Equal("5", play.Text(G + "BetContainer/" + seat + "/chips/chipsTxt"));
            Assert.Equal("5", play.Text(G + "txtInPlay"));
        }

        [Fact]
        public void BetsAreSentAndSavedWithTheirData()
        {
            Play play = Open().Do("click chips/chip10", "click BetContainer/7", "click oddsBtn", "click betBtn", "wait 1");
            Ticket ticket = Assert.Single(play.Server.tickets);
            // Odds put 10 on 1, 3, 5, 7 and 9, and 7 gets 10 more: 60 in all.
            Assert.Equal("1:10 3:10 5:10 7:20 9:10", string.Join(" ", ticket.bets.OrderBy(b => b.seats[0]).Select(b => b.seats[0] + ":" + b.stake)));
            Assert.Equal("Ticket saved, ticket no. " + ticket.id, play.Text(G + "txtMsg"));
            Assert.Equal("9940", play.Text(G + "balance"));
            // After a bet is sent, betBtn is disabled.
            Assert.False(Interactable(play, "betBtn"));
        }

        [Fact]
        public void RoundSpinsToTheResultShowsHistoryAndWinThenResets()
        {
            // LOWER and HIGHER put 10 on every number: a sure win of 100
            Play play = Open(20).Do("click chips/chip10", "click lowerBtn", "click higherBtn", "click betBtn", "wait 28");
            Result result = Assert.Single(play.Server.results);
            Assert.Equal(result.result, play.Text(G + "Result"));
            // Each number takes a 36-degree sector of the inner wheel; the delta is 2 decimal
            // places.
            Assert.Equal(int.Parse(result.result) * 36f, play.Find(G + "wheel/innerWheel").transform.eulerAngles.z % 360, 2);
            Assert.Equal(result.result, play.Text(G + "history0/number"));
            Assert.Equal(result.time.ToString("hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture), play.Text(G + "history0/time"));
            // 10 on each of the ten seats takes 100, and the hit pays 100.
            Assert.Equal("9900", play.Text(G + "balance"));
            Assert.Equal("100", play.Text(G + "winTxt"));
            Assert.True(Interactable(play, "takeButton"));

            play.Do("click " + G + "takeButton", "wait 1");
            Assert.Equal("10000", play.Text(G + "balance"));

            play.Do("wait 10");     // reset: the next round
            // The reset opens a new round of 20 seconds with an empty table.
            Assert.InRange(int.Parse(play.Text(G + "timer/txtTimer")), 12, 20);
            Assert.Equal("         ", Seats(play));
        }

        [Fact]
        public void AutoClaimIsAskedOfTheServerAndPaysAtTheDraw()
        {
            // The toggle sets autoClaim on the server account before any bet.
            Play play = Open(20).Do("toggle " + G + "autoClaim", "wait 1");
            Assert.True(play.Server.accounts[0].autoClaim);
            Assert.Equal("AUTO CLAIM ENABLED", play.Text(G + "txtMsg"));
            Assert.True(play.Find(G + "autoClaim").GetComponent<Toggle>().interactable);

            play.Do("click chips/chip10", "click lowerBtn", "click higherBtn", "click betBtn", "wait 8");
            Assert.Equal("9900", play.Text(G + "balance"));
            // With autoClaim on, the draw credits the 100 win and marks the ticket claimed without
            // TAKE.
            play.Do("wait 20");     // the draw's reply: paid without TAKE
            Assert.Equal("10000", play.Text(G + "balance"));
            Assert.True(play.Server.tickets.Single().claimed);
        }
    }
}
