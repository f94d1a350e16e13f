/*
 * Tests Double Chance in room DC1: Open sets the server's round to a given number of seconds and
 * enters from the lobby, then clicks place chips on single-tray seats 0 to 9 and double-tray seats
 * 00 to 99, and the tests check stake labels, the in-play total, the balance and the server's
 * tickets and results. Because replies come over a socket, WaitFor polls a condition in 0.1-second
 * steps instead of waiting a fixed time.
 */
using System;
using System.Linq;
using StubServer;
using Xunit;

namespace Program.Tests
{
    // Double Chance (room DC1): open and close, bets on the board, whole rounds.
    public class DCTests
    {
        const string Game = "DC(Clone)/";

        /// <summary>
        /// A one-character seat name is looked up in the single tray, any longer one in the double
        /// tray.
        /// </summary>
        static string Stake(Play play, string seat) => play.Text(Game + (seat.Length == 1 ? "singleTray" : "doubleTray") + "/Container/" + seat + "/stake");

        /// <summary>
        /// The D2 format pads seat 7 to 07, so all 100 double-tray seats are counted when their
        /// stake label is not empty.
        /// </summary>
        static int Staked(Play play) => Enumerable.Range(0, 100).Count(i => play.Text(Game + "doubleTray/Container/" + i.ToString("D2") + "/stake") != "");

        // the server's replies come over a socket: wait for what they bring, not for a fixed time
        static void WaitFor(Play play, Func<bool> done, float seconds = 30)
        {
            // The assert runs before each step, so at the default 30 seconds the test fails after
            // about 300 waits of 0.1.
            for (float waited = 0; !done(); waited += 0.1f)
            {
                Assert.True(waited < seconds, "timed out");
                play.Do("wait 0.1");
            }
        }

        // the game opened from the lobby with the DC1 round this many seconds from its draw
        static Play Open(float secondsLeft)
        {
            Play play = new Play().LogIn();
            play.Server.rooms.Find(r => r.name == "DC1").secondsLeft = secondsLeft;
            play.Do("click DC1");
            // The board is ready once seat 99 is shown and the balance reads the starting 10000.
            WaitFor(play, () => play.Shown(Game + "doubleTray/Container/99") && play.Text(Game + "gameBalTxt") == "10000");
            return play;
        }

        [Fact]
        public void OpensFromTheLobbyAndExitReturnsToIt()
        {
            Play play = Open(14);
            Assert.False(play.Shown("lobby"));
            Assert.True(play.Shown(Game + "singleTray/Container/9"));
            Assert.StartsWith("00:1", play.Text(Game + "txtTimer"));

            // a chip left on the table is not played once the game is closed
            play.Do("click chip10", "click Container/3", "click closeGameBtn", "wait 0.5");
            Assert.True(play.Shown("lobby/tab0/DC1"));
            Assert.True(play.Shown("header/lobbyBar"));
            Assert.False(play.Shown("header/gameBar"));
            // Waiting until the server's round is below 8 seconds gives any bet time to arrive;
            // none must.
            WaitFor(play, () => play.Server.rooms.Find(r => r.name == "DC1").secondsLeft < 8);
            Assert.Empty(play.Server.tickets);
        }

