/*
 * Drives the shared header bar: it restyles the username, balance and key controls for the active
 * game, returns them to lobby styling, and handles the header's close, logout and password
 * actions. Header.ins exposes the most recently awakened instance. Closing a game sends a
 * close_game extension request to the server and tears down the game controller. It then reuses
 * SwitchToLobby so the header matches the lobby.
 */
using Sfs2X;
using Sfs2X.Util;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Core;
using UnityEngine;
using UnityEngine.UI;
using Aptitude;
using UnityEngine.SceneManagement;

public class Header : MonoBehaviour {
	public Button keyBtn;	//	keybtn in header 
	public Sprite game1BalSprite;
	public Sprite game1EnableKeySprite;
	public Image welcomeImg;
	public GameObject balance;
	public Text usernameTxt,balTxt,balChipTxt,amuseTxt;
	/// <summary>
	/// Set in Awake, so if more than one Header exists, ins refers to whichever one awoke last.
	/// </summary>
	public static Header ins{get;set;}
	void Awake () {
		ins = this;
	}
//	Close Game
	public void CloseTripleChance(){
		Debug.Log("Closing Game");
		UIManager.Instance.GameActive = false;
		ISFSObject data=new SFSObject();
		data.PutUtfString("cmd", "close_game");
		// The same command name is used as the extension request name and again inside the payload
		// under the cmd key.
		SFSConnect.Instance.SendExtensionRequest("close_game",data);
		GameController.Instance.RemoveListener();
		GameController.Instance.Clear(false);
		UIManager.Instance.frontPanel.SetActive(true);
		SwitchToLobby();
	}
//	Close Lobby
	public void CloseLobby(){
		// Only sends the logout request; no header state is changed here.
		SFSConnect.Instance.SendLogoutRequest();
	}
//	Function to show the password dialog
	public void OnPasswordChange(){
		UIManager.Instance.passwordDialog.SetActive(true);
	}

	/// <summary>
	/// Game types without a case here, such as GameS2W, RT1 or GameJJ, leave the header exactly as
	/// it was.
	/// </summary>
	public void SwitchGame(UIManager.GameType gameType){
		switch(gameType ){
			case UIManager.GameType.TRIPLE_CHANCE :
			amuseTxt.gameObject.SetActive(true);
			// Every handled game disables the key button; only SwitchToLobby makes it interactable
			// again.
			keyBtn.GetComponent<Button>().interactable = false;
			welcomeImg.enabled = true;
			balance.GetComponent<Image>().sprite = game1BalSprite;

			usernameTxt.color = Color.black;
			balTxt.color = new Color32(0,0,0,255);
			balChipTxt.color = new Color32(255,239,99,255);
			usernameTxt.alignment = TextAnchor.MiddleCenter;
			amuseTxt.color = new Color32(188,159,96,255);
			balChipTxt.gameObject.GetComponent<Shadow>().effectColor = new Color32(255,255,255,168);
			break;
		
			case UIManager.GameType.DOUBLE_CHANCE :
			amuseTxt.gameObject.SetActive(false);
			keyBtn.GetComponent<Button>().interactable = false;
			welcomeImg.enabled = false;
			usernameTxt.color = new Color32(255,200,0,255);
			usernameTxt.alignment = TextAnchor.MiddleRight;
			break;

			case UIManager.GameType.GameS2W2 :
			amuseTxt.gameObject.SetActive(true);
			keyBtn.GetComponent<Button>().interactable = false;
			welcomeImg.enabled = true;
			balance.GetComponent<Image>().sprite = game1BalSprite;
			usernameTxt.alignment = TextAnchor.MiddleLeft;
			break;

			case UIManager.GameType.LC12:
			amuseTxt.gameObject.SetActive(false);
			keyBtn.GetComponent<Button>().interactable = false;
			// Unlike the other cases, LC12 also hides the key button's object instead of only
			// disabling it.
			keyBtn.gameObject.SetActive(false);
			welcomeImg.enabled = false;
			break;
		}
	}


//	switch to Lobby
	public void SwitchToLobby(){
		// Restores the amuse text, key button, welcome image and balance sprite that SwitchGame
		// changes for each game.
		amuseTxt.gameObject.SetActive(true);
		keyBtn.GetComponent<Image>().sprite = game1EnableKeySprite;
		keyBtn.GetComponent<Button>().interactable = true;
		welcomeImg.enabled = true;
		balance.GetComponent<Image>().sprite = game1BalSprite;

		//	setting text
		usernameTxt.color = Color.black;
		balTxt.color = new Color32(0,0,0,255);
		balChipTxt.color = new Color32(255,239,99,255);
		usernameTxt.alignment = TextAnchor.MiddleCenter;

		// Sets the controller's inPlay value back to 0 when returning to the lobby.
		GameController.Instance.inPlay = 0;

		// Header child 0 is shown and child 1 hidden, so these indices depend on the header's
		// child order in the scene.
		UIManager.Instance.header.transform.GetChild(0).gameObject.SetActive(true);
		UIManager.Instance.header.transform.GetChild(1).gameObject.SetActive(false);

		amuseTxt.color = new Color32(188,159,96,255);
		balChipTxt.gameObject.GetComponent<Shadow>().effectColor = new Color32(255,255,255,168);
	}
}
