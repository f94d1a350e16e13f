using System.Linq;
using Aptitude;
using StubServer;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    // Double Chance (room DC1): open and close, bets on the board, whole rounds.
    public class DCTests
    {
        const string Game = "DC(Clone)/";

        static string Stake(Play play, string seat) => play.Text(Game + (seat.Length == 1 ? "singleTray" : "doubleTray") + "/Container/" + seat + "/stake");

        static int Staked(Play play) => Enumerable.Range(0, 100).Count(i => play.Text(Game + "doubleTray/Container/" + i.ToString("D2") + "/stake") != "");

        [Fact]
        public void OpensFromTheLobbyAndExitReturnsToIt()
        {
            Play play = new Play().LogIn();
            play.Server.rooms.Find(r => r.name == "DC1").secondsLeft = 13;
            play.Do("click DC1", "wait 1");
            Assert.False(play.Shown("lobby"));
            Assert.True(play.Shown(Game + "singleTray/Container/9"));
            Assert.True(play.Shown(Game + "doubleTray/Container/99"));
            Assert.Equal("10000", play.Text(Game + "gameBalTxt"));
            Assert.StartsWith("00:", play.Text(Game + "txtTimer"));

            // a chip left on the table is not played once the game is closed
            play.Do("click chip10", "click Container/3", "click closeGameBtn", "wait 0.5");
            Assert.True(play.Shown("lobby/tab0/DC1"));
            Assert.True(play.Shown("header/lobbyBar"));
            Assert.False(play.Shown("header/gameBar"));
            play.Do("wait 4");
            Assert.Empty(play.Server.tickets);
        }

        [Fact]
        public void ChipsOnSeatsAndGroupsTakenBackRandomDoubleAndClear()
        {
            Play play = new Play().LogIn().Do("click DC1", "wait 1", "click chip10",
                "click Container/3", "click Container/3", "click Container/47", "click rows/2", "click columns/5");
            Assert.Equal("20", Stake(play, "3"));
            Assert.Equal("10", Stake(play, "47"));
            Assert.Equal("20", Stake(play, "25"));
            Assert.Equal("10", Stake(play, "95"));
            Assert.Equal("230", play.Text(Game + "txtInPlay"));
            Assert.Equal("9770", play.Text(Game + "gameBalTxt"));
            Assert.Equal("PLAY: 20", play.Text(Game + "buttonControl/singleTrayInfo/PlayTxt"));
            Assert.Equal("PLAY: 210", play.Text(Game + "buttonControl/doubleTrayInfo/PlayTxt"));

            play.Do("rclick Container/3", "rclick rows/2");
            Assert.Equal("10", Stake(play, "3"));
            Assert.Equal("10", Stake(play, "25"));
            Assert.Equal("", Stake(play, "21"));
            play.Do("click removeBtn", "click Container/47", "click columns/5");
            Assert.Equal("", Stake(play, "47"));
            Assert.Equal("", Stake(play, "25"));
            Assert.Equal("10", play.Text(Game + "txtInPlay"));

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
            Play play = new Play().LogIn();
            play.Server.rooms.Find(r => r.name == "DC1").secondsLeft = 14;
            play.Do("click DC1", "wait 1", "click chip10");
            for (int i = 0; i < 10; i++)
            {
                play.Do("click Container/" + i);
            }
            play.Do("wait 4");
            Ticket ticket = Assert.Single(play.Server.tickets);
            Assert.Equal(100, ticket.play);

            play.Do("wait 22");
            string result = play.Server.results.Last(r => r.game == "DC1").result;
            Assert.Equal(result.Substring(0, 1), play.Text(Game + "highlight/midHighlight/digit"));
            Assert.Equal(result.Substring(1, 1), play.Text(Game + "highlight/innerHighlight/digit"));
            Assert.Equal(result.Substring(0, 1), play.Text(Game + "history/first0"));
            Assert.Equal(result.Substring(1, 1), play.Text(Game + "history/second0"));
            Assert.Matches(@"^\d\d:\d\d:\d\d [AP]M$", play.Text(Game + "history/time0"));
            Assert.Equal("WIN: 100", play.Text(Game + "buttonControl/singleTrayInfo/winTxt"));
            Assert.Equal("100", play.Text(Game + "betSlotInfoLayer/winDialog/winTxt"));
            Assert.Equal("10000", play.Text(Game + "gameBalTxt"));

            play.Do("wait 8");
            Assert.Equal("", Stake(play, "3"));
            Assert.StartsWith("01:5", play.Text(Game + "txtTimer"));
            play.Do("click rebetBtn");
            Assert.Equal("10", Stake(play, "3"));
            Assert.Equal("100", play.Text(Game + "txtInPlay"));
        }
    }
}
