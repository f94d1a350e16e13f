using System.Collections.Generic;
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
            play.Server.clientVersion = "2.0";
            play.LogIn();
            Assert.True(play.Shown("updateDialog"));
            Assert.False(play.Shown("lobby"));
            play.Do("click updateDialog/closeButton");
            Assert.False(play.Shown("updateDialog"));
        }
    
        [Fact]
        public void UpgradeDownloadsSavesInstallsAndQuits()
        {
            Play play = new Play();
            play.Server.clientVersion = "2.0";
            play.LogIn().Do("click upgradeButton", "wait 0.5");
            Assert.NotEmpty(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + Application.productName + ".apk"));
            Assert.Contains(AndroidJavaObject.Calls, c => c.Contains("startActivity"));
            Assert.True(Host.QuitRequested);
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
            MethodInfo onPingPong = typeof(SFSConnect).GetMethod("OnPingPong", BindingFlags.NonPublic | BindingFlags.Instance);
            onPingPong.Invoke(SFSConnect.Instance, new object[] { new SFSEvent(SFSEvent.PING_PONG, new Dictionary<string, object> { { "lagValue", 6000 } }) });
            Assert.True(play.Shown("login/loginButton"));
            Assert.True(play.Shown("retryConPanel"));
            Assert.Equal("Unable to connect server...", play.Text("alertDialog/dialogText"));
        }

        [Fact]
        public void ResumeAfterTheCountdownRanOutReconnectsAndRestoresTheRound()
        {
            Play play = InRT1(3).Do("resume", "wait 1", "pause");
            Thread.Sleep(2500);
            play.Do("resume", "wait 0.5");
            Assert.Contains("GC: SendReconnectRequest", play.Log);
            Assert.Contains("*** case reconnect* end ***", play.Log);
        }
    }
}
