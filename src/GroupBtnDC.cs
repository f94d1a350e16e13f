/*
 * Handles a row or column group button that covers ten seats of a bet grid. A left click
 * (btnClick) sends one bet request for the whole group, or an undo while UIManager is in remove
 * mode; a right click always undoes. Seat names come from the object's own numeric name, its row
 * or column orientation, the section (2 gives two-digit names, 3 gives three-digit ones) and tab,
 * which adds hundreds in section 3. The undo paths read each seat's last bet from its ButtonDC and
 * send them all in one SFSArray. GetTotalWinAmt sums the dictionary amounts over the same ten
 * seats.
 */
using System;
using System.Linq;
using Aptitude;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Sfs2X.Entities.Data;


public class GroupBtnDC : MonoBehaviour, IPointerClickHandler
{
    public GameObject[] groupBtn;

    public Text BalanceChip;
    public bool DoubleNo;
    public bool row = false;
    public int section;
    public int tab;
    /// <summary>
    /// Shared by all instances; each Start sets it to the same singleton.
    /// </summary>
    private static GameController gameController;
    /// <summary>
    /// Shared by every instance and raised by one in each Start.
    /// </summary>
    private static int index=0;
    // Start is called before the first frame update
    void Start()
    {
        gameController = GameController.Instance;
        index++;
    }

    /// <summary>
    /// In remove mode a click undoes the group's bets. Otherwise it plays the button sound and
    /// sends one group bet with this button's section, orientation, tab and name.
    /// </summary>
    public void btnClick()
    {

        if (UIManager.Instance.RemoveMode)
        {
            Undo();
        }
        else
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            GameObject.Find("Main Camera").GetComponent<GameController>().SendBetArrayRequest(section, row, tab, name, OnError);        
        }
    }

    /// <summary>
    /// The two checks are independent, so only these two exception types show a message, but Blink
    /// runs for every error.
    /// </summary>
    public void OnError(Exception e)
    {
        if (e is NotEnoughCoinsException)
        {
            UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            UIManager.Instance.alertDialog.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText(
                "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
        }

        if (e is MaxLimitReachedException)
        {
            UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            UIManager.Instance.alertDialog.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText(
                "MAXIMUN BET LIMIT REACHED");
        }
        UIManager.Instance.Blink();
    }

    public static void RefreshInfoUI()
    {
        
    }

    /// <summary>
    /// A right click undoes the group the same way Undo does, without needing remove mode.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if(eventData.button == PointerEventData.InputButton.Right)
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
            ISFSArray seatBetArray = new SFSArray();

            string seatRC = null;
            for (int i = 0; i < 10; i++)
            {

                // Naming example: name "4" in section 2 gives "40" to "49" as a row and "04", "14"
                // up to "94" as a column. In section 3 with tab 2, the row becomes "240" to "249".
                // name must parse as an integer or Convert.ToInt32 throws.
                if (row)
                {
                    if(section == 2)
                        seatRC =  (i + Convert.ToInt32(name) * 10).ToString("D2");
                    else if(section == 3)
                        seatRC = ((tab == 0 ? 0 : tab * 100) + (i + Convert.ToInt32(name) * 10)).ToString("D3");
                }
                else
                {
                    if(section == 2)
                        seatRC =  (i * 10 + Convert.ToInt32(name)).ToString("D2");
                    else if(section == 3)
                        seatRC = ((tab == 0 ? 0 : tab * 100) + (i * 10 + Convert.ToInt32(name))).ToString("D3");
                }

                // Only seats with an entry in seatBetDict are undone. Each undo entry carries the
                // seat name and the last amount in that seat's betHistory, or 0 if the history is
                // empty.
                if(gameController.seatBetDict.ContainsKey(seatRC))
                {
                    ButtonDC buttonInfo = null;
                        if (GameObject.Find(seatRC).GetComponent<ButtonDC>())
                        {
                            buttonInfo = GameObject.Find(seatRC).GetComponent<ButtonDC>();
                        }
                    if (buttonInfo == null) continue;
                    int betAmt = buttonInfo.betHistory.LastOrDefault();
                    ISFSObject UndoItem = new SFSObject();
                    UndoItem.PutText ("seat", seatRC);
                    UndoItem.PutInt ("bet", betAmt);

                    seatBetArray.AddSFSObject(UndoItem);
                }
            }
           
            // All undo entries go out in one request, even when the array is empty.
            gameController.SendUndoGroupBetRequest(seatBetArray);
        }
    } 

    /// <summary>
    /// Remove-mode version of the right-click undo, building the same seat names and entries.
    /// </summary>
    void Undo()
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
        ISFSArray seatBetArray = new SFSArray();

        for (int i = 0; i < 10; i++)
        {
            string seatNumber = null;
            if (row)
            {
                if(section == 2)
                    seatNumber = (i + Convert.ToInt32(name) * 10).ToString("D2");
                else if(section == 3)
                    seatNumber = ((tab == 0 ? 0 : tab * 100) + (i + Convert.ToInt32(name) * 10)).ToString("D3");
            }
            else
            {
                if(section == 2)
                    seatNumber = (i * 10 + Convert.ToInt32(name)).ToString("D2");
                else if(section == 3)
                    seatNumber = ((tab == 0 ? 0 : tab * 100) + (i * 10 + Convert.ToInt32(name))).ToString("D3");
            }

            if (gameController.seatBetDict.ContainsKey(seatNumber))
            {
                ButtonDC buttonInfo = null;
                if (GameObject.Find(seatNumber).GetComponent<ButtonDC>())
                {
                    buttonInfo = GameObject.Find(seatNumber).GetComponent<ButtonDC>();
                }
                if (buttonInfo == null) continue;

                int betAmt = buttonInfo.betHistory.LastOrDefault();
                ISFSObject UndoItem = new SFSObject();
                UndoItem.PutText("seat", seatNumber);
                UndoItem.PutInt("bet", betAmt);

                seatBetArray.AddSFSObject(UndoItem);
            }
        }
        
        gameController.SendUndoGroupBetRequest(seatBetArray);
    } 

    /// <summary>
    /// Adds up the seatBetDict values for the ten seats of this group; seats missing from the
    /// dictionary add nothing. Example: seats 40 and 47 holding 10 and 25 give 35.
    /// </summary>
    public int GetTotalWinAmt()
    {
        int result = 0;
        string seat = null;
        for (int i = 0; i < 10; i++)
        {
            if (row)
            {
                if (section == 2)
                {
                    seat = (i + Convert.ToInt32(name) * 10).ToString("D2");
                }
                else if (section == 3)
                {
                    seat = ((tab == 0 ? 0 : tab * 100) + (i + Convert.ToInt32(name) * 10)).ToString("D3");
                }
            }
            else if (section == 2)
            {
                seat = (i * 10 + Convert.ToInt32(name)).ToString("D2");
            }
            else if (section == 3)
            {
                seat = ((tab == 0 ? 0 : tab * 100) + (i * 10 + Convert.ToInt32(name))).ToString("D3");
            }

            if (gameController.seatBetDict.ContainsKey(seat))
            {
                result += gameController.seatBetDict[seat];
            }
        }

        return result;
    }

    
}
