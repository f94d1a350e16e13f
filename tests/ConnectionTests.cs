/*
 * Tests connection handling end to end through Play and its StubServer: an unreachable server, a
 * client older than the server, the upgrade download, lag, pause and resume in an RT1 round, and
 * the Example program run on typed console commands. Every test starts from a new Play, changes
 * the server or the game, drives the UI with text commands, then checks shown objects, dialog
 * text, the log, server tickets and host flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Aptitude;
using Sfs2X.Core;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    // Connection states and the update dialog.
    public class ConnectionTests
    {
        [Fact]
        public void UnreachableServerShowsNetworkErrorAndItsCloseQuits()
        {
            Play play = new Play();
            // With the server's transport stopped, the login has nothing to connect to.
            play.Server.transport.Stop();
            play.LogIn();
            Assert.True(play.Shown("networkErrorPanel"));
            Assert.Equal("Unable to connect internet....", play.Text("alertDialog/dialogText"));
            play.Do("click alertDialog/closeButton");
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void OlderClientIsAskedToUpdateAndCloseHidesTheDialog()
        {
            Play play = new Play();
            // Reporting client version 2.0 makes this client the older one, so the update dialog
            // shows in place of the lobby.
            play.Server.clientVersion = "2.0";
            play.LogIn();
            Assert.True(play.Shown("updateDialog"));
            Assert.False(play.Shown("lobby"));
            play.Do("click updateDialog/closeButton");
            Assert.False(play.Shown("updateDialog"));
        }
    
        [Fact]
        public void ServerVersionArgumentOfTheExampleLeadsToTheUpdateDialog()
        {
            Play play = new Play();
            RunExample("wait 2\ntype login/name demo\ntype login/password demo\nclick loginButton\nwait 1\n", "--server-version", "2.0");
            Assert.True(play.Shown("updateDialog"));
        }

        // the example's own start on a free port, reading these typed commands
        static void RunExample(string commands, params string[] args)
        {
            // Binding port 0 lets the system pick a free loopback port, which is stopped at once
            // so the example's server can take it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Example.Scenes.ServerPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            TextReader input = Console.In;
            Console.SetIn(new StringReader(commands));
            Example.Program.Main(args);
            Console.SetIn(input);
        }

        [Fact]
        public void TheExampleGoesOnPastAFlagWithoutValueAndBadCommands()
        {
            Play play = new Play();
            // A flag with no value, waits with a missing or non-numeric time and a misspelt key
            // must each be passed over, and the login still reaches the lobby.
            RunExample("wait\nwait two\nkey Escpe\nwait 2\ntype login/name demo\ntype login/password demo\nclick loginButton\nwait 1\n", "--server-version");
            Assert.True(play.Shown("lobby"));
        }

        [Fact]
        public void UpgradeDownloadsSavesInstallsAndQuits()
        {
            Play play = new Play();
            play.Server.clientVersion = "2.0";
            // After half a second for the download, the test expects an apk file named after the
            // product, a startActivity call and a quit request.
            play.LogIn().Do("click upgradeButton", "wait 0.5");
            Assert.NotEmpty(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + Application.productName + ".apk"));
            Assert.Contains(AndroidJavaObject.Calls, c => c.Contains("startActivity"));
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void AFailedDownloadIsNeitherSavedNorInstalled()
        {
            Play play = new Play();
            play.Server.clientVersion = "2.0";
            play.LogIn();
            // Appending .gone to the dialog's url makes the download fail, so no file, no install
            // call and no quit are expected.
            play.Find("updateDialog").GetComponent<UpdateDialog>().url += ".gone";
            play.Do("click upgradeButton", "wait 0.5");
            Assert.False(File.Exists(Application.persistentDataPath + "/" + Application.productName + ".apk"));
            Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.Contains("startActivity"));
            Assert.False(Host.QuitRequested);
        }

        // logged in, RT1 open with its round cut to `seconds`
        static Play InRT1(int seconds)
        {
            Play play = new Play().LogIn();
            StubServer.GameRoom room = play.Server.rooms.Find(r => r.name == "RT1");
            room.secondsLeft = seconds;
            return play.Do("click RT1", "wait 1");
        }

        [Fact]
        public void LagOverFiveSecondsTearsTheSessionDownToLogin()
        {
            Play play = InRT1(60);
            // OnPingPong is private, so reflection feeds it a PING_PONG event with a lag of 6000
            // ms, just past the five-second limit.
            MethodInfo onPingPong = typeof(SFSConnect).GetMethod("OnPingPong", BindingFlags.NonPublic | BindingFlags.Instance);
            onPingPong.Invoke(SFSConnect.Instance, new object[] { new SFSEvent(SFSEvent.PING_PONG, new Dictionary<string, object> { { "lagValue", 6000 } }) });
            Assert.True(play.Shown("login/loginButton"));
            Assert.True(play.Shown("retryConPanel"));
            Assert.Equal("Unable to connect server...", play.Text("alertDialog/dialogText"));
        }

        [Fact]
        public void ResumeAfterTheCountdownRanOutReconnectsAndRestoresTheRound()
        {
            // Of the 3 seconds in the round, one went in InRT1 and one here, so the 2.5 seconds of
            // real time slept while paused outlast it; resuming must then send a reconnect
            // request.
            Play play = InRT1(3).Do("wait 1", "pause");
            Thread.Sleep(2500);
            play.Do("resume", "wait 0.5");
            Assert.Contains("GC: SendReconnectRequest", play.Log);
            Assert.Contains("*** case reconnect* end ***", play.Log);
        }

        [Fact]
        public void ARealTimeStallTakesNoSecondOffTheCountdownSoBetsStillGoAtTen()
        {
            // 20 seconds minus the one waited in InRT1 and the eight here leave the timer at 11;
            // the 4.5-second real stall must not shorten it, so the next 2 seconds cross ten and
            // the bet reaches the server as one ticket.
            Play play = InRT1(20).Do("click chip50", "click 17", "wait 8");
            Assert.Equal("11", UIManager.Instance.game.GetComponent<GameR>().TimerTxt.text);
            Thread.Sleep(4500);
            play.Do("wait 2");
            Assert.Single(play.Server.tickets);
        }
    }
}