        [Fact]
        public void ChipsOnSeatsAndGroupsTakenBackRandomDoubleAndClear()
        {
            Play play = Open(100).Do("click chip10",
                "click Container/3", "click Container/3", "click Container/47", "click rows/2", "click columns/5");
            Assert.Equal("20", Stake(play, "3"));
            Assert.Equal("10", Stake(play, "47"));
            // Seat 25 lies in row 2 (20 to 29) and column 5 (05 to 95), so it gets both chips,
            // while 95 gets only the column's; in play 230 = 20 on single seat 3 + 10 on 47 + 100
            // for the row + 100 for the column.
            Assert.Equal("20", Stake(play, "25"));
            Assert.Equal("10", Stake(play, "95"));
            Assert.Equal("230", play.Text(Game + "txtInPlay"));
            Assert.Equal("9770", play.Text(Game + "gameBalTxt"));
            Assert.Equal("PLAY: 20", play.Text(Game + "buttonControl/singleTrayInfo/PlayTxt"));
            Assert.Equal("PLAY: 210", play.Text(Game + "buttonControl/doubleTrayInfo/PlayTxt"));

            // A right-click takes one chip back: seat 3 drops to 10 and each row seat loses 10,
            // leaving 25 with its column chip and 21 empty.
            play.Do("rclick Container/3", "rclick rows/2");
            Assert.Equal("10", Stake(play, "3"));
            Assert.Equal("10", Stake(play, "25"));
            Assert.Equal("", Stake(play, "21"));
            // With removeBtn on, a click clears its target whole, leaving only the 10 on single
            // seat 3.
            play.Do("click removeBtn", "click Container/47", "click columns/5");
            Assert.Equal("", Stake(play, "47"));
            Assert.Equal("", Stake(play, "25"));
            Assert.Equal("10", play.Text(Game + "txtInPlay"));

            // Fifteen random double seats at 5 add 75 to the 10; doubling then gives 170 and seat
            // 3 becomes 20.
            play.Do("click chip5", "click random15");
            Assert.Equal(15, Staked(play));
            Assert.Equal("85", play.Text(Game + "txtInPlay"));
            play.Do("click doubleUpBtn");
            Assert.Equal("170", play.Text(Game + "txtInPlay"));
            Assert.Equal("20", Stake(play, "3"));

            play.Do("click clearBtn");
            Assert.Equal(0, Staked(play));
            Assert.Equal("", Stake(play, "3"));
            Assert.Equal("10000", play.Text(Game + "gameBalTxt"));
        }

        [Fact]
        public void BetsAreSavedWheelsStopOnTheResultWinShowsAndResetOpensTheNextRound()
        {
            Play play = Open(14).Do("click chip10");
            for (int i = 0; i < 10; i++)
            {
                play.Do("click Container/" + i);
            }
            WaitFor(play, () => play.Server.tickets.Count > 0);
            // Ten single seats at 10 each reach the server as one ticket of 100.
            Assert.Equal(100, Assert.Single(play.Server.tickets).play);

            // every last digit is covered: the single tray wins 10 x 10
            WaitFor(play, () => play.Shown(Game + "betSlotInfoLayer/winDialog"));
            Assert.Equal("100", play.Text(Game + "betSlotInfoLayer/winDialog/winTxt"));
            Assert.Equal("WIN: 100", play.Text(Game + "buttonControl/singleTrayInfo/winTxt"));
            // The result's first digit shows in the middle highlight and history first0, the
            // second in the inner highlight and second0.
            string result = play.Server.results.Last(r => r.game == "DC1").result;
            Assert.Equal(result.Substring(0, 1), play.Text(Game + "highlight/midHighlight/digit"));
            Assert.Equal(result.Substring(1, 1), play.Text(Game + "highlight/innerHighlight/digit"));
            Assert.Equal(result.Substring(0, 1), play.Text(Game + "history/first0"));
            Assert.Equal(result.Substring(1, 1), play.Text(Game + "history/second0"));
            Assert.Matches(@"^\d\d:\d\d:\d\d [AP]M$", play.Text(Game + "history/time0"));
            // The 100 staked came back as the 100 won.
            Assert.Equal("10000", play.Text(Game + "gameBalTxt"));

            // the next round: the table is cleared, repeat puts the last round's bets back
            WaitFor(play, () => Stake(play, "3") == "");
            // A new round shows two minutes, or just under once a second has passed.
            Assert.Matches(@"^(02:00|01:5\d)$", play.Text(Game + "txtTimer"));
            play.Do("click rebetBtn");
            Assert.Equal("10", Stake(play, "3"));
            Assert.Equal("100", play.Text(Game + "txtInPlay"));
        }
    }
}
