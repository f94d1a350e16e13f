/*
 * Plays the Joker room JJ1 through the client against the StubServer. It covers chips on single
 * cards, suit rows and value columns, the several ways of taking them back, the seat and balance
 * limits, and the random, double, clear and repeat buttons. It also follows one whole round from
 * sending the ticket to the wheels' stop, the win and the reset. Open sets the demo balance and
 * JJ1's round length on the server before logging in. Stakes are read from a seat's chip clone
 * label, which reads "Play" on an empty seat, and from GameController's seatBetDict keyed by seat.
 */
using System.Linq;
using Aptitude;
using StubServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    // Joker (room JJ1): card seats "<value><suit>" (J Q K = 0 1 2, H S D C = 0 1 2 3), suit rows, value columns, whole rounds.
    public class JJTests
    {
        // logged in (with this balance), JJ1's round shortened to `seconds`, the game open
        static Play Open(int seconds = 60, long balance = 10000)
        {
            Play play = new Play();
            play.Server.accounts.Find(a => a.name == "demo").balance = balance;
            GameRoom room = play.Server.rooms.Find(r => r.name == "JJ1");
            room.secondsLeft = seconds;
            // Setting roundSeconds as well as secondsLeft makes every round, not just the first,
            // last `seconds`.
            room.roundSeconds = seconds;
            return play.LogIn().Do("click JJ1", "wait 1");
        }

        static string Stake(Play play, string path) => play.Text(path + "/JJChip(Clone)/txt");
        /// <summary>
        /// A null sprite gives a null name instead of an exception.
        /// </summary>
        static string Sprite(Play play, string path) => play.Find(path).GetComponent<Image>().sprite?.name;

        [Fact]
        public void OpensFromTheLobbyWithTheCardTableAndQuitOpensTheExitPopup()
        {
            Play play = Open();
            Assert.False(play.Shown("lobby"));
            // Seat "23" is value 2 and suit 3, which is the label "KC".
            Assert.Equal("KC", play.Text("betButtonContainer/23/label"));
            Assert.Equal("Play", Stake(play, "rowButtonPanel/AD"));
            Assert.Equal("10000", play.Text("JJ(Clone)/Balance0"));
            play.Do("click quitBtn");
            Assert.True(play.Shown("exitPopup"));
            Assert.DoesNotContain(play.Log, l => l.StartsWith("Error") || l.StartsWith("Exception handling"));
        }

        [Fact]
        public void ChipsOnCardsRowsAndColumnsAndTakenBackByRightClickOrRemoveMode()
        {
            Play play = Open();
            play.Do("click chips/chip50", "click betButtonContainer/00", "click betButtonContainer/00",
                    "click rowButtonPanel/AS", "click columnButtonPanel/AK");
            Assert.Equal("100", Stake(play, "betButtonContainer/00"));
            // The spades row (suit 1) covers 01, 11 and 21; the kings column (value 2) covers 20
            // to 23. So 21 holds 50 + 50.
            Assert.Equal("100", Stake(play, "betButtonContainer/21"));     // in the spades row and the kings column
            Assert.Equal("50", Stake(play, "rowButtonPanel/AS"));
            Assert.Equal("50", Stake(play, "columnButtonPanel/AK"));
            Assert.Equal("100", Stake(play, "WheelPanel/cards/00W"));
            // In play: 100 on 00 + 3 × 50 from the row + 4 × 50 from the column = 450; the balance
            // drops from 10000 to 9550.
            Assert.Equal("450", play.Text("JJ(Clone)/txtInPlay0"));
            Assert.Equal("9550", play.Text("JJ(Clone)/Balance0"));

            // Right click takes one chip of 50 off 00. Remove mode on the row then takes back the
            // row's bets on all three of its cards.
            play.Do("rclick betButtonContainer/00", "click RemoveBtn", "click rowButtonPanel/AS");
            Assert.Equal("50", Stake(play, "betButtonContainer/00"));
            Assert.Equal("Play", Stake(play, "betButtonContainer/01"));
            Assert.Equal("50", Stake(play, "betButtonContainer/21"));
            Assert.Equal("Play", Stake(play, "rowButtonPanel/AS"));
            // 450 - 50 (the right click) - 150 (the row) = 250; 21 keeps only the column's 50.
            Assert.Equal("250", play.Text("JJ(Clone)/txtInPlay0"));
        }

        [Fact]
        public void TakingBackACardsBetFromARowTakesItFromTheRowToo()
        {
            // by right click: the spades row's bet on JS goes, so the row holds no bet when JS gets a chip of its own
            Play play = Open();
            play.Do("click chips/chip50", "click rowButtonPanel/AS", "rclick betButtonContainer/01", "click betButtonContainer/01");
            Assert.Equal("Play", Stake(play, "rowButtonPanel/AS"));

            // in remove mode, after an earlier undo on the card: the last bet taken is the row's, not the card's own
            play = Open();
            play.Do("click chips/chip50", "click betButtonContainer/01", "click betButtonContainer/01", "click RemoveBtn", "click betButtonContainer/01",
                    "click chips/chip50", "click rowButtonPanel/AS", "click RemoveBtn", "click betButtonContainer/01");
            Assert.Equal("50", Stake(play, "betButtonContainer/01"));
            Assert.Equal("Play", Stake(play, "rowButtonPanel/AS"));

            // after the row's own undo: the card's next undo takes the row's later bet, not the one the row took back
            play = Open();
            play.Do("click chips/chip50", "click rowButtonPanel/AS", "click betButtonContainer/01", "click RemoveBtn", "click rowButtonPanel/AS",
                    "click chips/chip50", "click rowButtonPanel/AS", "click RemoveBtn", "click betButtonContainer/01");
            Assert.Equal("Play", Stake(play, "rowButtonPanel/AS"));
        }

        [Fact]
        public void OverTheSeatLimitOrTheBalanceTheBetIsRefused()
        {
            Play play = Open(balance: 15000);
            play.Do("click chips/chip5000", "click betButtonContainer/00", "click betButtonContainer/00", "click betButtonContainer/00");
            // Two chips of 5000 bring 00 to 10000, the limit of one card, so the third is refused.
            Assert.Equal(Constants.MAX_LIMIT_REACHED, play.Text("JJ(Clone)/txtMsg"));
            play.Do("click betButtonContainer/01", "click betButtonContainer/02");
            // 01 takes the last 5000 of the 15000, and 02 then finds nothing left.
            Assert.Equal(Constants.NOT_ENOUGH_POINTS, play.Text("JJ(Clone)/txtMsg"));
            Assert.Equal(new[] { 10000, 5000 }, GameController.Instance.seatBetDict.Values.OrderByDescending(v => v));
        }

        [Fact]
        public void RandomBetDoubleClearAndNextRoundRepeat()
        {
            Play play = Open(20);
            play.Do("click chips/chip20", "click random6");
            var bets = GameController.Instance.seatBetDict;
            Assert.Equal(6, bets.Count);
            Assert.All(bets.Keys, seat => Assert.Equal("20", Stake(play, "betButtonContainer/" + seat)));

            play.Do("click doubleUpBtn");
            Assert.All(GameController.Instance.seatBetDict.Values, v => Assert.Equal(40, v));
            // Six cards at 20 each, doubled to 40, put 240 in play.
            Assert.Equal("240", play.Text("JJ(Clone)/txtInPlay0"));
            play.Do("click clearBtn");
            Assert.Empty(GameController.Instance.seatBetDict);
            Assert.Equal("10000", play.Text("JJ(Clone)/Balance0"));

            play.Do("click random4");
            string[] placed = GameController.Instance.seatBetDict.Keys.OrderBy(s => s).ToArray();
            play.Do("wait 35");     // the draw, then reset: a new round with the last one's bets to repeat
            Assert.Empty(GameController.Instance.seatBetDict);
            play.Do("click rebetBtn");
            Assert.Equal(placed, GameController.Instance.seatBetDict.Keys.OrderBy(s => s));
            // The four repeated bets at 20 make 80.
            Assert.Equal("80", play.Text("JJ(Clone)/txtInPlay0"));
        }

        [Fact]
        public void DoubleSkipsACardThatWouldPassItsLimitAndPaysForTheOthers()
        {
            Play play = Open(balance: 30000).Do("click chips/chip50", "click betButtonContainer/00", "click chips/chip5000",
                "click betButtonContainer/01", "click chips/chip1000", "click betButtonContainer/01", "click doubleUpBtn");
            Assert.Equal("100", Stake(play, "betButtonContainer/00"));
            // Doubling 01 would give 12000, past the 10000 limit, so it keeps 6000 while 00
            // doubles from 50 to 100.
            Assert.Equal("6000", Stake(play, "betButtonContainer/01"));
            Assert.Equal("6100", play.Text("JJ(Clone)/txtInPlay0"));
            // Balance: 30000 - 6100 in play = 23900; the skipped card costs nothing.
            Assert.Equal("23900", play.Text("JJ(Clone)/Balance0"));
            Assert.Equal(Constants.MAX_LIMIT_REACHED, play.Text("JJ(Clone)/txtMsg"));
        }

        [Fact]
        public void ClearAfterARoundWithBetsOffersRepeatAgain()
        {
            Play play = Open(20).Do("click chips/chip20", "click betButtonContainer/00", "wait 35");
            play.Do("click betButtonContainer/01", "click clearBtn");
            // A new bet cleared in the next round still leaves the last round's bets to repeat,
            // and remove mode goes away with the chips.
            Assert.True(play.Find("rebetBtn").GetComponent<Button>().interactable);
            Assert.False(play.Shown("RemoveBtn"));
        }

        [Fact]
        public void BetsGoAtTheEndThenTheWheelsStopOnTheCardAndTheWinShows()
        {
            Play play = Open(20);
            play.Server.random = new FixedRandom();
            // The chip of 100 on KH (seat 20) plus the hearts row (00, 10, 20) give KH 200 and the
            // others 100 each.
            play.Do("click chips/chip100", "click betButtonContainer/20", "click rowButtonPanel/AH", "wait 20");
            Ticket ticket = Assert.Single(play.Server.tickets);
            Assert.Equal(new[] { "00:100", "10:100", "20:200" }, ticket.bets.Select(b => b.seats.Single() + ":" + b.stake).OrderBy(s => s));
            Assert.Contains(ticket.id + " bet saved", play.Log);
            // The wheel panel sits at x 0 once the bets go; the reset moves it back to -3000.
            Assert.Equal(0, play.Find("WheelPanel").transform.localPosition.x);

            play.Do("wait 12");     // spin, result, marked card, win dialog (8 + 3 s after 0), before reset (15 s)
            GameJoker game = UIManager.Instance.game.GetComponent<GameJoker>();
            // The value ring turns 120 degrees a value and the suit ring 90 degrees a suit, so K
            // of hearts stops at 240 and 0.
            Assert.Equal(2 * 120, System.Math.Round(game.spinScriptCS0.transform.eulerAngles.z) % 360);     // value ring: K
            Assert.Equal(0 * 90, System.Math.Round(game.spinScriptCS1.transform.eulerAngles.z) % 360);      // suit ring: H
            Assert.Equal("K", Sprite(play, "Result/value"));
            Assert.Equal("H", Sprite(play, "Result/suit"));
            Assert.Equal("win", Sprite(play, "WheelPanel/cards/20W/card"));
            // KH's 200 won 2400.
            Assert.Equal("2400", play.Text("winDialog/winTxt"));
            Assert.Equal("K", Sprite(play, "history/his0/card/value"));
            Assert.Equal("H", Sprite(play, "history/his0/card/suit"));

            play.Do("wait 5");      // reset: the next round
            Assert.False(play.Shown("winDialog"));
            Assert.Equal((10000 - 400 + 2400).ToString(), play.Text("JJ(Clone)/Balance0"));     // the win, paid at the draw, shows with the new round
            Assert.Equal("Play", Stake(play, "betButtonContainer/20"));
            Assert.Equal(-3000, play.Find("WheelPanel").transform.localPosition.x);
            // A timer above 10 means a fresh 20-second round, not the end of the last one.
            Assert.True(int.Parse(play.Text("JJ(Clone)/txtTimer")) > 10);
            play.Do("click betButtonContainer/13");
            Assert.Equal("100", Stake(play, "betButtonContainer/13"));
        }

        [Fact]
        public void PowerSpinBadgeGoesBackUpAtTheEndOfTheCentresAnimation()
        {
            Play play = Open();
            WheelJJ wheel = UIManager.Instance.game.GetComponent<GameJoker>().wheel.GetComponent<WheelJJ>();
            wheel.ShowPowerModeOnSpin(false, 1);    // as InnerWheel does when the centre's animation ends
            play.Do("wait 0.5");
            // At y 65 the power spin badge is back up.
            Assert.Equal(65, wheel.powerSpinImg.transform.localPosition.y);
        }

        [Fact]
        public void MuteSwitchesTheSoundAndTheButtonSprite()
        {
            Play play = Open();
            Assert.Equal("muteOff", Sprite(play, "muteBtn"));
            play.Do("click muteBtn");
            Assert.Equal("muteOn", Sprite(play, "muteBtn"));
            // Muting silences both the music and the effects source.
            Assert.True(AudioManager.Instance.musicSource.mute && AudioManager.Instance.effectsSource.mute);
            play.Do("click muteBtn");
            Assert.Equal("muteOff", Sprite(play, "muteBtn"));
            Assert.False(AudioManager.Instance.musicSource.mute);
        }
    }
}
