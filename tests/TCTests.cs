/*
 * Tests for the Triple Chance game in room TC1. Open shortens both the current countdown and the
 * round length, so draws and resets come within a test's waits. Bets are placed on single, double
 * and triple seats and on whole rows, columns and random groups. They are checked through each
 * seat's stake text, the trays' PLAY totals, the in-play and balance labels, and the keys of
 * GameController.Instance.seatBetDict. Two tests let a whole round run to the server's draw. The
 * rest cover the slide of the trays and muting.
 */
using System.Linq;
using Aptitude;
using StubServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    // Triple Chance (room TC1): opened from the lobby, bets on the three sections, whole rounds.
    public class TCTests
    {
        // logged in, TC1's round shortened to `seconds`, the game open
        static Play Open(int seconds = 90)
        {
            Play play = new Play().LogIn();
            GameRoom room = play.Server.rooms.Find(r => r.name == "TC1");
            room.secondsLeft = seconds;
            room.roundSeconds = seconds;
            return play.Do("click TC1", "wait 1");
        }

        /// <summary>
        /// Reads a tray's PLAY label; tray names include single, double0 and triple0.
        /// </summary>
        static string Tray(Play play, string tray) => play.Text("buttonControl/" + tray + "/PlayTxt");

        [Fact]
        public void OpensFromTheLobbyWithAThousandTripleSeatsAndExitReturnsToTheLobby()
        {
            Play play = Open();
            Assert.False(play.Shown("lobby"));
            Assert.True(play.Shown("TC(Clone)/singleTray/Container/9"));
            Assert.True(play.Shown("TC(Clone)/doubleTray/Container/99"));
            // Triple seats sit on tabbed panels: 099 is found under 000Pan.
            Assert.True(play.Shown("Triple/000Pan/InnerFrame/099"));
            // Tab 9 is reached through the panel switcher, and its frame holds 999.
            Transform tab9 = play.Find("Triple").GetComponent<tripleNumberPanelSwitch>().GetTabById(9).transform;
            Assert.NotNull(tab9.Find("InnerFrame/999"));
            Assert.Equal("10000", play.Text("TC(Clone)/gameBalTxt"));

            play.Do("click closeGameBtn", "wait 1");
            Assert.True(play.Shown("lobby/tab0/TC1"));
            play.Do("click TC1", "wait 1");     // the old screen goes, a new one comes
            // Only one Game exists after reopening, so the first screen was removed.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<Game>());
            Assert.DoesNotContain(play.Log, l => l.StartsWith("Error") || l.StartsWith("Exception handling"));
        }

        [Fact]
        public void ChipsOnDigitsDoublesTriplesAndGroupsShowInTheTraysAndComeBack()
        {
            Play play = Open();
            // Ten each on single 5, double 42 and triple 345. Column 7 of the 300 panel adds 307
            // to 397, and row 3 of the double tray adds 30 to 39.
            play.Do("click chips/chip10", "click singleTray/Container/5", "click doubleTray/Container/42",
                    "click Triple/tab300", "click 300Pan/InnerFrame/345", "click 300Pan/columns/7", "click doubleTray/rows/3");
            Assert.Equal("10", play.Text("300Pan/InnerFrame/345/stake"));
            Assert.Equal("10", play.Text("300Pan/InnerFrame/397/stake"));
            Assert.Equal("10", play.Text("doubleTray/Container/39/stake"));
            Assert.Equal("PLAY: 10", Tray(play, "single"));
            Assert.Equal("PLAY: 110", Tray(play, "double0"));
            // Each of the double and triple trays holds one seat plus a group of ten: 10 + 100 =
            // 110. Adding the single 10 gives 230 in play, so 10000 − 230 = 9770.
            Assert.Equal("PLAY: 110", Tray(play, "triple0"));
            Assert.Equal("230", play.Text("TC(Clone)/txtInPlay"));
            Assert.Equal("9770", play.Text("TC(Clone)/gameBalTxt"));

            // After these steps 345, row 3 and seat 42 are all gone. Seat 5 and column 7's ten
            // seats stay, so 10 + 100 = 110 is in play.
            play.Do("rclick 300Pan/InnerFrame/345", "rclick doubleTray/rows/3", "click RemoveBtn", "click doubleTray/Container/42");
            Assert.Equal("", play.Text("300Pan/InnerFrame/345/stake"));
            Assert.Equal("", play.Text("doubleTray/Container/39/stake"));
            Assert.Equal("PLAY: 0", Tray(play, "double0"));
            Assert.Equal("PLAY: 100", Tray(play, "triple0"));
            Assert.Equal("110", play.Text("TC(Clone)/txtInPlay"));
            Assert.Equal(new[] { "5" }.Concat(Enumerable.Range(0, 10).Select(i => "3" + i + "7")).OrderBy(s => s),
                         GameController.Instance.seatBetDict.Keys.OrderBy(s => s));
        }

        [Fact]
        public void RandomBetsDoubleClearAndNextRoundRepeat()
        {
            Play play = Open(20);
            // With a 5 chip, left10 picks ten double seats and right5 picks five triple seats on
            // the 500 tab: 10 × 5 = 50 and 5 × 5 = 25.
            play.Do("click chips/chip5", "click Triple/tab500", "click left10", "click right5");
            var bets = GameController.Instance.seatBetDict;
            Assert.Equal(10, bets.Keys.Count(s => s.Length == 2));
            Assert.Equal(5, bets.Keys.Count(s => s.Length == 3 && s[0] == '5'));
            Assert.Equal("randSpritesEnabled", play.Find("left10").GetComponent<Image>().sprite.name);
            Assert.Equal("PLAY: 50", Tray(play, "double0"));
            Assert.Equal("PLAY: 25", Tray(play, "triple0"));

            // Doubling makes the trays 100 and 50, so (50 + 25) × 2 = 150 is in play.
            play.Do("click doubleUpBtn");
            Assert.Equal("PLAY: 100", Tray(play, "double0"));
            Assert.Equal("150", play.Text("TC(Clone)/txtInPlay"));
            play.Do("click clearBtn");
            Assert.Empty(GameController.Instance.seatBetDict);
            Assert.Equal("PLAY: 0", Tray(play, "double0"));
            Assert.Equal("10000", play.Text("TC(Clone)/gameBalTxt"));

            // right10 puts ten random triple seats on the 500 tab, still selected, and their keys
            // are kept to compare after the round.
            play.Do("click right10");
            string[] placed = GameController.Instance.seatBetDict.Keys.OrderBy(s => s).ToArray();
            play.Do("wait 40");     // the draw, then reset: a new round with the last one's bets to repeat
            Assert.Empty(GameController.Instance.seatBetDict);
            play.Do("click rebetBtn");
            Assert.Equal(placed, GameController.Instance.seatBetDict.Keys.OrderBy(s => s));
            // Ten triple seats at 5 each bring the triple tray back to 50.
            Assert.Equal("PLAY: 50", Tray(play, "triple0"));
        }

        [Fact]
        public void BetsAreSavedThenTheWheelsSpinToTheDrawAndAWinShows()
        {
            Play play = Open(20);
            // FixedRandom(345) makes the server draw 345.
            play.Server.random = new FixedRandom(345);
            play.Do("click chips/chip10", "click singleTray/Container/5", "click doubleTray/Container/45", "click doubleTray/Container/42",
                    "click Triple/tab300", "click 300Pan/InnerFrame/345", "wait 20");
            // Four bets of 10, 40 in all, go as a single ticket once the 20 seconds run out.
            Ticket ticket = Assert.Single(play.Server.tickets);
            Assert.Equal(new[] { "345", "42", "45", "5" }, ticket.bets.Select(b => b.seats[0]).OrderBy(s => s));
            Assert.Contains(ticket.id + " bet saved", play.Log);

            play.Do("wait 12");     // spin, highlight, trays' wins and win dialog (8 + 3 s after 0), before reset (15 s)
            Game game = UIManager.Instance.game.GetComponent<Game>();
            // Each wheel turns 36 degrees per digit, so a z angle of 108 reads as digit 3. The
            // three wheels must stop on 3, 4 and 5.
            Assert.Equal(new[] { 3f, 4f, 5f }, new[] { game.spinScriptCS, game.spinScriptCS2, game.spinScriptCS3 }
                         .Select(w => (float)System.Math.Round(w.transform.eulerAngles.z) % 360 / 36));
            Assert.Equal("345", string.Concat(new[] { "outer", "mid", "inner" }.Select(d => play.Text("HighlightG/" + d))));
            Assert.Equal("345", play.Text("history/outer0") + play.Text("history/mid0") + play.Text("history/inner0"));
            // All three bets match the draw 345: single 5 pays 100, double 45 pays 1000 and triple
            // 345 pays 10000, which makes 11100.
            Assert.Equal("WIN: 100", play.Text("buttonControl/single/winTxt"));
            Assert.Equal("WIN: 1000", play.Text("buttonControl/double0/winTxt"));
            Assert.Equal("WIN: 10000", play.Text("buttonControl/triple0/winTxt"));
            Assert.Equal("11100", play.Text("winDialog/winTxt"));
            // 10000 − 40 + 11100 = 21060.
            Assert.Equal((10000 - 40 + 11100).ToString(), play.Text("TC(Clone)/gameBalTxt"));

            play.Do("wait 5");      // reset: the next round
            Assert.False(play.Shown("winDialog"));
            Assert.Equal("PLAY: 0", Tray(play, "triple0"));
            Assert.Equal("", play.Text("300Pan/InnerFrame/345/stake"));
            // More than 10 seconds on the new countdown means betting is open again.
            Assert.True(int.Parse(play.Text("TC(Clone)/txtTimer")) > 10);
            play.Do("click singleTray/Container/1");
            Assert.Equal("10", play.Text("singleTray/Container/1/stake"));
        }

        [Fact]
        public void ATrayOpenedAgainWhileItClosesStaysOpen()
        {
            Play play = Open();
            ButtonControl trays = play.Find("buttonControl").GetComponent<ButtonControl>();
            // endPos[0] is moved so the open position is known.
            trays.endPos[0].position = new Vector3(0, 300, 0);
            // The calls open the single tray, close it after a second, and open it again 0.2
            // seconds into the close.
            trays.ButtonContainersOpen(0);      // the single tray's arrow: open, close, and open before it has slid back
            play.Do("wait 1");
            trays.ButtonContainersOpen(0);
            play.Do("wait 0.2");
            trays.ButtonContainersOpen(0);
            play.Do("wait 2");
            // The tray ends at the open position, and the button at BetButtons[1] stays inactive.
            Assert.Equal(trays.endPos[0].position, play.Find("TC(Clone)/singleTray").transform.position);
            Assert.False(trays.BetButtons[1].activeSelf);
        }

        [Fact]
        public void MuteSwitchesTheSoundAndTheButtonSprite()
        {
            Play play = Open();
            play.Do("click muteButton");
            // When the sound is muted, the button shows the sprite named muteOff, and both music
            // and effects are silenced.
            Assert.Equal("muteOff", play.Find("muteButton").GetComponent<Image>().sprite.name);
            Assert.True(AudioManager.Instance.musicSource.mute && AudioManager.Instance.effectsSource.mute);
            play.Do("click muteButton");
            Assert.Equal("muteOn", play.Find("muteButton").GetComponent<Image>().sprite.name);
            Assert.False(AudioManager.Instance.musicSource.mute);
        }
    }
}
