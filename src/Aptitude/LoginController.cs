/*
 * Clears the error text and passes the typed name and password to SFSConnect.Instance.Login. On
 * success, OnLogin stops at the update dialog when the server's version is newer than the app's;
 * otherwise it fills GameController with the name, balance and assigned games, saves the user,
 * shows them in the header and opens the lobby. On failure, the server's message goes into
 * loginErrorTxt.
 */
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Aptitude
{
    /// <summary>
    /// Logs the player in through SFSConnect with the name and password typed on the login screen
    /// and opens the lobby with the games assigned to the account.
    /// </summary>
    public class LoginController : MonoBehaviour
    {
        public InputField nameInput;
        public InputField passInput;
        public Text loginErrorTxt;

        public void OnLoginButtonClick()
        {
            loginErrorTxt.text = "";
            SFSConnect.Instance.Login(nameInput.text, passInput.text, OnLogin, OnLoginError);
        }

        void OnLogin(ISFSObject data)
        {
            // Compared as System.Version, so server "1.2.10" beats app "1.2.9" although it sorts
            // lower as text; a string the constructor cannot parse makes it throw.
            if (new System.Version(data.GetUtfString("version")) > new System.Version(Application.version))
            {
                UIManager.Instance.ShowUpdateDialog();
                return;
            }
            GameController gameController = GameController.Instance;
            gameController.userName = nameInput.text;
            gameController.balance = data.GetInt("balance");
            gameController.assginedGames.Clear();
            // Clear followed by AddRange replaces the previous list: "a,b" gives two games, while
            // an empty string gives one empty entry.
            gameController.assginedGames.AddRange(data.GetUtfString("games").Split(','));
            UIManager.Instance.SaveUser();
            Header header = UIManager.Instance.header.GetComponent<Header>();
            header.usernameTxt.text = gameController.userName;
            header.balTxt.text = gameController.balance.ToString();
            UIManager.Instance.lobby.GetComponent<LobbyCS>().OnLobbyJoined();
        }

        void OnLoginError(string message)
        {
            loginErrorTxt.text = message;
        }
    }
}
