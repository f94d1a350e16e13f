/*
 * Runs the lobby screen. It shows only the game buttons whose names appear in GameController's
 * assigned games, animates the chosen tab's entries in, and sends room joins through SFSConnect.
 * OnLobbyJoined swaps the login panel for the lobby, rebuilds the buttons by calling Start again
 * and opens the first tab. While the lobby is enabled, it listens for server extension responses
 * and reports password changes and refused room joins.
 */
using System;
using Aptitude;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

public class LobbyCS : MonoBehaviour
{
    public GameObject bannerDialog;
    
    private Button tab1Btn, tab2Btn, tab3Btn, tab4Btn, tab5Btn;

    public GameObject[] gameButtons;
    public GameObject[] tabs;
    public Text[] tabTitle;

    void Start()
    {
        // All buttons are hidden first, so a game no longer assigned stays hidden when Start runs
        // again.
        foreach (var gameButton in gameButtons)
        {
            gameButton.gameObject.SetActive(false);
        }

        foreach (var item in GameController.Instance.assginedGames)
        {
            // Matching is by GameObject name; a duplicate name in the list just shows the same
            // button again.
            for (int i = 0; i < gameButtons.Length; i++)
            {
                if (gameButtons[i].name == item)
                {
                    gameButtons[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Shows the tab at index and hides every other tab; tabTitle needs an entry for each tab,
    /// matched by position.
    /// </summary>
    void EnableTabAt(int index,bool enable)
    {
        int counter = 0;
        foreach (var tab in tabs)
        {
            
            if (counter == index)
            {
                tab.SetActive(true);
                tabTitle[counter].gameObject.SetActive(true);
                for (int i = 0; i < tab.transform.childCount; i++)
                {
                    Image image = tab.transform.GetChild(i).GetComponent<Image>();
                    // Children start at zero scale so the tween below can grow them in.
                    tab.transform.GetChild(i).localScale = new Vector3(0f, 0f, 0f);
                    Sprite sprite = tab.transform.GetChild(i).GetComponent<ImageHover>().normalSprite;
                    if (sprite != null)
                    {
                        image.sprite = sprite;
                    }
              
                }

                for (int i = 0; i < tab.transform.childCount; i++)
                {
                    // Removing the handler before adding it keeps a single OnClickGame
                    // subscription even when the tab is opened repeatedly.
                    tab.transform.GetChild(i).GetComponent<ImageHover>().onClick -= OnClickGame;
                    tab.transform.GetChild(i).GetComponent<ImageHover>().onClick += OnClickGame;
                    // Each child is delayed by i over twice the child count. With four children
                    // the delays are 0, 0.125, 0.25 and 0.375 seconds, giving a staggered
                    // entrance.
                    LeanTween.scale(tab.transform.GetChild(i).GetComponent<RectTransform>(),new Vector3(1f,1f,1f),0.3f).setDelay((float)i/((float)tab.transform.childCount*2)).setEaseInOutBack();
                }
            }
    
            else
            {
                tabTitle[counter].gameObject.SetActive(false);
                for (int i = 0; i < tab.transform.childCount; i++)
                {
                    // Hidden tabs lose their handlers, so their children no longer call
                    // OnClickGame.
                    tab.transform.GetChild(i).GetComponent<ImageHover>().onClick -= OnClickGame;
                }
                tab.SetActive(false);
            }
            counter++;
        }
    }

    private void OnClickGame(string gameName,int index)
    {
        // Only an index of 18 joins the named room; any other index does nothing.
        if(index == 18)
        {
            SFSConnect.Instance.JoinRoom(gameName);
        }
       
    }

    public void OnLobbyJoined()
    {
        UIManager ui = UIManager.Instance;
        ui.login.SetActive(false);
        ui.EnableHeader(true);
        // Clears any login error text left from earlier attempts.
        GameObject.Find("Main Camera").GetComponent<Aptitude.LoginController>().loginErrorTxt.text = "";

        ui.lobby.SetActive(true);
        ui.login.GetComponent<Login>().EnableBtnHolderBg(false);
        UIManager.Instance.header.GetComponent<Header>().SwitchToLobby();
        // Rerunning Start rebuilds the visible game buttons from the current assigned games.
        Start();
        EnableTabAt(0,true);
    }

    private void OnEnable()
    {
        // Subscribed only while enabled; OnDisable removes the handler, so a hidden lobby ignores
        // responses.
        SFSConnect.Instance.onExtensionResponse += OnExtensionResponse;
    }

    private void OnDisable()
    {
        SFSConnect.Instance.onExtensionResponse -= OnExtensionResponse;
    }


  public void gamePlayBtnPressed(string roomName)
    {
        SFSConnect.Instance.JoinRoom(roomName);
        // A join_room response hides this loader again.
        UIManager.Instance.gameLoader.SetActive(true);
    }

    private void OnExtensionResponse(string cmd, ISFSObject dt)
    {
        try
        {

            switch (cmd)
            {
                case "password_change_invalid":
                    UIManager.Instance.ShowAlertDialog(Constants.PASSWORD_CHANGED_INVALID);
                    break;

                case "password_change_success":
                    UIManager.Instance.passwordDialog.SetActive(false);
                    UIManager.Instance.ShowAlertDialog(Constants.PASSWORD_CHANGED_MSG);
                    break;

                // A join_room response is treated as a refused join: it shows the alert and hides
                // the loader.
                case "join_room":
                    UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("You are not authorized to join this room...");
                    UIManager.Instance.alertDialog.SetActive(true);
                    UIManager.Instance.gameLoader.SetActive(false);
                    Debug.Log("room join failed");
                    break;
            }
        }
        catch (Exception e)
        {
            // Any failure while handling a response is only logged.
            Debug.Log(e.Message);
        }
    }
}
