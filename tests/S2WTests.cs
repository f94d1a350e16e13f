/*
 * Tests for the Spin to Win game that log in as demo, open room STW1 and drive it with clicks and
 * waits through the Play helper. They check what the game shows against the test server's state in
 * Server.rooms, accounts, tickets and results. Open seeds the server's random with 1 before
 * anything is drawn, so FirstResult, drawn from the same seed, predicts STW1's first result.
 * Several tests bet on that seat to win, or on the next seat round the wheel to lose. Seats are
 * read by their chip labels under BetContainer, and game controls by paths under the S2W(Clone)
 * root.
 */
using System.Globalization;
using System.Linq;
using Aptitude;
using StubServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    // Spin to Win (room STW1): open, chips on seats, group and random bets, clear/repeat/double, BET, the round, info.
    public class S2WTests
    {
        /// <summary>
        /// Path prefix of the opened game's root object; Text and Find calls join it to a child
        /// name.
        /// </summary>
        const string Game = "S2W(Clone)/";

        /// <summary>
        /// Looks STW1 up again on each call, so values such as spinNo and drawTime are read as they
        /// stand at that moment, after any rounds have passed.
        /// </summary>
        static GameRoom Room(Play play) => play.Server.rooms.Find(r => r.name == "STW1");

        // log in as demo and open the game; the server's draws seeded, its countdown and demo's balance set when given
        static Play Open(int seconds = 0, long balance = 0)
        {
            Play play = new Play();
            // A balance of 0 leaves demo's account as it is, which the tests read as 10000.
            if (balance > 0) play.Server.accounts.Find(a => a.name == "demo").balance = balance;
            // Sets only the current countdown, not the round length; 0 keeps the room's own
            // countdown.
            if (seconds > 0) Room(play).secondsLeft = seconds;
            // Set before LogIn, so the first draw comes from this seeded generator.
            play.Server.random = new System.Random(1);
            // The two-second wait lets the game open before the caller reads it.
            return play.LogIn().Do("click STW1", "wait 2");
        }

        // the result of the first draw (STW1's, when its countdown is the shortest) for the seed above
        static readonly string FirstResult = new System.Random(1).Next(10).ToString();

        /// <summary>
        /// An empty label means the seat holds no chips.
        /// </summary>
        static string Seat(Play play, string seat) => play.Text("BetContainer/" + seat + "/chipsLabel/amount");
        /// <summary>
        /// Checks seats 0 to 9 in order, so the result is ascending; the exact-array assertions
        /// below rely on that order.
        /// </summary>
        static string[] SeatsWithChips(Play play) => Enumerable.Range(0, 10).Select(i => i.ToString()).Where(s => Seat(play, s) != "").ToArray();
        static bool Interactable(Play play, string button) => play.Find(Game + button).GetComponent<Button>().interactable;

        [Fact]
        public void OpenShowsInitThenCountsDownAndExitReturnsToLobby()
        {
            Play play = Open();
            GameRoom room = Room(play);
            // No balance was given to Open, so demo's default balance shows.
            Assert.Equal("10000", play.Text(Game + "balance"));
            Assert.Equal(room.spinNo + "SW", play.Text(Game + "txtRoomID"));
            // The next draw time is shown on a 12-hour clock with AM/PM, formatted with the
            // invariant culture so the test doesn't depend on the machine's locale.
            Assert.Equal(room.drawTime.ToString("hh:mm:ss tt", CultureInfo.InvariantCulture), play.Text(Game + "nextSpin"));
            string before = play.Text(Game + "timer/txtTimer");
            play.Do("wait 2");
            // Without a seconds argument the countdown starts with a minute or more left.
            Assert.StartsWith("01:", before);
            Assert.NotEqual(before, play.Text(Game + "timer/txtTimer"));

            play.Do("click exitButton", "wait 1");
            Assert.True(play.Shown("lobby/tab0/STW1"));
            Assert.True(play.Shown("header/lobbyBar"));
        }

        [Fact]
        public void ChipsOnSeatsMoveBalanceAndInPlayWithinBalanceAndSeatLimit()
        {
            // With 1500, two 500 chips on seat 1 put 1000 on the seat and in play, and leave 500.
            Play play = Open(balance: 1500).Do("click chip500", "click BetContainer/1", "click BetContainer/1");
            Assert.Equal("1000", Seat(play, "1"));
            Assert.Equal("500", play.Text(Game + "balance"));
            Assert.Equal("1000", play.Text(Game + "txtInPlay"));

            // A third 500 would take seat 1 past its limit, so the click is refused and the seat
            // keeps 1000.
            play.Do("click BetContainer/1");
            Assert.Equal(Constants.MAX_LIMIT_REACHED, play.Text(Game + "txtMsg"));
            Assert.Equal("1000", Seat(play, "1"));

            // The alert is closed first. Seat 2 then takes the last 500, and seat 3 is refused
            // because the balance is 0.
            play.Do("click alertDialog/closeButton", "click BetContainer/2", "click BetContainer/3");
            Assert.Equal(Constants.NOT_ENOUGH_POINTS, play.Text(Game + "txtMsg"));
            Assert.Equal("500", Seat(play, "2"));
            Assert.Equal("", Seat(play, "3"));
            Assert.Equal("0", play.Text(Game + "balance"));
        }

        [Fact]
        public void OddsEvensAndRandomBetCoverTheirSeats()
        {
            // The odds button puts the current 10 chip on each of the five odd seats, 50 in all.
            Play play = Open().Do("click chip10", "click oddsBtn");
            Assert.Equal(new[] { "1", "3", "5", "7", "9" }, SeatsWithChips(play));
            // Evens fills the other five seats: 100 taken, so 10000 − 100 = 9900.
            play.Do("click evensBtn");
            Assert.Equal(10, SeatsWithChips(play).Length);
            Assert.Equal("9900", play.Text(Game + "balance"));

            // the first random button: curChip on 2 random seats, in place of the table's bets
            play.Do("click randomBtn1");
            // The earlier 100 is returned and 2 × 10 is taken, so 10000 − 20 = 9980.
            Assert.Equal(2, SeatsWithChips(play).Length);
            Assert.All(SeatsWithChips(play), s => Assert.Equal("10", Seat(play, s)));
            Assert.Equal("9980", play.Text(Game + "balance"));
        }

        [Fact]
        public void EvensAreTakenWhileAnOddSeatIsAtItsLimit()
        {
            // Seat 1 reaches 1000 from two 500 chips, leaving 9000. Evens then adds 10 to each of
            // seats 0, 2, 4, 6 and 8, and seat 1 keeps its chips: 9000 − 50 = 8950.
            Play play = Open().Do("click chip500", "click BetContainer/1", "click BetContainer/1", "click chip10", "click evensBtn");
            Assert.Equal(new[] { "0", "1", "2", "4", "6", "8" }, SeatsWithChips(play));
            Assert.Equal("8950", play.Text(Game + "balance"));
        }

        [Fact]
        public void DoubleClearAndRepeatOfThePreviousRound()
        {
            // A 20-second countdown leaves time to bet before the draw. Doubling seat 5's 10 makes
            // it 20, so 9980 is left.
            Play play = Open(seconds: 20).Do("click chip10", "click BetContainer/5", "click doubleUpBtn");
            Assert.Equal("20", Seat(play, "5"));
            Assert.Equal("9980", play.Text(Game + "balance"));
            // Clear takes every chip off and returns it to the balance.
            play.Do("click clearBtn");
            Assert.Empty(SeatsWithChips(play));
            Assert.Equal("10000", play.Text(Game + "balance"));

            // a losing bet; the next round offers it again
            string losing = ((int.Parse(FirstResult) + 1) % 10).ToString();
            // The losing seat is the one after the result, wrapping round; a result of 9 would
            // make it seat 0. Forty seconds covers the countdown, the draw and the start of the
            // next round.
            play.Do("click BetContainer/" + losing, "wait 40");
            Assert.Equal(FirstResult, play.Server.results[0].result);
            // The new round starts with an empty table, and the lost 10 stays off the balance.
            Assert.Empty(SeatsWithChips(play));
            Assert.Equal("9990", play.Text(Game + "balance"));
            // Rebet puts the previous round's 10 back on the same seat and takes it again.
            play.Do("click rebetBtn");
            Assert.Equal(new[] { losing }, SeatsWithChips(play));
            Assert.Equal("9980", play.Text(Game + "balance"));
        }

        [Fact]
        public void BetIsSavedAndOpenBetsGoByThemselvesAtTenSeconds()
        {
            string losing = ((int.Parse(FirstResult) + 1) % 10).ToString();
            // betBtn sends the table at once; the half-second wait gives the server time to
            // answer.
            Play play = Open(seconds: 20).Do("click chip50", "click BetContainer/" + losing, "click betBtn", "wait 0.5");
            Assert.Equal(Constants.BET_ACCEPTED, play.Text(Game + "txtMsg"));
            // The server holds exactly one ticket, worth the single 50 chip.
            Assert.Equal(50, play.Server.tickets.Single().play);

            // the next round: a bet not sent by hand is sent at 10 seconds left, and betting closes
            play.Do("wait 35", "click BetContainer/6");
            // Seat 6's bet, placed in the next round, has not been sent yet.
            Assert.Single(play.Server.tickets);
            // By now the countdown has passed 10 seconds, so the bet went on its own as a second
            // ticket holding only seat 6.
            play.Do("wait 80");
            Assert.Equal(2, play.Server.tickets.Count);
            Assert.Equal("6", play.Server.tickets[1].bets.Single().seats.Single());
            // Betting is closed after the automatic send, so this chip doesn't land.
            play.Do("click BetContainer/8");
            Assert.Equal("", Seat(play, "8"));
        }

        [Fact]
        public void WheelShowsTheResultAndAWinIsTakenThenTheNextRoundOpens()
        {
            // Ten on the winning seat, and 25 seconds take the 20-second countdown past the draw.
            Play play = Open(seconds: 20).Do("click chip10", "click BetContainer/" + FirstResult, "wait 25");
            Assert.Equal(FirstResult, play.Text(Game + "Result"));
            Assert.Equal(FirstResult, play.Text(Game + "history/cell0/number"));
            // The win shows as 100 on a stake of 10, but it isn't added to the balance until it is
            // taken.
            Assert.Equal("100", play.Text(Game + "winTxt"));
            Assert.True(Interactable(play, "takeButton"));
            Assert.Equal("9990", play.Text(Game + "balance"));

            // Taking adds 100 to both the shown balance and demo's server account: 9990 + 100.
            play.Do("click takeButton", "wait 0.5");
            Assert.Equal("10090", play.Text(Game + "balance"));
            Assert.Equal(10090, play.Server.accounts.Find(a => a.name == "demo").balance);

            // Fifteen more seconds open the next round; the room id and draw time now come from
            // the room's new values.
            play.Do("wait 15");
            Assert.Equal(Constants.YOUR_MIN_BET, play.Text(Game + "txtMsg"));
            Assert.Equal(Room(play).spinNo + "SW", play.Text(Game + "txtRoomID"));
            Assert.Equal(Room(play).drawTime.ToString("hh:mm:ss tt", CultureInfo.InvariantCulture), play.Text(Game + "nextSpin"));
            play.Do("click BetContainer/2");
            Assert.Equal("10", Seat(play, "2"));
        }

        [Fact]
        public void AWinNotTakenIsOfferedAgainWhenTheGameIsOpenedAgain()
        {
            // The win is left untaken, the game is closed and opened again.
            Play play = Open(seconds: 20).Do("click chip10", "click BetContainer/" + FirstResult, "wait 25", "click exitButton", "wait 8", "click STW1", "wait 2");
            Assert.Equal("100", play.Text(Game + "winTxt"));
            Assert.True(Interactable(play, "takeButton"));
            play.Do("click takeButton", "wait 0.5");
            Assert.Equal("10090", play.Text(Game + "balance"));
        }

        [Fact]
        public void InfoButtonOpensTheInfoPanel()
        {
            Play play = Open();
            Assert.False(play.Shown(Game + "infoPanel"));
            // infoPanel is hidden until infoBtn is clicked.
            play.Do("click infoBtn");
            Assert.True(play.Shown(Game + "infoPanel"));
        }
    }
}
