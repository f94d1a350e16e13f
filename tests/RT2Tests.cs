/*
 * Plays RT2 roulette by full widget paths under the RT2(Clone) root, each test starting a new
 * Play, logging in and opening the room with a chosen round length and a fixed draw. Open sets the
 * room's current and later round lengths and its draw time from the server clock, then swaps in
 * FixedRandom so the outcome is known before any click. The tests click chips, seats, groups and
 * the control buttons, let game time run with waits, and then compare the shown texts, the wheel
 * objects and the history against the stub server's tickets and account balance.
 */
using System.Linq;
using StubServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    // Roulette RT2 (room RT2): open and exit, chips on numbers and groups, whole rounds, the history panel.
    public class RT2Tests
    {
        /// <summary>
        /// Path prefix of the game instance that the lobby creates; every widget is found under it.
        /// </summary>
        const string G = "RT2(Clone)/";

        // logs in and opens RT2 with `seconds` left in its round (this and the next ones), the draw fixed to `result`
        static Play Open(int seconds = 90, int result = 17)
        {
            Play play = new Play().LogIn();
            GameRoom room = play.Server.rooms.Find(r => r.name == "RT2");
            // Both the round now running and every round after it last `seconds`.
            room.secondsLeft = room.roundSeconds = seconds;
            // The draw time is set to match secondsLeft, so the draw falls when the timer reaches
            // 0.
            room.drawTime = play.Server.Now.AddSeconds(seconds);
            // FixedRandom.Next(n) returns result % n, so every draw is `result` as long as it is
            // below the bound the server passes.
            play.Server.random = new FixedRandom(result);
            return play.Do("click RT2", "wait 1");
        }

        /// <summary>
        /// The demo account's balance on the server, to check what the game shows against the
        /// server's side.
        /// </summary>
        static long Balance(Play play) => play.Server.accounts.Find(a => a.name == "demo").balance;

        // a ticket's bets as "seat:stake" (single numbers) or "group id:stake"
        static string[] Bets(Ticket ticket) =>
            ticket.bets.Select(b => (b.groupId == "R_GRP1" ? b.seats[0] : b.groupId) + ":" + b.stake).OrderBy(x => x).ToArray();

        [Fact]
        public void OpensFromTheLobbyAndExitCloses()
        {
            Play play = Open();
            Assert.True(play.Shown(G + "table/cell37/37"));
            Assert.Equal("demo", play.Text(G + "nameTxt"));
            Assert.Equal("10000", play.Text(G + "balanceTxt"));
            Assert.Contains(play.Server.rooms.Find(r => r.name == "RT2").players, s => s.UserName == "demo");

            play.Do("click " + G + "exitBtn", "wait 1");
            Assert.True(play.Shown("lobby/tab0/RT2"));
            Assert.Empty(play.Server.rooms.Find(r => r.name == "RT2").players);
        }

        [Fact]
        public void ChipsOnNumbersAndGroupsClearRepeatDouble()
        {
            Play play = Open(seconds: 20, result: 2);
            // Two chips of 50 make 100 on 17; the chip of 5 on ODD is refused, so 150 is in play
            // and 9850 is left.
            play.Do("click chip50", "click 17", "click 17", "click RED", "click chip5", "click ODD", "wait 1");
            Assert.Equal("100", play.Text(G + "table/cell17/17/RT2BetChip(Clone)/sum/bg/sumTxt"));
            Assert.Equal("50", play.Text(G + "groups/RED/REDCV/value"));
            Assert.False(play.Shown(G + "groups/ODD/ODDCV"));                   // a group bet under 10
            Assert.Equal("Minimum bet allowed is 10", play.Text(G + "txtMsg"));
            Assert.Equal("150", play.Text(G + "txtInPlay"));
            Assert.Equal("9850", play.Text(G + "balanceTxt"));

            // Clear takes every chip off the table and returns the whole 150.
            play.Do("click clearBtn", "wait 1");
            Assert.False(play.Shown(G + "table/cell17/17/RT2BetChip(Clone)"));
            Assert.False(play.Shown(G + "groups/RED/REDCV"));
            Assert.Equal("0", play.Text(G + "txtInPlay"));
            Assert.Equal("10000", play.Text(G + "balanceTxt"));

            // a round with 17 and RED; the next one repeats and doubles them: the server takes 2 x 100
            play.Do("click chip50", "click 17", "click RED", "wait 35", "click repeatBtn", "click doubleBtn", "wait 1");
            Assert.Equal("100", play.Text(G + "table/cell17/17/RT2BetChip(Clone)/sum/bg/sumTxt"));
            Assert.Equal("100", play.Text(G + "groups/RED/REDCV/sum/bg/sumTxt"));
            Assert.Equal("200", play.Text(G + "txtInPlay"));
            // The second round also lasts 20 seconds, so the wait of 12 passes the send at 10
            // seconds.
            play.Do("wait 12");
            Ticket doubled = play.Server.tickets.Last();
            Assert.Equal(200, doubled.play);
            // RED's group id is R_GRPR, and its seats are not part of this string.
            Assert.Equal(new[] { "17:100", "R_GRPR:100" }, Bets(doubled));
        }

        [Fact]
        public void RoundBetsAtTenSecondsSpinsToTheDrawMovesWinningChipsAndResets()
        {
            Play play = Open(seconds: 20, result: 17);
            // 17 and BLACK take 50 each and 5 takes 10; the 10-second wait reaches the automatic
            // send.
            play.Do("click chip50", "click 17", "click BLACK", "click chip10", "click 5", "wait 10");
            Ticket ticket = play.Server.tickets.Single();     // sent at 10 seconds left
            Assert.Equal(new[] { "17:50", "5:10", "R_GRPB:50" }, Bets(ticket));

            play.Do("wait 16");     // the draw at 0, then the spin
            Assert.Equal("17", play.Text(G + "Result"));
            Assert.Equal("place17", play.Find(G + "wheel/place17/ball").transform.parent.name);
            Assert.Equal("result17", play.Find(G + "secondWheel/spinnerImage").GetComponent<Image>().sprite.name);
            // The chips of winning bets move to rightPlaceHolder; the chip on 5 stays.
            Assert.Equal(2, play.Find(G + "rightPlaceHolder").transform.childCount);     // the chips of 17 and BLACK

            play.Do("wait 4");
            Assert.Equal(0, play.Find(G + "rightPlaceHolder").transform.childCount);
            Assert.Equal("2005", play.Text(G + "winText"));         // 50 x 38 + 50 x 38 / 18
            Assert.Equal("17", play.Text(G + "history/his0"));
            Assert.Equal(Balance(play).ToString(), play.Text(G + "balanceTxt"));
            // 10000 - 110 staked + 2005 won = 11895.
            Assert.Equal(11895, Balance(play));

            play.Do("wait 5", "click repeatBtn", "wait 1");       // `reset`: the next round repeats the won round's bets
            Assert.Equal("2", play.Text(G + "txtRoomID"));
            // The repeated bets are the 50 + 50 + 10 of the won round.
            Assert.Equal("110", play.Text(G + "txtInPlay"));
            Assert.True(play.Shown(G + "table/cell17/17/RT2BetChip(Clone)"));
            Assert.True(play.Shown(G + "groups/BLACK/BLACKCV"));
            Assert.True(play.Shown(G + "table/cell5/5/RT2BetChip(Clone)"));
        }

        [Fact]
        public void TheLastResultIsHiddenWhileTheWheelSpins()
        {
            // 30 seconds cover the first round's draw and spin.
            Play play = Open(seconds: 20, result: 17).Do("wait 30");
            Assert.Equal("17", play.Text(G + "Result"));
            // Changed after the first draw, so only the next round lands on 1.
            play.Server.random = new FixedRandom(1);
            play.Do("wait 26");         // the next spin, to red 1
            Assert.False(play.Shown(G + "Result"));
            play.Do("wait 6");
            Assert.Equal("1", play.Text(G + "Result"));
            Assert.Equal(Color.red, play.Find(G + "Result").GetComponent<Text>().color);
        }

        [Fact]
        public void InfoShowsThisSessionsRoundsAnd37As00()
        {
            Play play = Open(seconds: 15, result: 37);
            // Captured right after opening, while the room's drawTime is still the one Open set
            // for this round.
            string drawTime = play.Server.rooms.Find(r => r.name == "RT2").drawTime.ToString("hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture);
            play.Do("click chip100", "click 37", "wait 25");
            Assert.Equal("00", play.Text(G + "Result"));
            Assert.Equal("00", play.Text(G + "history/his0"));
            Assert.Equal("place37", play.Find(G + "wheel/place37/ball").transform.parent.name);

            play.Do("wait 6", "click " + G + "infoBtn", "wait 1");       // after `reset` (no info while the wheel spins)
            LastGameHistory row = play.Find(G + "gameHistoryPanel/content").GetComponentsInChildren<LastGameHistory>().Single();
            Assert.Equal("00", row.spinTxt.text);
            Assert.Equal("100", row.betAmtTxt.text);
            // 100 on 37 pays 100 x 38.
            Assert.Equal("3800", row.winAmtTxt.text);
            Assert.Equal(drawTime, row.timeTxt.text);       // the round's draw time as the server gave it

            play.Do("click " + G + "gameHistoryPanel/closeBtn");
            Assert.False(play.Shown(G + "gameHistoryPanel"));
        }
    }
}
