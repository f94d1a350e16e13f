/*
 * Drives the RT1 roulette game end to end through Play: each test starts a fresh program with the
 * stub server, logs in, shortens the RT1 round and opens the game, then clicks chips and seats and
 * lets game time pass with waits. Assertions read both sides: the GameR component's texts and
 * buttons, reached through UIManager, and the stub server's rooms, tickets, results and accounts.
 * Open fixes the order that matters: the account balance and the seeded random are set first, and
 * the round times are set before RT1 is clicked, so the game opens on the shortened round.
 */
using System.Linq;
using Aptitude;
using StubServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    // Roulette RT1 (GameR, WheelR1, BetButton, ButtonConnecter): open, chips, clear/repeat/double, bets, whole rounds.
    public class RT1Tests
    {
        // logged in, the RT1 round cut to `seconds` (from now), the game opened
        static Play Open(int seconds, int seed = 0, long balance = 10000)
        {
            // A fresh Play resets the host, the static button registries and the data path, so no
            // state carries over from the previous test.
            Play play = new Play();
            play.Server.accounts[0].balance = balance;
            play.Server.random = new System.Random(seed);
            play.LogIn();
            // Both fields are cut: secondsLeft for the round now running, roundSeconds for the
            // rounds that follow.
            Room(play).secondsLeft = seconds;
            Room(play).roundSeconds = seconds;
            return play.Do("click RT1", "wait 1");
        }

        static GameRoom Room(Play play) => play.Server.rooms.Find(r => r.name == "RT1");

        /// <summary>
        /// Read on each use, because every test opens a new game instance.
        /// </summary>
        static GameR Game => UIManager.Instance.game.GetComponent<GameR>();

        // the chips shown on a seat (number or group), "" when none
        static string Chip(Play play, string seat)
        {
            // Only the first BetChip under the seat is read, through the Text on its first child;
            // a seat that never held a chip gives null here.
            Text value = play.Find(seat).GetComponentsInChildren<BetChip>().Select(c => c.transform.GetChild(0).GetComponent<Text>()).FirstOrDefault();
            // A chip whose text is hidden counts as empty, the same as a seat with no chip.
            return value == null || !value.gameObject.activeInHierarchy ? "" : value.text;
        }

        [Fact]
        public void OpensFromLobbyWithCountdownAndBalanceAndExitCloses()
        {
            Play play = Open(60);
            Assert.False(play.Shown("lobby"));
            Assert.Equal("10000", Game.balanceTxt.text);
            int before = int.Parse(Game.TimerTxt.text);
            play.Do("wait 2");
            Assert.Equal(before - 2, int.Parse(Game.TimerTxt.text));
            Assert.Single(Room(play).players);

            play.Do("click exitBtn", "wait 0.5");
            Assert.True(play.Shown("lobby"));
            Assert.Empty(Room(play).players);
        }

        [Fact]
        public void ChipsOnNumberAndGroupsTheirMistakesAndRemove()
        {
            Play play = Open(60, balance: 60000);
            play.Do("click chip100", "click 17", "click 1_2", "click R1", "click RED", "click RED");
            // The second click on RED adds to the same chip, so it reads 200; 60000 - 500 = 59500
            // and 500 is in play.
            Assert.Equal(new[] { "100", "100", "100", "200" }, new[] { "17", "1_2", "R1", "RED" }.Select(s => Chip(play, s)));
            Assert.Equal("59500", Game.balanceTxt.text);
            Assert.Equal("500", Game.txtInPlay.text);

            // With removeBtn active, a click on a seat takes its whole stake back: RED's 200
            // returns, giving 59700 and 300 in play.
            play.Do("click removeBtn", "click RED");
            Assert.Equal("", Chip(play, "RED"));
            Assert.Equal("59700", Game.balanceTxt.text);
            Assert.Equal("300", Game.txtInPlay.text);

            // a seat holds at most 50000; the balance bounds every chip
            play.Do("click chip5000");
            // 17 already holds 100, so nine chips of 5000 reach 45100, and the tenth, which would
            // make 50100, is refused.
            for (int i = 0; i < 10; i++) play.Do("click 17");
            Assert.Equal(Constants.MAX_LIMIT_REACHED, Game.txtMsg.text);
            Assert.Equal("45100", Chip(play, "17"));
            // After 45000 on 17 the balance is 14700; two chips on R2 leave 4700, which cannot
            // cover the third chip.
            play.Do("click R2", "click R2", "click R2");
            Assert.Equal(Constants.NOT_ENOUGH_POINTS, Game.txtMsg.text);
            Assert.Equal("10000", Chip(play, "R2"));
            Assert.Equal("4700", Game.balanceTxt.text);
        }

        [Fact]
        public void AGroupHoldsAtMost50000()
        {
            Play play = Open(60, balance: 60000).Do("click chip5000");
            // Ten chips fill RED to exactly 50000; the eleventh is refused and the balance stays
            // at 60000 - 50000.
            for (int i = 0; i < 11; i++) play.Do("click RED");
            Assert.Equal(Constants.MAX_LIMIT_REACHED, Game.txtMsg.text);
            Assert.Equal("50000", Chip(play, "RED"));
            Assert.Equal("10000", Game.balanceTxt.text);
        }

        [Fact]
        public void AfterALostRoundRepeatDoubleAndClear()
        {
            // Seed 3 makes the draw 11, so both the chip on 17 and the chip on RED lose.
            Play play = Open(14, seed: 3);
            play.Server.resetDelay = 8;
            play.Do("click chip100", "click 17", "click RED", "wait 22");
            Assert.Equal("11", play.Server.results[0].result);
            // The 200 staked is gone, and the table and the in-play total are cleared after the
            // round.
            Assert.Equal("9800", Game.balanceTxt.text);
            Assert.Equal("", Chip(play, "17"));
            Assert.Equal("0", Game.txtInPlay.text);

            // Repeat puts back the last round's chips and charges their stakes again: 9800 - 200.
            play.Do("click repeatBtn");
            Assert.Equal("100", Chip(play, "17"));
            Assert.Equal("100", Chip(play, "RED"));
            Assert.Equal("9600", Game.balanceTxt.text);
            // Double doubles every chip on the table: RED goes to 200, in play to 400, and 200
            // more leaves the balance.
            play.Do("click doubleBtn");
            Assert.Equal("200", Chip(play, "RED"));
            Assert.Equal("9400", Game.balanceTxt.text);
            Assert.Equal("400", Game.txtInPlay.text);
            // Clear returns all 400 in play, so the balance goes back to 9800.
            play.Do("click clearBtn");
            Assert.Equal("", Chip(play, "17"));
            Assert.Equal("", Chip(play, "RED"));
            Assert.Equal("9800", Game.balanceTxt.text);
            Assert.Equal("0", Game.txtInPlay.text);
        }

        [Fact]
        public void ALostRoundOffersRepeatAsItsResultShows()
        {
            Play play = Open(14, seed: 3);
            // A longer resetDelay than in the previous test, so the check after 22 seconds comes
            // while the result still shows.
            play.Server.resetDelay = 20;
            play.Do("click chip100", "click 17", "wait 22");
            Assert.Equal("11", play.Server.results[0].result);
            Assert.True(Game.repeatBtn.interactable);
        }

        [Fact]
        public void OpenBetsGoByThemselvesAtTenSecondsWithTheGroupIds()
        {
            // With 14 seconds and one second already used by Open, the wait of 5 brings the timer
            // below 10 and sends the open bets without betBtn.
            Play play = Open(14);
            play.Do("click chip50", "click 17", "click 1_2", "click 1_3", "click 1_5", "click 1_6", "click R1", "click C2", "click SH", "click BLACK", "click ODD");
            Assert.Empty(play.Server.tickets);
            play.Do("wait 5");
            Ticket ticket = Assert.Single(play.Server.tickets);
            // Bets are listed in click order; each click maps to one group id and its seats, for
            // example 1_5 to R_GRP4 with the square 1,2,4,5 and C2 to the column that starts at 2.
            Assert.Equal(new[] { "R_GRP1:17", "R_GRP2:1,2", "R_GRP3:1,2,3", "R_GRP4:1,2,4,5", "R_GRP6:1,2,3,4,5,6", "R_GRPR12:1,2,3,4,5,6,7,8,9,10,11,12",
                "R_GRPC12:2,5,8,11,14,17,20,23,26,29,32,35", "R_GRP19-36:" + string.Join(",", Enumerable.Range(19, 18)), "R_GRPB:" + string.Join(",", Game.blackButtonID),
                "R_GRPO:" + string.Join(",", Enumerable.Range(0, 18).Select(i => 2 * i + 1)) }, ticket.bets.Select(b => b.groupId + ":" + string.Join(",", b.seats)));
            // Ten chips of 50 make a play of 500.
            Assert.Equal(500, ticket.play);
            Assert.Equal(Constants.BET_ACCEPTED, Game.txtMsg.text);
            // Once the bets are sent, a further click on a seat places no chip.
            play.Do("click 20");
            Assert.Equal("", Chip(play, "20"));
        }

        [Fact]
        public void RoundSpinsToTheResultShowsTheWinTakesItAndOpensTheNext()
        {
            // Seed 12 makes the draw 37, which the game shows as a green 00.
            Play play = Open(14, seed: 12);
            play.Server.resetDelay = 10;
            // betBtn sends the ticket at once, before the timer reaches the automatic send.
            play.Do("click chip100", "click 37", "click RED", "click betBtn");
            Assert.Equal(Constants.BET_ACCEPTED, Game.txtMsg.text);
            Assert.Single(play.Server.tickets);

            play.Do("wait 21");
            Assert.Equal("37", play.Server.results[0].result);
            Assert.Equal("37WP", Game.wheel.GetComponent<WheelR1>().Ball1.parent.name);
            Assert.Equal("00", Game.Result.text);
            Assert.Equal(Color.green, Game.Result.color);
            Assert.Equal("00", Game.gamePlayHis[0].text);
            Assert.Equal(Color.green, Game.gamePlayHis[0].transform.parent.parent.GetComponent<Image>().color);
            // Only 37 wins: 100 x 38 = 3800; the 100 on RED is lost.
            Assert.Equal("3800", Game.winText.text);
            Assert.True(Game.takeBtn.interactable);

            play.Do("click takeBtn", "wait 0.5");
            Assert.Equal(play.Server.accounts[0].balance.ToString(), Game.balanceTxt.text);
            // 10000 - 200 staked + 3800 won = 13600, which matches the server account.
            Assert.Equal("13600", Game.balanceTxt.text);
            Assert.Equal("0", Game.winText.text);

            play.Do("wait 4");
            // After the reset the next round has room id 2 and a fresh timer, and seats take chips
            // again.
            Assert.Equal("2", Game.txtRoomID.text);
            Assert.True(int.Parse(Game.TimerTxt.text) > 10);
            play.Do("click 5");
            Assert.Equal("100", Chip(play, "5"));
        }
    }
}
