/*
 * Places, undoes or totals bets on a group of ten seats that form one row or one column of the bet
 * board. A normal click goes through btnClick, which sends a group bet request through
 * GameController, or undoes one when UIManager is in remove mode. A right click also undoes. Undo,
 * the right-click path and GetTotalWinAmt each rebuild the same ten seat keys from row, section,
 * tab and the object's name, then look them up in GameController.seatBetDict.
 */
using Aptitude;
using Sfs2X.Entities.Data;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class GroupBtnScript : MonoBehaviour,IPointerClickHandler
{
	public GameObject[] groupBtn;
	public Text BalanceChip;

	public bool DoubleNo;
	/// <summary>
	/// True makes the name the tens digit shared by the ten seats (a row); false makes it the units
	/// digit they share (a column).
	/// </summary>
	public bool row;
	public int section; //1.上下盘 2.1-100 3.1-1000
	/// <summary>
	/// Hundreds digit of three-digit seats; read only when section is 3.
	/// </summary>
	public int tab;

	/// <summary>
	/// Shared by every instance, and each Start stores the same singleton again.
	/// </summary>
	private static GameController gameController;

	private static int index; //For debug use

	// Use this for initialization
	void Start()
	{
		gameController = GameController.Instance;
		index++;
	}

	/// <summary>
	/// In remove mode a click undoes the latest bet on each seat of the group; otherwise the group
	/// bet is sent with this object's name, and OnError handles the failure.
	/// </summary>
	public void btnClick()
	{
		if (UIManager.Instance.RemoveMode)
		{
			Undo();
			return;
		}

		AudioManager.Instance.PlayMusic (AudioManager.Music.BUTTON);

		GameObject.Find ("Main Camera").GetComponent<GameController> ().SendBetArrayRequest (section, row, tab, this.name, OnError);
	}


	/// <summary>
	/// The two type checks are independent, so any other exception shows no dialog but still makes
	/// the UI blink.
	/// </summary>
	public void OnError(Exception e)
	{
		if (e is NotEnoughCoinsException)
		{
			UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
			UIManager.Instance.alertDialog.SetActive(true);
			UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
		}
		if (e is MaxLimitReachedException)
		{
			UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
			UIManager.Instance.alertDialog.SetActive(true);
			UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("MAXIMUN BET LIMIT REACHED");
		}
		UIManager.Instance.Blink();
	}

	public static void RefreshInfoUI()
	{
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		// Left and middle clicks are ignored here; only a right click undoes, building the same
		// request as Undo.
		if (eventData.button == PointerEventData.InputButton.Middle)
		{
			return;
		}
		else if (eventData.button == PointerEventData.InputButton.Left)
		{
			return;
		}
		else if (eventData.button == PointerEventData.InputButton.Right)
		{
			AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
			ISFSArray seatBetArray = new SFSArray();
			string formattedSeatNo = null;
			tripleNumberPanelSwitch tabCallBackComponents = GameObject.Find("Triple").GetComponent<tripleNumberPanelSwitch>();
			for (int itr = 0; itr < 10; itr++)
			{
				if(row)
				{
					if(section == 2)
					{
						// Row example: name "3" gives itr + 30, so seats "30" to "39".
						formattedSeatNo = (itr + Convert.ToInt32(this.name) * 10).ToString("D2");
					}
					else if(section == 3)
					{
						// With tab 4 and name "2" this gives 400 + 20 + itr, seats "420" to "429";
						// D3 keeps leading zeros for tab 0, for example "005".
						formattedSeatNo = ((tab==0?0:(tab*100)) + (itr + Convert.ToInt32(this.name) * 10)).ToString("D3");	
					}
				}
				else
				{
					if(section == 2)
					{
						// Column example: name "3" gives itr*10 + 3, so seats "03", "13" up to
						// "93".
						formattedSeatNo = (itr * 10 + Convert.ToInt32 (name)).ToString ("D2");
					}
					else if(section == 3)
					{
						formattedSeatNo = ((tab==0?0:(tab*100)) + (itr * 10 + Convert.ToInt32 (name))).ToString ("D3");
					}

				}


				if (gameController.seatBetDict.ContainsKey(formattedSeatNo))
				{
					
					UISetup uiSetUpObj=null;
					if (GameObject.Find (formattedSeatNo).GetComponent<UISetup> ()) {
						uiSetUpObj=GameObject.Find (formattedSeatNo).GetComponent<UISetup> ();
					}

					// GameObject.Find returns only active objects, so a three-digit seat is looked
					// up under its tab panel's InnerFrame, with the tab taken from the first
					// digit; this also reaches seats on hidden tabs.
					if (formattedSeatNo.Length == 3) {
						int tabId = Convert.ToInt32 (formattedSeatNo.Substring (0, 1));
						uiSetUpObj = tabCallBackComponents.GetTabById (tabId).transform.Find ("InnerFrame/" + formattedSeatNo).GetComponent<UISetup> ();
					}
					
					// LastOrDefault yields 0 when the seat has no history, so a bet of 0 is sent
					// for that seat.
					int removeBetAmount = uiSetUpObj.betHistory.LastOrDefault();
					ISFSObject seatBetObject = new SFSObject();
					seatBetObject.PutText("seat", formattedSeatNo);
					seatBetObject.PutInt("bet", removeBetAmount);
					seatBetArray.AddSFSObject(seatBetObject);
				}
			}
			// Only seats already in seatBetDict are added, so the array can be empty.
			gameController.SendUndoGroupBetRequest(seatBetArray);
		}


	
	}




	/// <summary>
	/// Runs from btnClick in remove mode and sends a single request holding one entry per betted
	/// seat, each with that seat's latest stake.
	/// </summary>
	void Undo() 
	{
		AudioManager.Instance.PlayMusic (AudioManager.Music.UNDO);

		ISFSArray seatBetArray = new SFSArray();
		string formattedSeatNo;
		for (int itr = 0; itr < 10; itr++)
		{
			// Cleared on each pass so no seat key carries over from the previous iteration.
			formattedSeatNo = null;
			if(row)
			{
				if(section == 2)
				{
					formattedSeatNo = (itr + Convert.ToInt32(this.name) * 10).ToString("D2");
				}
				else if(section == 3)
				{
					formattedSeatNo = ((tab==0?0:(tab*100)) + (itr + Convert.ToInt32(this.name) * 10)).ToString("D3");	
				}
			}
			else
			{
				if(section == 2)
				{
					formattedSeatNo = (itr * 10 + Convert.ToInt32 (name)).ToString ("D2");
				}
				else if(section == 3)
				{
					formattedSeatNo = ((tab==0?0:(tab*100)) + (itr * 10 + Convert.ToInt32 (name))).ToString ("D3");
				}
				
			}


			if (gameController.seatBetDict.ContainsKey(formattedSeatNo))
			{
				UISetup uiSetUpObj=null;
				if (GameObject.Find (formattedSeatNo).GetComponent<UISetup> ()) {
					uiSetUpObj=GameObject.Find (formattedSeatNo).GetComponent<UISetup> ();
				}
				if (formattedSeatNo.Length == 3) {
					tripleNumberPanelSwitch tabCallBackComponents = GameObject.Find("Triple").GetComponent<tripleNumberPanelSwitch>();
					int tabId = Convert.ToInt32 (formattedSeatNo.Substring (0, 1));
					uiSetUpObj = tabCallBackComponents.GetTabById (tabId).transform.Find ("InnerFrame/" + formattedSeatNo).GetComponent<UISetup> ();
				}
				int removeBetAmount = uiSetUpObj.betHistory.LastOrDefault();
				ISFSObject seatBetObject = new SFSObject();
				seatBetObject.PutText("seat", formattedSeatNo);
				seatBetObject.PutInt("bet", removeBetAmount);
				seatBetArray.AddSFSObject(seatBetObject);
			}
		}
		gameController.SendUndoGroupBetRequest(seatBetArray);
	}

	/// <summary>
	/// Adds the seatBetDict amounts of the ten seats, and seats with no entry add nothing; for
	/// example 30 on "30" and 20 on "35" give 50.
	/// </summary>
	public int GetTotalWinAmt()
	{
		int totalBetAmt = 0;
		string formattedSeatNo=null;
		for (int itr = 0; itr < 10; itr++)
		{
			if(row)
			{
				if(section == 2)
				{					
					formattedSeatNo = (itr + Convert.ToInt32(this.name) * 10).ToString("D2");
				}
				else if(section == 3)
				{
					formattedSeatNo = ((tab==0?0:(tab*100)) + (itr + Convert.ToInt32(this.name) * 10)).ToString("D3");	
				}
			}
			else
			{
				if(section == 2)
				{
					formattedSeatNo = (itr * 10 + Convert.ToInt32 (name)).ToString ("D2");
				}
				else if(section == 3)
				{
					formattedSeatNo = ((tab==0?0:(tab*100)) + (itr * 10 + Convert.ToInt32 (name))).ToString ("D3");
				}
				
			}



			if (gameController.seatBetDict.ContainsKey(formattedSeatNo))
			{
				totalBetAmt += gameController.seatBetDict[formattedSeatNo];	
			}
		}
		return totalBetAmt;
	}

}
