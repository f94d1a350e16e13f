/*
 * Builds the two scenes registered with Host in code: a Loader scene that holds only a Loader and
 * its text, and the main "wheel" scene. BuildWheel puts the networking and controller components
 * on the camera object and a UIManager with every panel on a Canvas. Each created object is stored
 * in the field that the scripts read, and buttons are wired to handlers on those same components.
 * The games' prefabs go under an inactive "Prefabs" root, which is passed to BuildGames together
 * with the UIManager. Host.FillPlaceholders runs last on the camera and the canvas, once all
 * fields are set; Make, Add and ButtonOn are the helpers that every builder of the partial class
 * creates objects with.
 */
using System;
using Aptitude;
using StubServer;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    // The scenes that Unity would load from the project's scene files: the builders create the objects
    // that the scripts look up, wire the buttons as the Inspector would, and set the values a scene holds.
    public static partial class Scenes
    {
        // where the game server stand-in listens; SFSConnect is pointed at it
        public static string ServerHost = "127.0.0.1";
        public static int ServerPort = 9933;

        /// <summary>
        /// Maps each scene name to its builder, so "Loader" and "wheel" are the names a scene load
        /// must ask for.
        /// </summary>
        public static void Register()
        {
            Host.RegisterScene("Loader", BuildLoader);
            Host.RegisterScene("wheel", BuildWheel);
        }

        static void BuildLoader()
        {
            GameObject canvas = new GameObject("Canvas");
            Loader loader = Add<Loader>(canvas.transform, "Loader");
            loader.txt = Add<Text>(loader.transform, "txt");
        }

        static void BuildWheel()
        {
            // A null parent leaves the EventSystem at the scene root, because Make skips
            // SetParent; UI clicks reach the buttons through it.
            Add<EventSystem>(null, "EventSystem");

            GameObject camera = new GameObject("Main Camera");
            SFSConnect sfs = camera.AddComponent<SFSConnect>();
            // The host and port are copied from the static fields when the scene is built, so
            // changing ServerHost or ServerPort affects only scenes built afterwards.
            sfs.host = ServerHost;
            sfs.port = ServerPort;
            GameController gameController = camera.AddComponent<GameController>();
            LoginController loginController = camera.AddComponent<LoginController>();
            camera.AddComponent<GameUI>();
            camera.AddComponent<AudioManager>();

            GameObject canvas = new GameObject("Canvas");
            canvas.AddComponent<GameManager>();
            UIManager ui = canvas.AddComponent<UIManager>();

            // login and lobby behind the front panel
            ui.frontPanel = Make(canvas.transform, "frontPanel");
            Login login = Add<Login>(ui.frontPanel.transform, "login");
            ui.login = login.gameObject;
            // These input fields are shared: LoginController reads the name and password from
            // them, and Login gets the same name field as its usernameField.
            loginController.nameInput = Add<InputField>(login.transform, "name");
            loginController.passInput = Add<InputField>(login.transform, "password");
            login.usernameField = loginController.nameInput;
            // The login button calls the controller on the camera, not a method of Login, so a
            // click reaches SFSConnect through LoginController.OnLoginButtonClick.
            login.loginButton = ButtonOn(login.transform, "loginButton", loginController.OnLoginButtonClick);
            login.rememberMe = Add<Toggle>(login.transform, "rememberMe");
            // The toggle's new value is dropped; RemeberToggle runs on every change, whatever the
            // state.
            login.rememberMe.onValueChanged.AddListener(on => ui.RemeberToggle());
            ui.rememberMeT = login.rememberMe;
            ButtonOn(login.transform, "signUpButton", login.OnSignUp);
            loginController.loginErrorTxt = Add<Text>(login.transform, "loginErrorTxt");
            // Kept in a local so that it becomes the first entry of ui.gameVersion further down,
            // ahead of the lobby's own version text.
            Text loginVersion = Add<Text>(login.transform, "gameVersion");

            LobbyCS lobby = Add<LobbyCS>(ui.frontPanel.transform, "lobby");
            ui.lobby = lobby.gameObject;
            GameObject tab = Make(lobby.transform, "tab0");
            lobby.tabs = new[] { tab };
            lobby.tabTitle = new[] { Add<Text>(lobby.transform, "tabTitle0") };
            lobby.tabTitle[0].text = "Games";
            lobby.gameButtons = new GameObject[SFSConnect.roomGames.Count];
            int tile = 0;
            // One tile per key of SFSConnect.roomGames, in the dictionary's enumeration order,
            // each named after its room; the array was sized to the key count, so tile ends
            // exactly at its length.
            foreach (string room in SFSConnect.roomGames.Keys)
            {
                ImageHover hover = Add<ImageHover>(tab.transform, room);
                hover.gameObject.AddComponent<Image>();
                hover.gameName = room;
                hover.index = 18;
                lobby.gameButtons[tile++] = hover.gameObject;
            }
            ui.gameVersion = new[] { loginVersion, Add<Text>(lobby.transform, "gameVersion") };
            // The lobby starts hidden; LoginController.OnLogin opens it through
            // LobbyCS.OnLobbyJoined after a successful login.
            ui.lobby.SetActive(false);

            // header: child 0 for the lobby, child 1 for a game
            Header header = Add<Header>(canvas.transform, "header");
            ui.header = header.gameObject;
            // lobbyBar must be made first and gameBar second so that they become child 0 and child
            // 1 of the header; adding another header child before them would shift those indices.
            GameObject lobbyBar = Make(header.transform, "lobbyBar");
            GameObject gameBar = Make(header.transform, "gameBar");
            header.keyBtn = ButtonOn(lobbyBar.transform, "keyBtn", header.OnPasswordChange);
            // The same key button is reachable from both Header and UIManager.
            ui.keyBtn = header.keyBtn.gameObject;
            ButtonOn(lobbyBar.transform, "logoutBtn", header.CloseLobby);
            ButtonOn(gameBar.transform, "closeGameBtn", header.CloseTripleChance);
            header.usernameTxt = Add<Text>(header.transform, "usernameTxt");
            header.balTxt = Add<Text>(header.transform, "balTxt");
            header.balChipTxt = Add<Text>(header.transform, "balChipTxt");
            header.balChipTxt.gameObject.AddComponent<Shadow>();
            header.amuseTxt = Add<Text>(header.transform, "amuseTxt");
            header.welcomeImg = Add<Image>(header.transform, "welcomeImg");
            header.balance = Add<Image>(header.transform, "balance").gameObject;

            GenericLoader loader = Add<GenericLoader>(canvas.transform, "gameLoader");
            loader.loaderBar = Add<Image>(loader.transform, "loaderBar");
            loader.loaderText = Add<Text>(loader.transform, "loaderText");
            ui.gameLoader = loader.gameObject;
            ui.endLoader = Make(canvas.transform, "endLoader");
            ui.s2wLoader = Make(canvas.transform, "s2wLoader");

            PasswordDialog password = Add<PasswordDialog>(canvas.transform, "passwordDialog");
            ui.passwordDialog = password.gameObject;
            password.curPassword = Add<InputField>(password.transform, "curPassword");
            password.newPassword = Add<InputField>(password.transform, "newPassword");
            password.confirmPassword = Add<InputField>(password.transform, "confirmPassword");
            password.ChangeButton = ButtonOn(password.transform, "changeButton", password.OnChange).gameObject;
            ButtonOn(password.transform, "cancelButton", password.OnCancel);

            Signup signup = Add<Signup>(canvas.transform, "signupPanel");
            signup.inputFields = new[] { Add<InputField>(signup.transform, "name"), Add<InputField>(signup.transform, "password") };
            ui.signupPanel = signup.gameObject;

            AlertDialog alert = Add<AlertDialog>(canvas.transform, "alertDialog");
            alert.dialogText = Add<Text>(alert.transform, "dialogText");
            alert.closeButton = ButtonOn(alert.transform, "closeButton", alert.OnClose);
            ui.alertDialog = alert.gameObject;
            alert.gameObject.SetActive(false);

            ui.exitPopup = Make(canvas.transform, "exitPopup");
            ButtonOn(ui.exitPopup.transform, "yesButton", Application.Quit);
            ButtonOn(ui.exitPopup.transform, "noButton", () => ui.exitPopup.SetActive(false));

            ui.popUpMsg = Make(canvas.transform, "popUpMsg");
            Make(ui.popUpMsg.transform, "bg");
            Make(ui.popUpMsg.transform, "icon");
            Add<Text>(ui.popUpMsg.transform, "msgTxt");
            ui.popUpMsg.SetActive(false);

            ui.retryConPanel = Make(canvas.transform, "retryConPanel");
            ui.retryConPanel.SetActive(false);
            NetworkErrorPanel networkError = Add<NetworkErrorPanel>(canvas.transform, "networkErrorPanel");
            // The network error panel reuses the one AlertDialog built above instead of owning a
            // dialog of its own.
            networkError.alertDialog = alert;
            ui.networkErrorPanel = networkError.gameObject;
            ui.networkErrorPanel.SetActive(false);

            UpdateDialog update = Add<UpdateDialog>(canvas.transform, "updateDialog");
            update.text = Add<Text>(update.transform, "text");
            update.slider = Add<Slider>(update.transform, "slider");
            ButtonOn(update.transform, "upgradeButton", update.Upgrade);
            ButtonOn(update.transform, "closeButton", update.Close);
            GameServer server = GameObject.Find("GameServer")?.GetComponent<GameServer>();
            update.url = "http://127.0.0.1:" + (server != null ? server.HttpPort : 8088) + "/download/Program.apk";
            ui.updateDialog = update.gameObject;
            ui.updateDialog.SetActive(false);

            // the games' prefabs, kept under an inactive root as Unity keeps assets
            Transform prefabs = Make(null, "Prefabs").transform;
            // Deactivated before BuildGames so that every prefab built under it is inactive in the
            // hierarchy from the moment it is created.
            prefabs.gameObject.SetActive(false);
            BuildGames(ui, prefabs);

            // Runs last, after every field above is set; the camera and the canvas are separate
            // roots, so each needs its own call, while a game prefab gets its own call inside its
            // builder, as BuildTC does.
            Host.FillPlaceholders(camera);
            Host.FillPlaceholders(canvas);
        }

        /// <summary>
        /// A null parent makes a root object. SetParent with worldPositionStays false keeps the new
        /// object's local position, rotation and scale instead of recomputing them to hold its
        /// world pose.
        /// </summary>
        public static GameObject Make(Transform parent, string name)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        /// <summary>
        /// Each call creates a new object, so two calls with the same name give two siblings of
        /// that name rather than reusing one.
        /// </summary>
        public static T Add<T>(Transform parent, string name) where T : Component
        {
            return Make(parent, name).AddComponent<T>();
        }

        // a button whose onClick is wired as in the Inspector (or by the game's Init)
        public static Button ButtonOn(Transform parent, string name, UnityAction onClick = null)
        {
            Button button = Add<Button>(parent, name);
            // Every button also gets an Image on its object; with onClick left null the button
            // stays unwired, for the game's Init to wire, as BuildTC's play buttons are.
            button.gameObject.AddComponent<Image>();
            if (onClick != null)
            {
                button.onClick.AddListener(onClick);
            }
            return button;
        }
    }
}
