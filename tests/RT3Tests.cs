/*
 * Exercises RT3 roulette through Play with widget paths under the RT3(Clone) root and its table
 * and buttons panels. Open sets the first round's length and seeds the server's random before
 * logging in, so a test can work out the draw in advance with an equally seeded System.Random. The
 * tests read GameR3 and GameController through their singletons, compare them with the stub
 * server's tickets, results and rooms, and call NoErrors after each stage so that any logged error
 * fails the test with those lines.
 */
using System.Linq;
using Aptitude;
using StubServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    // Roulette RT3: open and close, chips on numbers and groups, whole rounds on the wheel.
    public class RT3Tests
    {
        /// <summary>
        /// Game is the instance root; Table and Buttons are the panels under it that hold the seats
        /// and the control buttons.
        /// </summary>
        const string Game = "RT3(Clone)/", Table = Game + "table/", Buttons = Game + "buttons/";

        // logged in, RT3 open; the first round lasts `seconds`, and its draw is the first use of the server's random
        static Play Open(int seconds = 90, int seed = 1)
        {
            Play play = new Play();
            GameRoom room = play.Server.rooms.First(r => r.name == "RT3");
            // Both the running round and the later rounds are set to `seconds`.
            room.secondsLeft = seconds;
            room.roundSeconds = seconds;
            // Set before LogIn and the opening of RT3, so no earlier call uses this random before
            // the first draw.
            play.Server.random = new System.Random(seed);
            return play.LogIn().Do("click RT3", "wait 2");
        }

        /// <summary>
        /// Play keeps every Debug.Log line; on failure the message lists only the lines that start
        /// with "Error".
        /// </summary>
        static void NoErrors(Play play) => Assert.False(play.Log.Any(l => l.StartsWith("Error")), string.Join("\n", play.Log.Where(l => l.StartsWith("Error"))));

        static GameR3 R3 => UIManager.Instance.game.GetComponent<GameR3>();

        // the chip shown on a number: the BetChip child that BetButton adds
        static string ChipOn(Play play, string seat)
        {
            // The true argument also finds inactive chips; the first one found is the chip
            // BetButton adds, so a seat needs one for [0] to succeed.
            BetChip chip = play.Find(Table + "cell" + seat + "/" + seat).GetComponentsInChildren<BetChip>(true)[0];
            // A chip kept but deactivated counts as no chip.
            return chip.gameObject.activeSelf ? chip.transform.GetChild(0).GetComponent<Text>().text : "";
        }

        /// <summary>
        /// The first child of the button's parent carries the image that marks the winning number.
        /// </summary>
        static bool Glows(int number) => R3.BetButtons[number].transform.parent.GetChild(0).GetComponent<Image>().enabled;

        [Fact]
        public void OpensFromLobbyAndExitCloses()
        {
            Play play = Open();
            NoErrors(play);
            Assert.True(play.Shown(Table + "cell17/17"));
            Assert.False(play.Shown("lobby/tab0"));
            Assert.Single(play.Server.rooms.First(r => r.name == "RT3").players);
            play.Do("click " + Buttons + "exitBtn", "wait 1");
            NoErrors(play);
            Assert.True(play.Shown("lobby/tab0/RT3"));
            Assert.Empty(play.Server.rooms.First(r => r.name == "RT3").players);
        }

        [Fact]
        public void ChipsOnNumbersAndGroupsClearDoubleAndBet()
        {
            Play play = Open();
            GameController gc = GameController.Instance;
            play.Do("click " + Game + "chips/chip100", "click " + Table + "cell17/17", "click " + Table + "cell17/17", "click " + Table + "red", "click " + Table + "1-2");
            // 17 holds 200; with red and 1-2 at 100 each, 400 is in play and 9600 is left.
            Assert.Equal("200", ChipOn(play, "17"));
            Assert.Equal(400, gc.inPlay);
            Assert.Equal("9600", R3.balanceTxt.text);

            play.Do("click " + Buttons + "clearBtn");
            Assert.Equal("", ChipOn(play, "17"));
            // Clear empties both of the controller's bet dictionaries, not only the widgets.
            Assert.Empty(gc.seatBetDict);
            Assert.Empty(gc.groupBetDict);
            Assert.Equal("10000", R3.balanceTxt.text);

            play.Do("click " + Game + "chips/chip50", "click " + Table + "cell17/17", "click " + Table + "red", "click " + Buttons + "doubleBtn");
            Assert.Equal("100", ChipOn(play, "17"));
            // Double has doubled the chips of 50 on 17 and on red to 100 each.
            Assert.Equal(100, gc.groupBetDict["red"]);

            play.Do("click " + Buttons + "betBtn", "wait 0.5");
            NoErrors(play);
            Assert.Equal(Constants.BET_ACCEPTED, R3.txtMsg.text);
            Ticket ticket = Assert.Single(play.Server.tickets);
            Assert.Equal(200, ticket.play);
            // Single numbers go as R_GRP1 with one seat; red goes as R_GRPR with the seats in
            // redButtonID.
            Assert.Equal(new[] { "R_GRP1:17=100", "R_GRPR:" + string.Join(",", R3.redButtonID) + "=100" },
                ticket.bets.Select(b => b.groupId + ":" + string.Join(",", b.seats) + "=" + b.stake));
        }

        [Fact]
        public void RoundSpinsToTheResultTakeClaimsTheWinAndRepeatBetsAgain()
        {
            Play play = Open(20);
            // Seeded as in Open, so this first draw of Next(38) equals the server's first draw,
            // checked on the result below.
            int lucky = new System.Random(1).Next(38);
            play.Do("click " + Game + "chips/chip100", "click " + Table + "cell" + lucky + "/" + lucky, "click " + Table + "red", "click " + Buttons + "betBtn", "wait 19");
            // After 19 of the 20 seconds plus the 2 waited in Open, the timer is at 0, where the
            // wheel panel shows.
            Assert.Equal(1f, R3.wheel.transform.parent.GetComponent<CanvasGroup>().alpha);    // the wheel panel opens at 0
            play.Do("wait 7");
            NoErrors(play);
            Ticket ticket = play.Server.tickets.Single();
            Assert.Equal(lucky.ToString(), play.Server.results.Single(r => r.game == "RT3").result);
            Assert.Equal("P" + lucky, R3.wheel.GetComponent<WheelR3>().Ball1.parent.name);
            Assert.True(Glows(lucky));
            Assert.Equal(lucky.ToString(), R3.Result.text);
            Assert.Equal(lucky.ToString(), R3.gamePlayHis[0].text);
            Assert.Equal(ticket.win.ToString(), R3.winText.text);
            Assert.True(R3.takeBtn.interactable);

            play.Do("click " + Buttons + "takeBtn", "wait 0.5");
            Assert.True(ticket.claimed);
            // 10000 - 200 staked + the ticket's win, which is claimed on the server when TAKE is
            // clicked.
            Assert.Equal((10000 - 200 + ticket.win).ToString(), R3.balanceTxt.text);
            Assert.True(R3.repeatBtn.gameObject.activeSelf && R3.repeatBtn.interactable);

            play.Do("wait 10");    // reset: the next round
            // spinNo 2 confirms the room moved to the next round before repeat is used.
            Assert.Equal(2, play.Server.rooms.First(r => r.name == "RT3").spinNo);
            play.Do("click " + Buttons + "repeatBtn", "click " + Buttons + "betBtn", "wait 0.5");
            Assert.Equal("100", ChipOn(play, lucky.ToString()));
            Assert.Equal(200, play.Server.tickets.Last().play);
            Assert.Equal(Constants.BET_ACCEPTED, R3.txtMsg.text);
            // The wait runs past the point where betting closes in the second round.
            play.Do("wait 11");    // no more bets: the last result's glow goes
            NoErrors(play);
            Assert.False(Glows(lucky));
        }

        [Fact]
        public void WinLeftUntakenShowsWithTakeWhenTheGameOpensAgain()
        {
            Play play = Open(20);
            int lucky = new System.Random(1).Next(38);
            // The game is left and reopened after the draw but before the reset, so the ticket's
            // win is still unclaimed.
            play.Do("click " + Game + "chips/chip100", "click " + Table + "cell" + lucky + "/" + lucky, "click " + Buttons + "betBtn", "wait 26",
                    "click " + Buttons + "exitBtn", "wait 1", "click RT3", "wait 2");    // back before the reset
            Ticket ticket = play.Server.tickets.Single();
            Assert.Equal(ticket.win.ToString(), R3.winText.text);
            Assert.True(R3.takeBtn.interactable);
            play.Do("click " + Buttons + "takeBtn", "wait 0.5");
            Assert.True(ticket.claimed);
        }

        [Fact]
        public void LostRoundOn00ShowsItAndResetClearsTheTableForRepeat()
        {
            // Takes the first seed whose first Next(38) is 37.
            int seed = Enumerable.Range(0, 1000).First(s => new System.Random(s).Next(38) == 37);    // the draw: "37", that is 00
            Play play = Open(20, seed);
            play.Do("click " + Game + "chips/chip100", "click " + Table + "cell17/17", "click " + Table + "odd", "click " + Buttons + "betBtn", "wait 26");
            NoErrors(play);
            Assert.Equal("P37", R3.wheel.GetComponent<WheelR3>().Ball1.parent.name);
            Assert.True(Glows(37));
            Assert.Equal("00", R3.Result.text);
            Assert.Equal("00", R3.gamePlayHis[0].text);
            // Neither 17 nor odd wins on 37, so TAKE stays off while repeat is offered.
            Assert.False(R3.takeBtn.interactable);
            Assert.True(R3.repeatBtn.gameObject.activeSelf && R3.repeatBtn.interactable);
            // The lost chips stay on the table until the reset.
            Assert.Equal("100", ChipOn(play, "17"));

            play.Do("wait 10");    // reset: the lost chips leave the table
            Assert.Equal("", ChipOn(play, "17"));
            // 10000 - 200 lost = 9800.
            Assert.Equal("9800", R3.balanceTxt.text);
            play.Do("click " + Buttons + "repeatBtn", "click " + Buttons + "betBtn", "wait 0.5");
            Assert.Equal("100", ChipOn(play, "17"));
            Assert.Equal(2, play.Server.tickets.Count);
            Assert.Equal(Constants.BET_ACCEPTED, R3.txtMsg.text);
        }
    }
}
