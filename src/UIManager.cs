/*
 * Acts as the one scene-wide hub between the login and lobby screens and whichever game prefab is
 * loaded. The gameType value decides which component is fetched from the live game object. Nearly
 * every public member is a switch that forwards a read, write or call to that component, and gives
 * back null, false or nothing for types it does not list. SwitchGame destroys the current game and
 * starts WaitForSceneLoad, which builds the chosen prefab under the Canvas, initialises it, hides
 * the loader and front panel, and has the GameController register listeners and send a spawn
 * request. Login details are saved to and restored from PlayerPrefs under a key made from the
 * application identifier and version, and Update handles Escape for the exit popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Aptitude;
using UnityEngine.SceneManagement;
using System;
using System.Runtime.InteropServices;
using Sfs2X.Entities.Data;
using UnityEngine.Events;


/// <summary>
/// Reached through the static Instance property. Awake closes the exit popup and runs Init. Start
/// stamps the version labels and passes the Android activity to a Java class.
/// </summary>
public class UIManager : MonoBehaviour
{

    /// <summary>
    /// Picks both the prefab to build and the component type that every forwarding member looks up
    /// on game. NO_GAME is the zero value, so until WaitForSceneLoad assigns a type, every switch
    /// below matches no case and members return their defaults.
    /// </summary>
    public enum GameType
    {
        NO_GAME,
        LC12,
        GameS2W2,
        RT1,
        RT2,
        RT3,
        TRIPLE_CHANCE,
        GameS2W,
        GameJJ,
        DOUBLE_CHANCE,
    }

    /// <summary>
    /// Passed unchanged through EnablePlayButton to the active game's component, which decides what
    /// each value controls.
    /// </summary>
    public enum ButtonType
    {
        HIGHER,
        LOWER,
        BET,
        TAKE,
        EXIT,
        CLEAR,
        INFO,
        REPEAT,
        DOUBLE,
        REMOVE,
        ODDS,
        EVENS,
    }
    public enum PowerSpinType
    {
        NONE,
        N,
        TWOX,
        THREE_X,
        FOUR_X,
        FIVE_X,
    }
    /// <summary>
    /// Matches the callback shape that the Win32 EnumWindows import at the end of the class
    /// expects. A callback returning false stops the enumeration.
    /// </summary>
    private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

    /// <summary>
    /// Assigned inside WaitForSceneLoad before the new prefab is initialised, because InitGame and
    /// the forwarding properties switch on it while that setup runs. It is hidden from the
    /// Inspector since it only holds runtime state.
    /// </summary>
    [HideInInspector]
    public new GameType gameType { get; set; }

    /// <summary>
    /// WaitForSceneLoad sets this back to true as its last step, once the chosen game has been
    /// built.
    /// </summary>
    public bool firstRun = true;
    /// <summary>
    /// While true, Update ignores Escape, so the exit popup cannot be toggled during a spin. Init
    /// resets it to false.
    /// </summary>
    public bool isWheelSpinning { get; set; }
    /// <summary>
    /// Cache behind Instance. SwitchTab and HighlightLastWinNumber also read it directly instead of
    /// going through the property.
    /// </summary>
    private static UIManager uiManager;
    public bool calculateReportFromGameHistory;
    /// <summary>
    /// Covers the screen until a game finishes loading; every load branch in WaitForSceneLoad hides
    /// it.
    /// </summary>
    public GameObject frontPanel;
    public GameObject header;
    public GameObject login;
    public GameObject lobby;
    /// <summary>
    /// Progress overlay for game loads. While it or endLoader is active, Escape is ignored. Update
    /// pushes async scene progress into its GenericLoader, and WaitForSceneLoad sets its text and
    /// progress.
    /// </summary>
    public GameObject gameLoader;
    public GameObject endLoader;
    public GameObject s2wLoader;
    public GameObject passwordDialog;
    public GameObject keyBtn;
    public GameObject retryConPanel;
    public GameObject networkErrorPanel;
    public GameObject signupPanel;
    public GameObject exitPopup;
    /// <summary>
    /// Prefab templates, one per GameType except NO_GAME. WaitForSceneLoad instantiates the
    /// matching one and stores the clone in game.
    /// </summary>
    public GameObject gameS2W;
    public GameObject gameR;
    public GameObject gameR2;
    public GameObject gameR3;
    public GameObject gameS2W2;
    public GameObject gameLC12;
    public GameObject gameTC;
    public GameObject gameDC;
    public GameObject gameJJ;

    /// <summary>
    /// Particle effects for bet sections 1 to 3. PlayWinPS moves and plays the one that matches its
    /// index.
    /// </summary>
    [HideInInspector]
    public GameObject section1WinPS;
    [HideInInspector]
    public GameObject section2WinPS;
    [HideInInspector]
    public GameObject section3WinPS;
    /// <summary>
    /// The live clone of the current game prefab. SwitchGame destroys it and WaitForSceneLoad
    /// replaces it. Every forwarding member reads components from it.
    /// </summary>
    [HideInInspector]
    public GameObject game;

    /// <summary>
    /// Set to true at the end of each load branch in WaitForSceneLoad, after the spawn request has
    /// been sent.
    /// </summary>
    public bool GameActive;

    /// <summary>
    /// Only the two chance games expose coloured sprites. Any other type, or a null game, returns
    /// null.
    /// </summary>
    public Sprite redImg
    {
        get
        {
            Sprite redImg = null;
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.TRIPLE_CHANCE:
                        redImg = game.GetComponent<Game>().redImg;
                        break;
                    case GameType.DOUBLE_CHANCE:
                        redImg = game.GetComponent<GameDCPrint>().redImg;
                        break;
                }
            }
            return redImg;
        }
    }
    public Sprite greenImg
    {
        get
        {
            Sprite greenImg = null;
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.TRIPLE_CHANCE:
                        greenImg = game.GetComponent<Game>().greenImg;
                        break;
                    case GameType.DOUBLE_CHANCE:
                        greenImg = game.GetComponent<GameDCPrint>().greenImg;
                        break;
                }
            }
            return greenImg;
        }
    }
    /// <summary>
    /// Same lookup as redImg, for the selected-state sprite. It reads game without a null test, so
    /// a TRIPLE_CHANCE or DOUBLE_CHANCE game must be loaded when the type is one of those two;
    /// other types return null.
    /// </summary>
    public Sprite redSelectedImg
    {
        get
        {
            Sprite redSelectedImg = null;
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    redSelectedImg = game.GetComponent<Game>().redSelectedImg;
                    break;
                case GameType.DOUBLE_CHANCE:
                    redSelectedImg = game.GetComponent<GameDCPrint>().redSelectedImg;
                    break;
            }
            return redSelectedImg;
        }
    }
    public Sprite greenSelectedImg
    {
        get
        {
            Sprite greenSelectedImg = null;
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.TRIPLE_CHANCE:
                        greenSelectedImg = game.GetComponent<Game>().greenSelectedImg;
                        break;
                    case GameType.DOUBLE_CHANCE:
                        greenSelectedImg = game.GetComponent<GameDCPrint>().greenSelectedImg;
                        break;
                }
            }
            return greenSelectedImg;
        }
    }
    /// <summary>
    /// Reads and writes the remove-mode flag on seven game components. GameS2W2, LC12 and NO_GAME
    /// read as false and ignore writes. Both accessors read game directly for the listed types, so
    /// a game must be loaded.
    /// </summary>
    public bool RemoveMode
    {
        get
        {
            bool removeMode = false;
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    removeMode = game.GetComponent<Game>().RemoveMode;
                    break;
                case GameType.GameS2W:
                    removeMode = game.GetComponent<GameSpinPrint>().RemoveMode;
                    break;
                case GameType.DOUBLE_CHANCE:
                    removeMode = game.GetComponent<GameDCPrint>().RemoveMode;
                    break;
                case GameType.GameJJ:
                    removeMode = game.GetComponent<GameJoker>().RemoveMode;
                    break;
                case GameType.RT1:
                    removeMode = game.GetComponent<GameR>().RemoveMode;
                    break;
                case GameType.RT2:
                    removeMode = game.GetComponent<GameR2>().RemoveMode;
                    break;
                case GameType.RT3:
                    removeMode = game.GetComponent<GameR3>().RemoveMode;
                    break;
            }
            return removeMode;
        }
        set
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().RemoveMode = value;
                    break;
                case GameType.GameS2W:
                    game.GetComponent<GameSpinPrint>().RemoveMode = value;
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().RemoveMode = value;
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().RemoveMode = value;
                    break;
                case GameType.RT1:
                    game.GetComponent<GameR>().RemoveMode = value;
                    break;
                case GameType.RT2:
                    game.GetComponent<GameR2>().RemoveMode = value;
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().RemoveMode = value;
                    break;
            }
        }
    }
    /// <summary>
    /// Returns the wheel of eight game types. The RT and GameS2W2 cases return at once, while the
    /// others assign and fall through to the shared return, which gives the same result. LC12 has
    /// no case and gets null, as does a missing game.
    /// </summary>
    public GameObject wheel
    {
        get
        {
            GameObject wheel = null;
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.TRIPLE_CHANCE:
                        wheel = game.GetComponent<Game>().wheel;
                        break;
                    case GameType.GameS2W:
                        wheel = game.GetComponent<GameSpinPrint>().wheel;
                        break;
                    case GameType.GameJJ:
                        wheel = game.GetComponent<GameJoker>().wheel;
                        break;
                    case GameType.DOUBLE_CHANCE:
                        wheel = game.GetComponent<GameDCPrint>().wheel;
                        break;
                    case GameType.RT1:
                        return game.GetComponent<GameR>().wheel;
                    case GameType.RT2:
                        return game.GetComponent<GameR2>().wheel;
                    case GameType.RT3:
                        return game.GetComponent<GameR3>().wheel;
                    case GameType.GameS2W2:
                        return game.GetComponent<GameSpin2>().wheel;
                }
            }
            return wheel;
        }
    }
    /// <summary>
    /// Puts the win amount string into the active game's label. GameJJ has two win labels and both
    /// get the same text. The RT components use a field named winText. LC12 and NO_GAME are not
    /// handled, so the call does nothing for them.
    /// </summary>
    public void winTxt(string data)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().winTxt.text = data;
                    break;
                case GameType.GameS2W:
                    game.GetComponent<GameSpinPrint>().winTxt.text = data;
                    break;
                case GameType.GameS2W2:
                    game.GetComponent<GameSpin2>().winTxt.text = data;
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().winTxt0.text = data;
                    game.GetComponent<GameJoker>().winTxt1.text = data;
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().winTxt.text = data;
                    break;
                case GameType.RT1:
                    Debug.Log("Win Amount " + data);
                    game.GetComponent<GameR>().winText.text = data;
                    break;
                case GameType.RT2:
                    game.GetComponent<GameR2>().winText.text = data;
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().winText.text = data;
                    break;
            }
        }
    }
    /// <summary>
    /// Returns the info panel for all nine real game types. OnHistoryPressed and the RT and LC12
    /// branches of OnInfoPressed and OnCloseInfoDialog depend on this lookup rather than on a
    /// component field.
    /// </summary>
    public GameObject infoPanel
    {
        get
        {
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.TRIPLE_CHANCE:
                        return game.GetComponent<Game>().infoPanel;
                    case GameType.GameS2W:
                        return game.GetComponent<GameSpinPrint>().infoPanel;
                    case GameType.GameS2W2:
                        return game.GetComponent<GameSpin2>().infoPanel;
                    case GameType.GameJJ:
                        return game.GetComponent<GameJoker>().infoPanel;
                    case GameType.DOUBLE_CHANCE:
                        return game.GetComponent<GameDCPrint>().infoPanel;
                    case GameType.RT1:
                        return game.GetComponent<GameR>().infoPanel;
                    case GameType.RT2:
                        return game.GetComponent<GameR2>().infoPanel;
                    case GameType.RT3:
                        return game.GetComponent<GameR3>().infoPanel;
                    case GameType.LC12:
                        return game.GetComponent<GameLC12>().infoPanel;
                }
            }
            return null;
        }
    }
    /// <summary>
    /// Only the two chance games and GameJJ receive the mute state, and GameS2W has an empty case.
    /// The if (game) test uses Unity's object truth check, so it is also false for a game that has
    /// been destroyed but not yet set to null.
    /// </summary>
    public void Mute(bool mute)
    {
        if (game)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().MuteButtonPressed(mute);
                    break;
                case GameType.GameS2W:
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().MuteButtonPressed(mute);
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().MuteBtnPressed(mute);
                    break;
            }
        }
    }
    /// <summary>
    /// Returns the selected chip objects for five types. RT1 to RT3 and LC12 get null.
    /// </summary>
    public GameObject[] selectedChip
    {
        get
        {
            GameObject[] selectedChip = null;
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.TRIPLE_CHANCE:
                        selectedChip = game.GetComponent<Game>().selectedChip;
                        break;
                    case GameType.DOUBLE_CHANCE:
                        selectedChip = game.GetComponent<GameDCPrint>().selectedChip;
                        break;
                    case GameType.GameS2W:
                        selectedChip = game.GetComponent<GameSpinPrint>().selectedChip;
                        break;
                    case GameType.GameJJ:
                        selectedChip = game.GetComponent<GameJoker>().selectedChip;
                        break;
                    case GameType.GameS2W2:
                        selectedChip = game.GetComponent<GameSpin2>().selectedChip;
                        break;
                }
            }
            return selectedChip;
        }
    }
    /// <summary>
    /// Returns the highlight object for the chance games, GameS2W, GameJJ and GameS2W2.
    /// HighLightReset, HighlightLastWinNumber and the GameS2W2 load branch take their Highlight
    /// components from it.
    /// </summary>
    public GameObject highlight
    {
        get
        {
            GameObject highlight = null;
            if (game != null)
            {
                switch (gameType)
                {
                    case GameType.TRIPLE_CHANCE:
                        highlight = game.GetComponent<Game>().highlight;
                        break;
                    case GameType.GameS2W:
                        highlight = game.GetComponent<GameSpinPrint>().highlight;
                        break;
                    case GameType.DOUBLE_CHANCE:
                        highlight = game.GetComponent<GameDCPrint>().highlight;
                        break;
                    case GameType.GameJJ:
                        return game.GetComponent<GameJoker>().highlight;
                    case GameType.GameS2W2:
                        return game.GetComponent<GameSpin2>().highlight;
                }
            }
            return highlight;
        }
    }
    #region PROPERTIES
    /// <summary>
    /// Finds the scene's UIManager with FindObjectOfType on first access and caches it, so later
    /// calls skip the search. If none is found, it returns null and searches again on the next
    /// call.
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            if (uiManager == null)
            {
                uiManager = (UIManager)FindObjectOfType(typeof(UIManager));
            }
            return uiManager;
        }
    }

    /// <summary>
    /// Runs Init so saved login state is in place before any Start runs. The exit popup is closed
    /// first, so Escape handling in Update starts from a known state.
    /// </summary>
    private void Awake()
    {
        exitPopup.SetActive(false);
        Init();
    }


    /// <summary>
    /// Bet chip prefabs exist only on the three RT components. Every other type returns null.
    /// </summary>
    public GameObject betChipPrefab
    {
        get
        {
            GameObject betChipPrefab = null;
            switch (gameType)
            {
                case GameType.RT1:
                    betChipPrefab = game.GetComponent<GameR>().betChipPrefab;
                    break;
                case GameType.RT2:
                    betChipPrefab = game.GetComponent<GameR2>().betChipPrefab;
                    break;
                case GameType.RT3:
                    betChipPrefab = game.GetComponent<GameR3>().betChipPrefab;
                    break;
            }
            return betChipPrefab;
        }
    }
    /// <summary>
    /// Sends the next-spin text to six game types. The RT games have no case, so the call does
    /// nothing for them.
    /// </summary>
    public void UpdateNextSpinTxt(string nextSpin)
    {
        if (game)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().UpdateNextSpinTxt(nextSpin);
                    break;
                case GameType.GameS2W:
                    game.GetComponent<GameSpinPrint>().UpdateNextSpinTxt(nextSpin);
                    break;
                case GameType.GameS2W2:
                    game.GetComponent<GameSpin2>().UpdateNextSpinTxt(nextSpin);
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().UpdateNextSpinTxt(nextSpin);
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().UpdateNextSpinTxt(nextSpin);
                    break;
                case GameType.LC12:
                    game.GetComponent<GameLC12>().UpdateNextSpinTxt(nextSpin);
                    break;
            }
        }
    }
    /// <summary>
    /// The startG flag exists only on the RT components. Other types read false and ignore writes.
    /// </summary>
    public bool startG
    {
        get
        {
            bool startG = false;
            switch (gameType)
            {
                case GameType.RT1:
                    startG = game.GetComponent<GameR>().startG;
                    break;
                case GameType.RT2:
                    startG = game.GetComponent<GameR2>().startG;
                    break;
                case GameType.RT3:
                    startG = game.GetComponent<GameR3>().startG;
                    break;
            }
            return startG;
        }
        set
        {
            switch (gameType)
            {
                case GameType.RT1:
                    game.GetComponent<GameR>().startG = value;
                    break;
                case GameType.RT2:
                    game.GetComponent<GameR2>().startG = value;
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().startG = value;
                    break;
            }
        }
    }
    /// <summary>
    /// Like the left, mid and right container properties that follow, this returns the matching
    /// Transform from an RT component and null for every other type.
    /// </summary>
    public Transform buttonContainer
    {
        get
        {
            Transform buttonContainer = null;
            switch (gameType)
            {
                case GameType.RT1:
                    buttonContainer = game.GetComponent<GameR>().buttonContainer;
                    break;
                case GameType.RT2:
                    buttonContainer = game.GetComponent<GameR2>().buttonContainer;
                    break;
                case GameType.RT3:
                    buttonContainer = game.GetComponent<GameR3>().buttonContainer;
                    break;
            }
            return buttonContainer;
        }
    }

    public Transform leftButtonContainer
    {
        get
        {
            Transform buttonContainer = null;
            switch (gameType)
            {
                case GameType.RT1:
                    buttonContainer = game.GetComponent<GameR>().leftButtonContainer;
                    break;
                case GameType.RT2:
                    buttonContainer = game.GetComponent<GameR2>().leftButtonContainer;
                    break;
                case GameType.RT3:
                    buttonContainer = game.GetComponent<GameR3>().leftButtonContainer;
                    break;
            }
            return buttonContainer;
        }
    }

    /// <summary>
    /// Only RT2 has timed buttons. The default branch makes the call a no-op for all other types.
    /// </summary>
    public void EnableTimedButtons(bool enable)
    {
        switch (gameType)
        {
            case GameType.RT2:
                game.GetComponent<GameR2>().EnableTimedButtons(enable);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Middle container of the RT layouts. Other types get null.
    /// </summary>
    public Transform midButtonContainer
    {
        get
        {
            Transform buttonContainer = null;
            switch (gameType)
            {
                case GameType.RT1:
                    buttonContainer = game.GetComponent<GameR>().midButtonContainer;
                    break;
                case GameType.RT2:
                    buttonContainer = game.GetComponent<GameR2>().midButtonContainer;
                    break;
                case GameType.RT3:
                    buttonContainer = game.GetComponent<GameR3>().midButtonContainer;
                    break;
            }
            return buttonContainer;
        }
    }
    /// <summary>
    /// Right container of the RT layouts. Other types get null.
    /// </summary>
    public Transform rightButtonContainer
    {
        get
        {
            Transform buttonContainer = null;
            switch (gameType)
            {
                case GameType.RT1:

                    buttonContainer = game.GetComponent<GameR>().rightButtonContainer;
                    break;
                case GameType.RT2:
                    buttonContainer = game.GetComponent<GameR2>().rightButtonContainer;
                    break;
                case GameType.RT3:
                    buttonContainer = game.GetComponent<GameR3>().rightButtonContainer;
                    break;
            }
            return buttonContainer;
        }
    }

    /// <summary>
    /// Win marker object of the RT games. Non-RT types return null.
    /// </summary>
    public GameObject winMarker
    {
        get
        {
            GameObject winMarker = null;
            switch (gameType)
            {
                case GameType.RT1:

                    winMarker = game.GetComponent<GameR>().winMarker;
                    break;
                case GameType.RT2:
                    winMarker = game.GetComponent<GameR2>().winMarker;
                    break;
                case GameType.RT3:
                    winMarker = game.GetComponent<GameR3>().winMarker;
                    break;
            }
            return winMarker;
        }
    }
    /// <summary>
    /// Updates the split indicator text on the RT games. Other types ignore the call.
    /// </summary>
    public void SplitIndicatorTxtUpdate(string data)
    {
        switch (gameType)
        {
            case GameType.RT1:
                game.GetComponent<GameR>().SplitIndicatorTxtUpdate(data);
                break;
            case GameType.RT2:
                game.GetComponent<GameR2>().SplitIndicatorTxtUpdate(data);
                break;
            case GameType.RT3:
                game.GetComponent<GameR3>().SplitIndicatorTxtUpdate(data);
                break;
        }
    }
    #endregion
    /// <summary>
    /// Resets the spin flag and hides the header, password dialog and all three loaders. It then
    /// initialises the signup panel and clears both remember-me states. LoadUser runs last so that
    /// saved data can turn the remember-me toggle back on without being overwritten.
    /// </summary>
    public void Init()
    {
        isWheelSpinning = false;
        header.SetActive(false);
        passwordDialog.SetActive(false);
        gameLoader.SetActive(false);
        endLoader.SetActive(false);
        s2wLoader.SetActive(false);
        signupPanel.GetComponent<Signup>().Init();
        login.GetComponent<Login>().rememberMe.isOn = false;
        rememberMe = false;
        LoadUser();
    }


    /// <summary>
    /// Labels that UpdateGameVersion fills with the build version.
    /// </summary>
    public UnityEngine.UI.Text[] gameVersion;
    /// <summary>
    /// Writes "V " plus Application.version into every label; for example, version 1.4 gives "V
    /// 1.4". An empty array changes nothing.
    /// </summary>
    public void UpdateGameVersion()
    {
        foreach (var item in gameVersion)
        {
            item.text = "V " + Application.version;
        }
    }


    /// <summary>
    /// Android bridge handles. unityClass is the Unity player class, unityActivity is its current
    /// activity, and customClass is the Java class named in sendActivityReference. customClass must
    /// be set before startService uses it.
    /// </summary>
    AndroidJavaClass unityClass;
    AndroidJavaObject unityActivity;
    AndroidJavaClass customClass;

    /// <summary>
    /// The order matters: sendActivityReference assigns customClass, and startService then calls a
    /// static method on it.
    /// </summary>
    void Start()
    {
        UpdateGameVersion();
        sendActivityReference("com.star.magic");
        startService();
    }
    /// <summary>
    /// Reads the static currentActivity from the Unity player class and passes it to the static
    /// receiveActivityInstance method of the named Java class. That class is kept in customClass
    /// for startService.
    /// </summary>
    void sendActivityReference(string packageName)
    {
        unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");

        customClass = new AndroidJavaClass(packageName);
        customClass.CallStatic("receiveActivityInstance", unityActivity);
    }
    /// <summary>
    /// Calls the static StartCheckerService method on the class stored by sendActivityReference.
    /// </summary>
    void startService()
    {
        customClass.CallStatic("StartCheckerService");
    }

    /// <summary>
    /// Some components take the text straight into a label and others go through their own
    /// UpdateBalance. All nine real game types are covered, and nothing happens without a loaded
    /// game.
    /// </summary>
    public void UpdateGameBalance(string balance)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().gameBalTxt.text = balance;
                    break;
                case GameType.GameS2W:
                    game.GetComponent<GameSpinPrint>().balance.text = balance;
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().gameBalTxt.text = balance;
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().UpdateBalance(balance);
                    break;
                case GameType.RT1:
                    game.GetComponent<GameR>().UpdateBalance(balance);
                    break;
                case GameType.RT2:
                    game.GetComponent<GameR2>().UpdateBalance(balance);
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().UpdateBalance(balance);
                    break;
                case GameType.GameS2W2:
                    game.GetComponent<GameSpin2>().UpdateBalance(balance);
                    break;
                case GameType.LC12:
                    game.GetComponent<GameLC12>().UpdateBalance(balance);
                    break;
            }
        }
    }

    /// <summary>
    /// Stores "name,password,flag" under the application identifier joined to the version. Without
    /// remember-me the password slot stays empty and the flag is "0", so user p1 unticked saves
    /// "p1,,0". The inputs come from the LoginController on the object named "Main Camera", so that
    /// object must exist.
    /// </summary>
    public void SaveUser()
    {
        LoginController loginController = GameObject.Find("Main Camera").GetComponent<LoginController>();
        // The fields are positional, so the name and password must not contain commas for LoadUser
        // to read them back in the right slots.
        string playerData = loginController.nameInput.text + "," + (rememberMe ? loginController.passInput.text : "") + "," + (rememberMe ? "1" : "0");
        Debug.Log("Saving Data : " + loginController.nameInput.text);
        PlayerPrefs.SetString(Application.identifier + Application.version, playerData);
    }

    /// <summary>
    /// Flipped by RemeberToggle and read by SaveUser to decide whether the password is stored. Init
    /// resets it to false.
    /// </summary>
    public bool rememberMe;
    public bool AutoClaim;

    /// <summary>
    /// Restores what SaveUser wrote. A stored flag of "1" fills the name and password and ticks
    /// rememberMeT; any other flag clears both inputs and unticks it. When no entry exists for this
    /// identifier and version, the toggle is cleared and PlayerPrefs.DeleteAll removes every stored
    /// preference, so a new build version starts with empty preferences.
    /// </summary>
    public void LoadUser()
    {
        Debug.Log(Application.identifier + Application.version);
        if (PlayerPrefs.HasKey(Application.identifier + Application.version))
        {
            LoginController loginController = GameObject.Find("Main Camera").GetComponent<LoginController>();
            string playerData = PlayerPrefs.GetString(Application.identifier + Application.version);
            // Splitting "p1,,0" gives ["p1", "", "0"]: index 0 is the name, 1 the password and 2
            // the flag. Any string written by SaveUser therefore has an index 2.
            string[] player = playerData.Split(',');
            if (player[2] == "1")
            {
                loginController.nameInput.text = player[0];
                loginController.passInput.text = player[1];
                rememberMeT.isOn = true;
            }
            else
            {
                loginController.nameInput.text = "";
                loginController.passInput.text = "";
                rememberMeT.isOn = false;
            }
        }
        else
        {
            rememberMeT.isOn = false;
            PlayerPrefs.DeleteAll();
        }
    }




    /// <summary>
    /// The remember-me toggle that LoadUser sets from saved data.
    /// </summary>
    public Toggle rememberMeT;
    /// <summary>
    /// Flips rememberMe and copies the new value onto the Login component's toggle, so the flag and
    /// the checkbox stay in step.
    /// </summary>
    public void RemeberToggle()
    {
        if (rememberMe)
        {
            login.GetComponent<Login>().rememberMe.isOn = false;
            rememberMe = false;
        }
        else
        {
            login.GetComponent<Login>().rememberMe.isOn = true;
            rememberMe = true;
        }
    }

    void Update()
    {
        // Holding C, L and F10 together deletes the saved login entry. It repeats every frame
        // while the keys are held, which does nothing once the key is gone.
        if (Input.GetKey(KeyCode.C) && Input.GetKey(KeyCode.L) && Input.GetKey(KeyCode.F10))
        {
            PlayerPrefs.DeleteKey(Application.identifier + Application.version);
        }


        // Escape opens or closes the exit popup, but not during a wheel spin and not while
        // gameLoader or endLoader is visible. Exit therefore cannot be toggled mid-spin or
        // mid-load.
        if (Input.GetKeyDown(KeyCode.Escape) && !isWheelSpinning)
        {
            if (!gameLoader.activeInHierarchy && !endLoader.activeInHierarchy)
            {
                if (exitPopup.activeInHierarchy)
                {
                    exitPopup.SetActive(false);
                }
                else
                {
                    exitPopup.SetActive(true);
                }
            }
        }
        // Unity's async scene loading reports progress only up to 0.9 before activation, so
        // dividing by 0.9 maps that range onto 0 to 1. For example, 0.45 shows as 0.5, and 0.9
        // shows as full.
        if (sceneLoadAsync != null && !sceneLoadAsync.isDone)
        {
            float progress = Mathf.Clamp01(sceneLoadAsync.progress / 0.9f);
            gameLoader.GetComponent<GenericLoader>().SetProgress(progress);
        }
    }
    /// <summary>
    /// The load operation whose progress Update forwards to gameLoader. While it is null, nothing
    /// is reported.
    /// </summary>
    private AsyncOperation sceneLoadAsync;

    /// <summary>
    /// Short-lived message panel. ShowMsgPopUp writes into the Text on its third child.
    /// </summary>
    public GameObject popUpMsg;

    /// <summary>
    /// Resets the highlight of the chance games through their Highlight component, and of GameJJ
    /// through HighLightJJ. Other types are left as they are.
    /// </summary>
    public void HighLightReset()
    {
        switch (gameType)
        {
            case GameType.TRIPLE_CHANCE:
                highlight.GetComponent<Highlight>().Reset();
                break;
            case GameType.DOUBLE_CHANCE:
                highlight.GetComponent<Highlight>().Reset();
                break;
            case GameType.GameJJ:
                highlight.GetComponent<HighLightJJ>().Reset();
                break;
        }
    }
    /// <summary>
    /// Wires each random-bet button to RandBet with its own chip value and the shared section.
    /// secRandBetChips must be at least as long as randButtons. The local copies are needed because
    /// a lambda capturing i would see its final value at click time. With buttons [b0, b1] and
    /// chips [5, 10], clicking b1 calls RandBet(section, 10, b1).
    /// </summary>
    private void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section)
    {
        for (int i = 0; i < randButtons.Length; i++)
        {
            int randomChip = secRandBetChips[i];
            var randButton = randButtons[i];
            randButtons[i].onClick.AddListener(delegate { RandBet(section, randomChip, randButton); });
        }
    }
    /// <summary>
    /// Passes a random bet to the chance games and GameS2W2. Other types, or a missing game, ignore
    /// the click.
    /// </summary>
    private void RandBet(int section, int randomChip, Button button)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().RandBet(section, randomChip, button);
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().RandBet(section, randomChip, button);
                    break;
                case GameType.GameS2W2:
                    game.GetComponent<GameSpin2>().RandBet(section, randomChip, button);
                    break;
            }
        }
    }

    /// <summary>
    /// Clears the left random bets on the chance games, GameS2W and GameJJ.
    /// </summary>
    public void OnClearLeftRandom()
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().OnClearLeftRandom();
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().OnClearLeftRandom();
                    break;
                case GameType.GameS2W:
                    game.GetComponent<GameSpinPrint>().OnClearLeftRandom();
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().OnClearLeftRandom();
                    break;
            }
        }
    }
    /// <summary>
    /// Only TRIPLE_CHANCE handles clearing the right random bets.
    /// </summary>
    public void OnClearRightRandom()
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().OnClearRightRandom();
                    break;
            }
        }
    }
    /// <summary>
    /// Shows or hides login and lobby on their own, and makes the Login component's button-holder
    /// background follow the login state.
    /// </summary>
    public void RestLoginAndLobby(bool enableLogin, bool enableLobby)
    {
        EnableLogin(enableLogin);
        EnableLobby(enableLobby);
        login.GetComponent<Login>().EnableBtnHolderBg(enableLogin);
    }

    public void EnableLogin(bool enable)
    {
        login.SetActive(enable);
    }
    public void EnableLobby(bool enable)
    {
        lobby.SetActive(enable);
    }
    public void EnableHeader(bool enable)
    {
        header.SetActive(enable);
    }
    /// <summary>
    /// Sends the lucky number, total won and power-spin value to the GameLC12 component. There is
    /// no type test, so an LC12 game must be loaded.
    /// </summary>
    public void StartLCSPin(string luckyNo, int totalWon, int powerSpinValue)
    {
        game.GetComponent<GameLC12>().StartLCSpin(luckyNo, totalWon, powerSpinValue);
    }

    /// <summary>
    /// With lobby true: shows header child 0, hides child 1, hides the win label and re-enables the
    /// password button. Otherwise, per game type, it clears the result text where there is one,
    /// swaps to header child 1, disables the password button and tells Header which game is active.
    /// The RT and LC12 cases leave the header children unchanged.
    /// </summary>
    public void SwitchTab(bool lobby)
    {
        if (lobby)
        {
            header.transform.GetChild(0).gameObject.SetActive(true);
            header.transform.GetChild(1).gameObject.SetActive(false);
            EnableWinLabel(false);
            EnablePasswordButton(true);
        }
        else
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().rightPanel.GetComponent<tripleNumberPanelSwitch>().Switch(0);
                    game.GetComponent<Game>().centreImage.SetActive(true);
                    // An alpha of 0 makes the second child image of the centre wheel fully
                    // transparent, whatever its colour values.
                    wheel.GetComponent<Wheel>().centerWheel.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = new Color(255, 255, 255, 0);
                    game.GetComponent<Game>().Result.text = "";
                    header.transform.GetChild(0).gameObject.SetActive(false);
                    header.transform.GetChild(1).gameObject.SetActive(true);
                    EnablePasswordButton(false);
                    header.GetComponent<Header>().SwitchGame(gameType);
                    break;
                case GameType.GameS2W:
                    game.GetComponent<GameSpinPrint>().Result.text = "";
                    header.transform.GetChild(0).gameObject.SetActive(false);
                    header.transform.GetChild(1).gameObject.SetActive(true);
                    EnablePasswordButton(false);
                    header.GetComponent<Header>().SwitchGame(gameType);
                    break;

                case GameType.GameJJ:
                    header.transform.GetChild(0).gameObject.SetActive(false);
                    header.transform.GetChild(1).gameObject.SetActive(true);
                    EnablePasswordButton(false);
                    header.GetComponent<Header>().SwitchGame(gameType);
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().centreImage.SetActive(true);
                    // Same transparency reset as the triple game, read through the WheelDC
                    // component of the double-chance wheel.
                    wheel.GetComponent<WheelDC>().centerWheel.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().color = new Color(255, 255, 255, 0);
                    game.GetComponent<GameDCPrint>().Result.text = "";
                    header.transform.GetChild(0).gameObject.SetActive(false);
                    header.transform.GetChild(1).gameObject.SetActive(true);
                    EnablePasswordButton(false);
                    header.GetComponent<Header>().SwitchGame(gameType);
                    break;

                case GameType.RT1:
                case GameType.RT2:
                case GameType.RT3:
                    uiManager.EnablePasswordButton(false);
                    header.GetComponent<Header>().SwitchGame(gameType);
                    break;
                case GameType.GameS2W2:
                    game.GetComponent<GameSpin2>().Result.text = "";
                    header.transform.GetChild(0).gameObject.SetActive(false);
                    header.transform.GetChild(1).gameObject.SetActive(true);
                    Instance.EnablePasswordButton(false);
                    header.GetComponent<Header>().SwitchGame(gameType);
                    break;
                case GameType.LC12:
                    uiManager.EnablePasswordButton(false);
                    header.GetComponent<Header>().SwitchGame(gameType);
                    break;
            }
        }
    }
    /// <summary>
    /// Always goes through the Game component's info panel, unlike OnInfoPressed, which switches on
    /// gameType.
    /// </summary>
    public void OnRulesPressed()
    {
        if (game != null)
        {
            game.GetComponent<Game>().infoPanel.GetComponent<InfoPanel>().OnRulesPressed();
        }
    }
    public void OnPayCheckPressed()
    {
        if (game != null)
        {
            game.GetComponent<Game>().infoPanel.GetComponent<InfoPanel>().OnPayCheckPressed();
        }
    }
    /// <summary>
    /// Uses the type-aware infoPanel property, so history opens for every type that property
    /// resolves.
    /// </summary>
    public void OnHistoryPressed()
    {
        if (game != null)
        {
            this.infoPanel.GetComponent<InfoPanel>().OnHistoryPressed();
        }
    }
    /// <summary>
    /// Most branches use each component's infoPanel field. The RT types go through the infoPanel
    /// property, which returns the same panel for them.
    /// </summary>
    public void OnInfoPressed()
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().infoPanel.GetComponent<InfoPanel>().OnInfoPressed();
                    break;
                case GameType.GameS2W:
                    game.GetComponent<GameSpinPrint>().infoPanel.GetComponent<InfoPanel>().OnInfoPressed();
                    break;
                case GameType.GameS2W2:
                    game.GetComponent<GameSpin2>().infoPanel.GetComponent<InfoPanel>().OnInfoPressed();
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().infoPanel.GetComponent<InfoPanel>().OnInfoPressed();
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().infoPanel.GetComponent<InfoPanel>().OnInfoPressed();
                    break;
                case GameType.RT1:
                case GameType.RT2:
                case GameType.RT3:
                    infoPanel.GetComponent<InfoPanel>().OnInfoPressed();
                    break;
                case GameType.LC12:
                    game.GetComponent<GameLC12>().infoPanel.GetComponent<InfoPanel>().OnInfoPressed();
                    break;
            }
        }
    }
    /// <summary>
    /// The single-bet container exists only on the two chance games.
    /// </summary>
    void InitSingleBetContainer()
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().InitSingleBetContainer();
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().InitSingleBetContainer();
                    break;
            }
        }
    }
    /// <summary>
    /// The double-bet container exists only on the two chance games.
    /// </summary>
    void InitDoubleBetContainer()
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().InitDoubleBetContainer();
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().InitDoubleBetContainer();
                    break;
            }
        }
    }

    public void OpenPanel(bool open)
    {
        switch (gameType)
        {
            case GameType.GameJJ:
                game.GetComponent<GameJoker>().OpenPanel(open);
                break;
            case GameType.RT1:
                game.GetComponent<GameR>().OpenPanel(open);
                break;
            case GameType.RT2:     // GameR2 has no panel to open
                break;
            case GameType.RT3:
                game.GetComponent<GameR3>().OpenPanel(open);
                break;
        }
    }
    /// <summary>
    /// Always uses the Game component, so it is meant for the TRIPLE_CHANCE prefab.
    /// </summary>
    void InitTripleBetContainer()
    {
        if (game != null)
        {
            game.GetComponent<Game>().InitTripleBetContainer();
        }
    }
    /// <summary>
    /// Seats are looked up only on the chance games. Any other type, or a missing game, returns
    /// null.
    /// </summary>
    public GameObject GetSeatBySeatNo(string seatNo)
    {
        GameObject seat = null;
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    seat = game.GetComponent<Game>().GetSeatBySeatNo(seatNo);
                    break;
                case GameType.DOUBLE_CHANCE:
                    seat = game.GetComponent<GameDCPrint>().GetSeatBySeatNo(seatNo);
                    break;
            }
        }
        return seat;
    }
    public void PopulatePaySlip(ISFSArray betPaySlips, int section)
    {
    }
    /// <summary>
    /// GameS2W, RT1 and GameS2W2 receive only the number and total win. The s, d and t values are
    /// passed on only for the chance games, GameJJ, RT2 and RT3.
    /// </summary>
    public void HighlightWonNumber(string number, int totalWin, int s, int d, int t)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().HighlightWonNumber(number, totalWin, s, d, t);
                    break;
                case GameType.GameS2W:
                    game.GetComponent<GameSpinPrint>().HighlightWonNumber(number, totalWin);
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().HighlightWonNumber(number, totalWin, s, d, t);
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().HighlightWonNumber(number, totalWin, s, d, t);
                    break;
                case GameType.RT1:
                    game.GetComponent<GameR>().HighLightWonNumber(number, totalWin);
                    break;
                case GameType.RT2:
                    game.GetComponent<GameR2>().HighLightWonNumber(number, totalWin, s, d, t);
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().HighLightWonNumber(number, totalWin, s, d, t);
                    break;
                case GameType.GameS2W2:
                    game.GetComponent<GameSpin2>().HighlightWonNumber(number, totalWin);
                    break;
            }
        }
    }
    /// <summary>
    /// SwitchTab disables this button while a game is shown and enables it again on return to the
    /// lobby.
    /// </summary>
    public void EnablePasswordButton(bool enable)
    {
        keyBtn.GetComponent<Button>().interactable = enable;
    }
    /// <summary>
    /// GameS2W and GameJJ have explicit empty cases. RT1 to RT3 and LC12 have no case at all.
    /// Either way the call does nothing for them.
    /// </summary>
    public void SwitchDouble(bool showDouble)
    {
        switch (gameType)
        {
            case GameType.TRIPLE_CHANCE:
                game.GetComponent<Game>().SwitchDoubleBtn(showDouble);
                break;

            case GameType.DOUBLE_CHANCE:
                game.GetComponent<GameDCPrint>().SwitchDoubleBtn(showDouble);
                break;
            case GameType.GameS2W2:
                game.GetComponent<GameSpin2>().SwitchDoubleBtn(showDouble);
                break;
            case GameType.GameS2W:
            case GameType.GameJJ:
                break;

        }
    }
    /// <summary>
    /// Only RT3 and GameS2W have a bet switch. Every other type ignores the call.
    /// </summary>
    public void SwitchBet(bool enable)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.RT3:
                    game.GetComponent<GameR3>().SwitchBet(enable);
                    break;
                case GameType.GameS2W:
                    game.GetComponent<GameSpinPrint>().SwitchBet(enable);
                    break;
            }
        }
    }
    /// <summary>
    /// Forwards to all nine real game types, and does nothing when no game is loaded.
    /// </summary>
    public void EnablePlayButton(ButtonType bttonType, bool enable)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.GameS2W:
                    game.GetComponent<GameSpinPrint>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.RT1:
                    game.GetComponent<GameR>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.RT2:
                    game.GetComponent<GameR2>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.GameS2W2:
                    game.GetComponent<GameSpin2>().EnablePlayButton(bttonType, enable);
                    break;
                case GameType.LC12:
                    game.GetComponent<GameLC12>().EnablePlayButton(bttonType, enable);
                    break;
            }
        }
    }

    /// <summary>
    /// Covers all nine real game types. SwitchTab(true) calls this with false when returning to the
    /// lobby.
    /// </summary>
    public void EnableWinLabel(bool enable)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().EnableWinLabel(enable);
                    break;
                case GameType.GameS2W:
                    game.GetComponent<GameSpinPrint>().EnableWinLabel(enable);
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().EnableWinLabel(enable);
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().EnableWinLabel(enable);
                    break;
                case GameType.RT1:
                    game.GetComponent<GameR>().EnableWinLabel(enable);
                    break;
                case GameType.RT2:
                    game.GetComponent<GameR2>().EnableWinLabel(enable);
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().EnableWinLabel(enable);
                    break;
                case GameType.GameS2W2:
                    game.GetComponent<GameSpin2>().EnableWinLabel(enable);
                    break;
                case GameType.LC12:
                    game.GetComponent<GameLC12>().EnableWinLabel(enable);
                    break;
            }
        }
    }
    /// <summary>
    /// The optional bonus, default 1, reaches only GameJJ and LC12. The optional time, default
    /// empty, reaches DOUBLE_CHANCE, GameS2W2 and LC12. GameS2W and the RT games get a fixed empty
    /// string, and TRIPLE_CHANCE gets only the index and data.
    /// </summary>
    public void UpdateGamePlayHistory(int index, string data, int bonus = 1, string time = "")
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().UpdateGamePlayHistory(index, data);
                    break;
                case GameType.GameS2W:
                    game.GetComponent<GameSpinPrint>().UpdateGamePlayHistory(index, data,"");
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().UpdateGamePlayHistory(index, data, bonus);
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().UpdateGamePlayHistory(index, data, time);
                    break;
                case GameType.RT1:
                    game.GetComponent<GameR>().UpdateGamePlayHistory(index, data, "");
                    break;
                case GameType.RT2:
                    game.GetComponent<GameR2>().UpdateGamePlayHistory(index, data, "");
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().UpdateGamePlayHistory(index, data, "");
                    break;
                case GameType.GameS2W2:
                    game.GetComponent<GameSpin2>().UpdateGamePlayHistory(index, data, time);
                    break;
                case GameType.LC12:
                    game.GetComponent<GameLC12>().UpdateGamePlayHistory(index, data, bonus, time);
                    break;
            }
        }
    }

    /// <summary>
    /// The parameter hides the property of the same name; the coroutine assigns the property.
    /// Unity's Destroy takes effect at the end of the frame, and the coroutine's first 0.05 second
    /// wait outlasts that, so the old game is gone before the new one is built.
    /// </summary>
    public void SwitchGame(GameType gameType)
    {
        gameLoader.SetActive(false);
        header.transform.GetChild(0).gameObject.SetActive(false);

        if (game != null)
        {
            Destroy(game);
        }
        StartCoroutine(WaitForSceneLoad(gameType));
    }
    /// <summary>
    /// Shows staged loader text and random progress values, then builds the prefab for the
    /// requested type. Each branch sets the spin sound where the game has one, parents the clone
    /// under the object named "Canvas", initialises it, puts it first among siblings, waits, hides
    /// the loader and front panel, switches the header tab and contacts the GameController.
    /// </summary>
    public IEnumerator WaitForSceneLoad(GameType gameType)
    {
        yield return new WaitForSeconds(0.05f);
        gameLoader.GetComponent<GenericLoader>().UpdateText("Connecting to server...");
        // The random range from 0.2 to 0.35 only moves the progress bar. No load progress is
        // measured here.
        gameLoader.GetComponent<GenericLoader>().SetProgress(UnityEngine.Random.Range(.2f, .35f));
        yield return new WaitForSeconds(0.05f);

        // Needs an object named "Main Camera" that carries a GameController. gameLoader is shown
        // after this lookup for the rest of the load.
        GameController gameController = GameObject.Find("Main Camera").GetComponent<GameController>();
        gameLoader.SetActive(true);

        switch (gameType)
        {
            case GameType.GameS2W:
                gameController.wheelSpinSound.clip = AudioManager.Instance.wheelSpinClipTC;
                gameLoader.GetComponent<GenericLoader>().UpdateText("Getting Graphics...");
                // Assigned before Instantiate and Init, so any forwarding property read during
                // setup resolves against the new type.
                this.gameType = GameType.GameS2W;
                game = Instantiate(gameS2W, new Vector3(0, 0, 0), Quaternion.identity);
                game.transform.SetParent(GameObject.Find("Canvas").transform);
                // After parenting, the position, scale and both offsets are reset. Zero offsets
                // make the rect's edges sit on its anchors, so a prefab anchored to the whole
                // parent fills the Canvas.
                game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                game.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
                game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
                game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
                game.GetComponent<GameSpinPrint>().Init();
                game.SetActive(true);
                // As the first sibling, the game draws first and sits behind the header, popups
                // and every other Canvas child that follows it.
                game.transform.SetAsFirstSibling();

                yield return new WaitForSeconds(0.5f);
                gameLoader.GetComponent<GenericLoader>().SetProgress(UnityEngine.Random.Range(.36f, .75f));

                yield return new WaitForSeconds(0.15f);
                gameLoader.SetActive(false);
                frontPanel.SetActive(false);
                SwitchTab(false);
                // Every branch adds the GameController listeners before sending the spawn request,
                // so the handlers are in place when the request goes out.
                gameController.AddListener();
                gameController.SendSpawnRequest();
                GameActive = true;
                break;
            case GameType.RT1:
                // In the RT branches Init runs after the 0.15 second wait and after the loader
                // hides, whereas GameS2W initialises its component before the clone is activated.
                this.gameType = gameType;
                gameController.wheelSpinSound.clip = AudioManager.Instance.wheelR;
                game = Instantiate(gameR, new Vector3(0, 0, 0), Quaternion.identity);
                game.transform.SetParent(GameObject.Find("Canvas").transform);
                game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
                game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
                game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                game.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
                game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
                game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
                game.SetActive(true);
                game.transform.SetAsFirstSibling();
                yield return new WaitForSeconds(0.15f);
                gameLoader.SetActive(false);
                game.GetComponent<GameR>().Init();

                frontPanel.SetActive(false);
                SwitchTab(false);
                gameController.AddListener();
                gameController.SendSpawnRequest();
                GameActive = true;
                break;
            case GameType.RT2:
                this.gameType = gameType;
                gameController.wheelSpinSound.clip = AudioManager.Instance.wheelR;
                game = Instantiate(gameR2, new Vector3(0, 0, 0), Quaternion.identity);
                game.transform.SetParent(GameObject.Find("Canvas").transform);
                game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
                game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
                game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                game.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
                game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
                game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
                game.SetActive(true);
                game.transform.SetAsFirstSibling();
                yield return new WaitForSeconds(0.15f);
                gameLoader.SetActive(false);
                game.GetComponent<GameR2>().Init();

                frontPanel.SetActive(false);
                SwitchTab(false);
                gameController.AddListener();
                gameController.SendSpawnRequest();
                GameActive = true;
                break;
            case GameType.RT3:
                this.gameType = gameType;
                gameController.wheelSpinSound.clip = AudioManager.Instance.wheelR;
                game = Instantiate(gameR3, new Vector3(0, 0, 0), Quaternion.identity);
                game.transform.SetParent(GameObject.Find("Canvas").transform);
                game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
                game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
                game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                game.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
                game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
                game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
                game.SetActive(true);
                game.transform.SetAsFirstSibling();

                yield return new WaitForSeconds(0.15f);

                gameLoader.SetActive(false);

                game.GetComponent<GameR3>().Init();
                frontPanel.SetActive(false);
                SwitchTab(false);
                gameController.AddListener();
                gameController.SendSpawnRequest();
                GameActive = true;
                break;
            case GameType.TRIPLE_CHANCE:
            case GameType.DOUBLE_CHANCE:
            case GameType.GameJJ:
                this.gameType = gameType;
                // The nested conditional picks gameTC, gameDC or gameJJ. InitGame then dispatches
                // on the gameType assigned just above, which is why that assignment comes first.
                // These clones get no RectTransform reset in this branch.
                game = Instantiate(gameType == GameType.TRIPLE_CHANCE ? gameTC : gameType == GameType.DOUBLE_CHANCE ? gameDC : gameJJ, new Vector3(0, 0, 0), Quaternion.identity);
                game.transform.SetParent(GameObject.Find("Canvas").transform);
                InitGame();
                game.SetActive(true);
                game.transform.SetAsFirstSibling();
                yield return new WaitForSeconds(0.15f);
                gameLoader.SetActive(false);
                frontPanel.SetActive(false);
                SwitchTab(false);
                gameController.AddListener();
                gameController.SendSpawnRequest();
                GameActive = true;
                break;
            case GameType.GameS2W2:
                this.gameType = gameType;
                game = Instantiate(gameS2W2, new Vector3(0, 0, 0), Quaternion.identity);
                game.transform.SetParent(GameObject.Find("Canvas").transform);
                game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                game.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
                game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
                game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
                game.GetComponent<GameSpin2>().Init();
                game.SetActive(true);
                game.transform.SetAsFirstSibling();
                gameLoader.GetComponent<GenericLoader>().UpdateText("Getting Graphics...");
                yield return new WaitForSeconds(0.5f);
                gameLoader.SetActive(false);
                // GameS2W2 also hides s2wLoader, which no other branch touches.
                s2wLoader.SetActive(false);
                Instance.frontPanel.SetActive(false);
                // Resets the Highlight taken from the highlight property, which for GameS2W2 is
                // the GameSpin2 component's highlight object.
                Instance.highlight.GetComponent<Highlight>().Reset();
                Instance.SwitchTab(false);
                gameController.AddListener();
                gameController.SendSpawnRequest();
                // Only the GameS2W2 and LC12 branches unmute AudioManager after loading.
                AudioManager.Instance.Mute(false);
                GameActive = true;
                break;



            case GameType.LC12:
                // LC12 sets its spin sound through the static GameController.Instance of the
                // Aptitude namespace rather than the local gameController.
                Aptitude.GameController.Instance.wheelSpinSound.clip = AudioManager.Instance.spinLC12;
                this.gameType = gameType;
                game = Instantiate(gameLC12, new Vector3(0, 0, 0), Quaternion.identity);
                game.transform.SetParent(GameObject.Find("Canvas").transform);
                game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                game.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
                game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
                game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
                game.GetComponent<GameLC12>().Init();
                game.SetActive(true);
                game.transform.SetAsFirstSibling();
                gameLoader.GetComponent<GenericLoader>().UpdateText("Getting Graphics...");
                yield return new WaitForSeconds(0.5f);
                gameLoader.SetActive(false);
                Instance.frontPanel.SetActive(false);
                Instance.SwitchTab(false);
                gameController.AddListener();
                gameController.SendSpawnRequest();
                AudioManager.Instance.Mute(false);
                GameActive = true;
                break;
        }
        // After one more frame firstRun is set to true. For NO_GAME no branch runs, so gameLoader,
        // shown earlier, stays visible and no game is created.
        yield return null;
        firstRun = true;
    }
    /// <summary>
    /// If the named scene is loaded, game is moved under each root Canvas of that scene, ending
    /// under the last one found. The scene is then unloaded asynchronously, and game leaves along
    /// with the scene's objects.
    /// </summary>
    public void UnloadGameScene(string sceneName)
    {
        Scene scene = SceneManager.GetSceneByName(sceneName);
        if (scene.isLoaded)
        {
            foreach (var go in scene.GetRootGameObjects())
            {
                Canvas canvas = go.GetComponent<Canvas>();
                if (canvas != null)
                {
                    game.transform.SetParent(canvas.transform);
                }
            }
            SceneManager.UnloadSceneAsync(scene);
        }
    }
    /// <summary>
    /// Forwards the status message to all nine real game types.
    /// </summary>
    public void UpdateStatusMsg(string msg)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().UpdateStatusMsg(msg);
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().UpdateStatusMsg(msg);
                    break;
                case GameType.GameS2W:
                    game.GetComponent<GameSpinPrint>().UpdateStatusMsg(msg);
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().UpdateStatusMsg(msg);
                    break;
                case GameType.RT1:
                    game.GetComponent<GameR>().UpdateStatusMsg(msg);
                    break;
                case GameType.RT2:
                    game.GetComponent<GameR2>().UpdateStatusMsg(msg);
                    break;
                case GameType.RT3:
                    game.GetComponent<GameR3>().UpdateStatusMsg(msg);
                    break;
                case GameType.GameS2W2:
                    game.GetComponent<GameSpin2>().UpdateStatusMsg(msg);
                    break;
                case GameType.LC12:
                    game.GetComponent<GameLC12>().UpdateStatusMsg(msg);
                    break;
            }
        }
    }
    /// <summary>
    /// TRIPLE_CHANCE and LC12 write the id to txtRoomID, and DOUBLE_CHANCE writes it to HandIDTxt.
    /// Other types ignore it.
    /// </summary>
    public void UpdateHID(string id)
    {
        switch (gameType)
        {
            case GameType.TRIPLE_CHANCE:
                game.GetComponent<Game>().txtRoomID.text = id;
                break;
            case GameType.DOUBLE_CHANCE:
                game.GetComponent<GameDCPrint>().HandIDTxt.text = id;
                break;
            case GameType.LC12:
                game.GetComponent<GameLC12>().txtRoomID.text = id;
                break;
        }
    }
    /// <summary>
    /// Only the chance games and GameS2W show a play-for chip count.
    /// </summary>
    public void UpdatePlayForChips(string chips)
    {
        switch (gameType)
        {
            case GameType.TRIPLE_CHANCE:
                game.GetComponent<Game>().UpdatePlayForChips(chips);
                break;
            case GameType.GameS2W:
                game.GetComponent<GameSpinPrint>().UpdatePlayForChips(chips);
                break;
            case GameType.DOUBLE_CHANCE:
                game.GetComponent<GameDCPrint>().UpdatePlayForChips(chips);
                break;
        }
    }
    /// <summary>
    /// The RT games have an explicit empty case. Six other types show the won chip string.
    /// </summary>
    public void UpdateWonChips(string chips)
    {
        switch (gameType)
        {
            case GameType.TRIPLE_CHANCE:
                game.GetComponent<Game>().UpdateWonChips(chips);
                break;
            case GameType.GameS2W:
                game.GetComponent<GameSpinPrint>().UpdateWonChips(chips);
                break;
            case GameType.DOUBLE_CHANCE:
                game.GetComponent<GameDCPrint>().UpdateWonChips(chips);
                break;
            case GameType.GameJJ:
                game.GetComponent<GameJoker>().UpdateWonChips(chips);
                break;
            case GameType.GameS2W2:
                game.GetComponent<GameSpin2>().UpdateWonChips(chips);
                break;
            case GameType.LC12:
                game.GetComponent<GameLC12>().UpdateWonChips(chips);
                break;
            case GameType.RT1:
            case GameType.RT2:
            case GameType.RT3:
                break;
        }
    }
    /// <summary>
    /// Passes the result to the GameJoker component with no type test, so a GameJJ game must be
    /// loaded.
    /// </summary>
    public void GetJokerResult(string number)
    {
        game.GetComponent<GameJoker>().UpdateResult(number);
    }
    /// <summary>
    /// DOUBLE_CHANCE also receives the type. The GameS2W2 case is empty because WaitForSceneLoad
    /// calls GameSpin2.Init itself. In this class it is called only from the chance and GameJJ load
    /// branch.
    /// </summary>
    void InitGame()
    {
        switch (gameType)
        {
            case GameType.TRIPLE_CHANCE:
                game.GetComponent<Game>().Init();
                break;
            case GameType.GameS2W:
                game.GetComponent<GameSpinPrint>().Init();
                break;
            case GameType.DOUBLE_CHANCE:
                game.GetComponent<GameDCPrint>().Init(gameType);
                break;
            case GameType.GameJJ:
                game.GetComponent<GameJoker>().Init();
                break;
            case GameType.RT1:
                game.GetComponent<GameR>().Init();
                break;
            case GameType.RT2:
                game.GetComponent<GameR2>().Init();
                break;
            case GameType.RT3:
                game.GetComponent<GameR3>().Init();
                break;
            case GameType.LC12:
                game.GetComponent<GameLC12>().Init();
                break;
            case GameType.GameS2W2:
                break;

        }
    }
    /// <summary>
    /// Returns the result label for the chance games, GameS2W, the RT games and GameS2W2. GameJJ
    /// and LC12 return null.
    /// </summary>
    public Text GetResultTxt()
    {
        Text resultTxt = null;
        switch (gameType)
        {
            case GameType.TRIPLE_CHANCE:
                resultTxt = game.GetComponent<Game>().Result;
                break;
            case GameType.GameS2W:
                resultTxt = game.GetComponent<GameSpinPrint>().Result;
                break;
            case GameType.DOUBLE_CHANCE:
                resultTxt = game.GetComponent<GameDCPrint>().Result;
                break;
            case GameType.RT1:
                return game.GetComponent<GameR>().Result;
            case GameType.RT2:
                return game.GetComponent<GameR2>().Result;
            case GameType.RT3:
                return game.GetComponent<GameR3>().Result;
            case GameType.GameS2W2:
                return game.GetComponent<GameSpin2>().Result;
        }
        return resultTxt;
    }
    /// <summary>
    /// Only TRIPLE_CHANCE returns its centre image. Every other type gets null.
    /// </summary>
    public GameObject CentreImage()
    {
        if (gameType == GameType.TRIPLE_CHANCE)
        {
            return game.GetComponent<Game>().centreImage;
        }
        return null;
    }
    /// <summary>
    /// Sets the message through the AlertDialog component first, then shows the dialog.
    /// </summary>
    public void ShowAlertDialog(string message)
    {
        alertDialog.GetComponent<AlertDialog>().SetText(message);
        alertDialog.SetActive(true);
    }
    public bool muteB;
    public GameObject alertDialog;
    /// <summary>
    /// For GameS2W2 only the highlight background is shown. Otherwise the highlight and its group
    /// are activated, and outer, mid and inner are written into the Text on the group's first three
    /// children in that order. The frame and background are then shown.
    /// </summary>
    public void HighlightLastWinNumber(string outer, string mid, string inner)
    {
        if (Instance.gameType == GameType.GameS2W2)
        {
            uiManager.highlight.GetComponent<Highlight>().HighLightBG.SetActive(true);
        }
        else
        {
            highlight.SetActive(true);
            highlight.GetComponent<Highlight>().HighlightG.SetActive(true);
            highlight.GetComponent<Highlight>().HighlightG.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = outer;
            highlight.GetComponent<Highlight>().HighlightG.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = mid;
            highlight.GetComponent<Highlight>().HighlightG.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = inner;
            highlight.GetComponent<Highlight>().frame.SetActive(true);
            highlight.GetComponent<Highlight>().HighLightBG.SetActive(true);
        }
    }
    /// <summary>
    /// Activates the blink animator and plays its state. The two chance games use different state
    /// names: "Blink" and "blinkanim".
    /// </summary>
    public void Blink()
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().blinkAnimator.gameObject.SetActive(true);
                    game.GetComponent<Game>().blinkAnimator.Play("Blink");
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().blinkAnimator.gameObject.SetActive(true);
                    game.GetComponent<GameDCPrint>().blinkAnimator.Play("blinkanim");
                    break;
            }
        }
    }
    /// <summary>
    /// Index 1, 2 or 3 chooses the section effect, which is activated, moved to the parent's world
    /// position and played. Any other index does nothing.
    /// </summary>
    public void PlayWinPS(Transform parent, int index)
    {
        switch (index)
        {
            case 1:
                section1WinPS.SetActive(true);
                section1WinPS.transform.position = parent.transform.position;
                section1WinPS.GetComponent<ParticleSystem>().Play();
                break;
            case 2:
                section2WinPS.SetActive(true);
                section2WinPS.transform.position = parent.transform.position;
                section2WinPS.GetComponent<ParticleSystem>().Play();
                break;
            case 3:
                section3WinPS.SetActive(true);
                section3WinPS.transform.position = parent.transform.position;
                section3WinPS.GetComponent<ParticleSystem>().Play();
                break;
        }
    }
    /// <summary>
    /// Always goes through the Game component, so the win dialog opens for the TRIPLE_CHANCE
    /// prefab.
    /// </summary>
    public void ShowWinDialog()
    {
        if (game != null)
        {
            game.GetComponent<Game>().ShowWinDialog();
        }
    }
    /// <summary>
    /// Only the chance games track in-play button controls per seat and current bet.
    /// </summary>
    public void UpdateButtonControl(int Seat, int curbet, bool enable)
    {
        switch (gameType)
        {
            case GameType.TRIPLE_CHANCE:
                game.GetComponent<Game>().UpdateButtonControlInplay(Seat, curbet, enable);
                break;
            case GameType.DOUBLE_CHANCE:
                game.GetComponent<GameDCPrint>().UpdateButtonControlInplay(Seat, curbet, enable);
                break;
        }
    }
    /// <summary>
    /// Clears in-play bets on the chance games only.
    /// </summary>
    public void ResetInplayBets()
    {
        switch (gameType)
        {
            case GameType.TRIPLE_CHANCE:
                game.GetComponent<Game>().ResetInplayBets();
                break;
            case GameType.DOUBLE_CHANCE:
                game.GetComponent<GameDCPrint>().ResetInplayBets();
                break;
        }
    }
    /// <summary>
    /// Closes open trays on the chance games only.
    /// </summary>
    public void CloseActiveTrays()
    {
        switch (gameType)
        {
            case GameType.TRIPLE_CHANCE:
                game.GetComponent<Game>().CloseActiveTrays();
                break;
            case GameType.DOUBLE_CHANCE:
                game.GetComponent<GameDCPrint>().CloseActiveTrays();
                break;
        }
    }
    /// <summary>
    /// Writes the text into the popup's third child and schedules hideMsgPopUp by name two seconds
    /// later. A second call within those two seconds does not cancel the first scheduled hide, so
    /// the popup closes two seconds after the earliest pending call.
    /// </summary>
    public void ShowMsgPopUp(string data)
    {
        popUpMsg.SetActive(true);
        popUpMsg.transform.GetChild(2).GetComponent<Text>().text = data;
        Invoke("hideMsgPopUp", 2f);
    }
    void hideMsgPopUp()
    {
        popUpMsg.SetActive(false);
    }
    public void CloseWinDialog()
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().CloseWinDialog();
                    break;
                case GameType.GameS2W:
                    game.GetComponent<GameSpinPrint>().CloseWinDialog();
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().CloseWinDialog();
                    break;
                case GameType.GameS2W2:
                    game.GetComponent<GameSpin2>().CloseWinDialog();
                    break;
            }
        }
    }
    /// <summary>
    /// LeanTween fades the image's colour to the target over 0.3 seconds. A null image is skipped.
    /// </summary>
    public void UpdateTxtColor(Image image, Color32 color)
    {
        if (image != null)
        {
            LeanTween.color(image.GetComponent<RectTransform>(), color, 0.3f);
        }
    }
    /// <summary>
    /// Takes (mode, value), but passes (value, mode) to each wheel. Only the chance games, GameS2W
    /// and GameJJ react, and all but TRIPLE_CHANCE also receive gameType.
    /// </summary>
    public void UpdatePowerModeBeforeSpin(bool powerSpinMode, int powerSpinValue)
    {
        switch (gameType)
        {
            case GameType.TRIPLE_CHANCE:
                wheel.GetComponent<Wheel>().ShowPowerModeBeforeSpin(powerSpinValue, powerSpinMode);
                break;
            case GameType.GameS2W:
                wheel.GetComponent<WheelSTW>().ShowPowerModeBeforeSpin(powerSpinValue, powerSpinMode, gameType);
                break;
            case GameType.DOUBLE_CHANCE:
                wheel.GetComponent<WheelDC>().ShowPowerModeBeforeSpin(powerSpinValue, powerSpinMode, gameType);
                break;
            case GameType.GameJJ:
                wheel.GetComponent<WheelJJ>().ShowPowerModeBeforeSpin(powerSpinValue, powerSpinMode, gameType);
                break;
        }
    }
    /// <summary>
    /// Same dispatch as the before-spin update, guarded by a game null test. Only DOUBLE_CHANCE and
    /// GameJJ receive gameType.
    /// </summary>
    public void UpdatePowerModeAfterSpin(bool powerSpinMode, int powerSpinValue)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    wheel.GetComponent<Wheel>().ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode);
                    break;
                case GameType.GameS2W:
                    wheel.GetComponent<WheelSTW>().ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode);
                    break;
                case GameType.DOUBLE_CHANCE:
                    wheel.GetComponent<WheelDC>().ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode, gameType);
                    break;
                case GameType.GameJJ:
                    wheel.GetComponent<WheelJJ>().ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode, gameType);
                    break;
            }
        }
    }
    /// <summary>
    /// LC12, GameS2W2 and the RT games are listed as empty cases. The four remaining types pass
    /// value and mode to their wheel's reset display.
    /// </summary>
    public void UpdatePowerModeOnRest(bool powerSpinMode, int powerSpinValue)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.LC12:
                case GameType.GameS2W2:
                case GameType.RT1:
                case GameType.RT2:
                case GameType.RT3:
                    break;
                case GameType.TRIPLE_CHANCE:
                    wheel.GetComponent<Wheel>().ShowPowerModeOnReset(powerSpinValue, powerSpinMode);
                    break;
                case GameType.GameS2W:
                    wheel.GetComponent<WheelSTW>().ShowPowerModeOnReset(powerSpinValue, powerSpinMode, gameType);
                    break;
                case GameType.DOUBLE_CHANCE:
                    wheel.GetComponent<WheelDC>().ShowPowerModeOnReset(powerSpinValue, powerSpinMode, gameType);
                    break;
                case GameType.GameJJ:
                    wheel.GetComponent<WheelJJ>().ShowPowerModeOnReset(powerSpinValue, powerSpinMode, gameType);
                    break;
            }
        }
    }
    /// <summary>
    /// Unlike the other power-mode methods, this one takes the value before the mode. Each wheel
    /// type also expects its own argument order, so a change here must keep each call's order.
    /// </summary>
    public void UpdatePowerModeOnSpin(int powerSpinValue, bool powerSpinMode)
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.LC12:
                case GameType.GameS2W2:
                case GameType.RT1:
                case GameType.RT2:
                case GameType.RT3:
                    break;
                case GameType.TRIPLE_CHANCE:
                    wheel.GetComponent<Wheel>().ScalePowerModeOnSpin(powerSpinValue, powerSpinMode);
                    break;
                case GameType.GameS2W:
                    wheel.GetComponent<WheelSTW>().ScalePowerModeOnSpin(gameType, powerSpinValue, powerSpinMode);
                    break;
                case GameType.DOUBLE_CHANCE:
                    wheel.GetComponent<WheelDC>().ScalePowerModeOnSpin(gameType, powerSpinValue, powerSpinMode);
                    break;
                case GameType.GameJJ:
                    wheel.GetComponent<WheelJJ>().ScalePowerModeOnSpin(powerSpinValue, powerSpinMode, gameType);
                    break;
            }
        }
    }
    /// <summary>
    /// The chance games, GameS2W, GameS2W2 and GameJJ close through their component's info panel.
    /// The RT games and LC12 use the infoPanel property.
    /// </summary>
    public void OnCloseInfoDialog()
    {
        if (game != null)
        {
            switch (gameType)
            {
                case GameType.TRIPLE_CHANCE:
                    game.GetComponent<Game>().infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
                    break;
                case GameType.GameS2W:
                    game.GetComponent<GameSpinPrint>().infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
                    break;
                case GameType.GameS2W2:
                    game.GetComponent<GameSpin2>().infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
                    break;
                case GameType.DOUBLE_CHANCE:
                    game.GetComponent<GameDCPrint>().infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
                    break;
                case GameType.GameJJ:
                    game.GetComponent<GameJoker>().infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
                    break;
                case GameType.RT1:
                case GameType.RT2:
                case GameType.RT3:
                    infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
                    break;
                case GameType.LC12:
                    infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
                    break;
            }
        }
    }
    /// <summary>
    /// Win32 imports from user32. GetWindowThreadProcessId returns the thread id and writes the
    /// process id; EnumWindows calls the callback once per top-level window; ShowWindow changes a
    /// window's show state; GetActiveWindow returns the calling thread's active window.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    private static extern Int32 GetWindowThreadProcessId(HandleRef handle, out Int32 processId);
    [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    private static extern bool EnumWindows(EnumWindowsProc callback, IntPtr extraData);
    [DllImport("user32.dll")]
    private static extern bool ShowWindow(IntPtr hwnd, Int32 nCmdShow);
    [DllImport("user32.dll")]
    private static extern IntPtr GetActiveWindow();
    /// <summary>
    /// Dialog shown by ShowUpdateDialog. Nothing in this class hides it again.
    /// </summary>
    public GameObject updateDialog;

    public void ShowUpdateDialog()
    {
        updateDialog.SetActive(true);
    }
}
