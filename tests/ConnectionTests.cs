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
    }
}
