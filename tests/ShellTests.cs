/*
 * Tests for the shell around the games: the loader scene, log in and log out, remembered details,
 * the lobby tiles, the header's password dialog, the exit popup and alerts. Most tests start from
 * new Play, use LogIn with or without a name, and then drive the screens with typed keys, clicks
 * and waits. Timing-sensitive tests call Host.Step to advance one frame at a time instead of
 * waiting whole seconds. The server's replies show through alert texts and through play.Log.
 */
using System;
using System.Linq;
using Aptitude;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    // Start, log in, lobby, header and the dialogs around them.
    public class ShellTests
    {
        [Fact]
        public void StartShowsSplashThenLoginWithVersionAndCallsTheDeviceService()
        {
            // Host.Reset clears the host before the loader is started by hand; Register makes the
            // scenes loadable by name.
            Host.Reset();
            Example.Scenes.Register();
            Host.LoadScene("Loader");
            // After a single frame the loader is still connecting; 0.6 seconds later it shows that
            // it is loading.
            Host.Step();
            Assert.Equal("Connecting...", GameObject.Find("Loader/txt").GetComponent<Text>().text);
            Host.Run(0.6f);
            Assert.Equal("Loading...", GameObject.Find("Loader/txt").GetComponent<Text>().text);

            Play play = new Play();
            Assert.True(play.Shown("login/loginButton"));
            Assert.Equal("V " + Application.version, play.Text("login/gameVersion"));
            // AndroidJavaObject.Calls records the platform calls made, and one of them must name
            // StartCheckerService.
            Assert.Contains(AndroidJavaObject.Calls, c => c.Contains("StartCheckerService"));
        }

        [Fact]
        public void LoginOpensLobbyWithAssignedGamesAndHeader()
        {
            // The guest account starts with 500.
            Play play = new Play().LogIn("guest", "guest");
            Assert.False(play.Shown("login/loginButton"));
            string[] tiles = play.Find("lobby/tab0").GetComponentsInChildren<ImageHover>().Select(t => t.gameName).ToArray();
            // Only the three games assigned to guest appear, in this order.
            Assert.Equal(new[] { "STW1", "LC12_1", "RT1" }, tiles);
            Assert.Equal("guest", play.Text("header/usernameTxt"));
            Assert.Equal("500", play.Text("header/balTxt"));
        }

        [Fact]
        public void EachLoginShowsItsAccountsTilesAndATileJoinsOnce()
        {
            // After guest logs out, the default login sees nine tiles, so guest's tiles aren't
            // kept.
            Play play = new Play().LogIn("guest", "guest").Do("click logoutBtn", "wait 0.2").LogIn();
            Assert.Equal(9, play.Find("lobby/tab0").GetComponentsInChildren<ImageHover>().Length);
            play.Do("click logoutBtn", "wait 0.2").LogIn().Do("click STW1", "wait 1");
            // After two logins, one click on a tile must send exactly one join request, whose log
            // line ends in the text matched here.
            Assert.Single(play.Log, line => line.EndsWith("reques time"));
        }

        [Fact]
        public void EnterWithWrongPasswordKeepsLoginAndShowsServerMessage()
        {
            // Return submits the form; the one-second wait lets the server's refusal come back.
            Play play = new Play().Do("type login/name demo", "type login/password nope", "key Return", "wait 1");
            Assert.True(play.Shown("login/loginButton"));
            Assert.False(play.Shown("lobby"));
            Assert.Equal("Invalid user name or password", play.Text("login/loginErrorTxt"));
        }

        [Fact]
        public void RememberMeFillsTheNextStartUntilForgotten()
        {
            Play play = new Play().Do("toggle login/rememberMe").LogIn();
            // Restart starts again and keeps the saved preferences, so the remembered name and
            // password are filled in.
            Play next = play.Restart();
            Assert.Equal("demo", next.Find("login/name").GetComponent<InputField>().text);
            Assert.Equal("demo", next.Find("login/password").GetComponent<InputField>().text);

            // This key combination clears the saved details, so the next restart shows an empty
            // name.
            next.Do("key C L F10");
            Assert.Equal("", next.Restart().Find("login/name").GetComponent<InputField>().text);
        }

        [Fact]
        public void WithoutRememberMeNothingIsFilledIn()
        {
            Play play = new Play().LogIn();
            // Saved details are kept under the app identifier joined to its version. Without the
            // toggle, demo's name and password are not stored there.
            Assert.DoesNotContain("demo,demo", PlayerPrefs.GetString(Application.identifier + Application.version));
            play = play.Restart();
            Assert.Equal("", play.Find("login/name").GetComponent<InputField>().text);
        }

        [Fact]
        public void SignUpButtonOpensTheResetPanel()
        {
            Play play = new Play();
            Assert.False(play.Shown("signupPanel"));
            play.Do("click signUpButton");
            Assert.True(play.Shown("signupPanel"));
            // The panel opens with an empty name field.
            Assert.Equal("", play.Find("signupPanel/name").GetComponent<InputField>().text);
        }

        [Fact]
        public void ChangePasswordChecksFieldsThenServer()
        {
            Play play = new Play().LogIn().Do("click header/lobbyBar/keyBtn");
            Assert.True(play.Shown("passwordDialog"));

            // With every field empty, the dialog complains before the server is asked.
            play.Do("click changeButton");
            Assert.Equal(Constants.PASSWORD_CHANGED_EMPTY, play.Text("alertDialog/dialogText"));

            // Mismatched new and confirm passwords are refused in the dialog.
            play.Do("type curPassword demo", "type newPassword abc", "type confirmPassword abd", "click changeButton");
            Assert.Equal(Constants.PASSWORD_CHANGED_CONF_INVALID, play.Text("alertDialog/dialogText"));

            // Matching fields but a wrong current password go to the server, which refuses; the
            // wait lets its reply arrive.
            play.Do("type curPassword wrong", "type confirmPassword abc", "click changeButton", "wait 0.2");
            Assert.Equal(Constants.PASSWORD_CHANGED_INVALID, play.Text("alertDialog/dialogText"));

            play.Do("type curPassword demo", "click changeButton", "wait 0.2");
            Assert.Equal(Constants.PASSWORD_CHANGED_MSG, play.Text("alertDialog/dialogText"));
            Assert.False(play.Shown("passwordDialog"));

            // Logging in again with the new password proves the server stored it.
            play.Do("click logoutBtn", "wait 0.2").LogIn("demo", "abc");
            Assert.True(play.Shown("lobby"));
        }

        [Fact]
        public void LogoutReturnsToLogin()
        {
            Play play = new Play().LogIn().Do("click logoutBtn", "wait 0.2");
            Assert.True(play.Shown("login/loginButton"));
            Assert.False(play.Shown("lobby"));
            Assert.False(play.Shown("header"));
        }

        [Fact]
        public void EscapeTogglesExitPopupAndAlertCloses()
        {
            // Escape opens the exit popup and a second Escape closes it.
            Play play = new Play().Do("key Escape");
            Assert.True(play.Shown("exitPopup"));
            play.Do("key Escape");
            Assert.False(play.Shown("exitPopup"));

            // The alert is raised straight through UIManager, with no server involved.
            UIManager.Instance.ShowAlertDialog("hello");
            play.Do("click alertDialog/closeButton");
            Assert.False(play.Shown("alertDialog"));
        }

        [Fact]
        public void TheGameLoaderIsGoneOnceTheGameAsksToJoinTheRound()
        {
            Play play = new Play().LogIn();
            // Clears the log, clicks the tile, then steps one frame at a time until the join
            // request line appears. The check that follows therefore falls on the frame the
            // request went out.
            void AskToJoin(string room)
            {
                play.Log.Clear();
                play.Do("click " + room);
                while (!play.Log.Any(line => line.EndsWith("reques time")))
                {
                    Host.Step();
                }
            }
            AskToJoin("STW2");
            Assert.False(play.Shown("gameLoader"));
            // STW2 opens under its own root, S2W2(Clone), and is closed from there before the next
            // game.
            play.Do("wait 2", "click S2W2(Clone)/exitButton", "wait 1");
            AskToJoin("LC12_1");
            Assert.False(play.Shown("gameLoader"));
        }

        // a closed game's countdown still ticks; one tick falls while the next game loads (the old one destroyed)
        [Fact]
        public void ATimerTickWhileTheNextGameLoadsThrowsNothing()
        {
            Play play = new Play().LogIn();
            // Each entry gives the lobby tile, the exit button's path and a getter for that game's
            // countdown text. The getter is called right after the exit click.
            var games = new (string room, string exit, Func<Text> timer)[]
            {
                ("DC1", "closeGameBtn", () => UIManager.Instance.game.GetComponent<GameDCPrint>().txtTimer),
                ("JJ1", "closeGameBtn", () => UIManager.Instance.game.GetComponent<GameJoker>().txtTimer),
                ("RT2", "RT2(Clone)/exitBtn", () => UIManager.Instance.game.GetComponent<GameR2>().TimerTxt),
                ("RT3", "RT3(Clone)/buttons/exitBtn", () => UIManager.Instance.game.GetComponent<GameR3>().TimerTxt),
            };
            foreach (var (room, exit, timer) in games)
            {
                play.Do("click " + room, "wait 2", "click " + exit);
                Text text = timer();
                string shown = text.text;
                // Steps until the closed game's countdown text changes, so the next step starts
                // right after a tick.
                while (text.text == shown)
                {
                    Host.Step();
                }
                // 0.9 seconds after that tick STW1 is opened and loads during the two-second wait.
                // closeGameBtn then closes it before the next game in the list.
                play.Do("wait 0.9", "click STW1", "wait 2", "click closeGameBtn");
            }
            // A NullReferenceException from any of these ticks would show in the log.
            Assert.DoesNotContain(play.Log, line => line.Contains("NullReferenceException"));
        }

        [Fact]
        public void RefusedJoinShowsNotAuthorized()
        {
            Play play = new Play().LogIn("guest", "guest");
            // JoinRoom is called directly because TC1 isn't one of guest's tiles; the server
            // refuses it.
            SFSConnect.Instance.JoinRoom("TC1");
            play.Do("wait 0.2");
            Assert.Equal("You are not authorized to join this room...", play.Text("alertDialog/dialogText"));
            Assert.False(play.Shown("gameLoader"));
        }
    }
}
