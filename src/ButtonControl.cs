/*
 * Runs the three bet trays (single, double and triple) of a betting screen. It slides each tray's
 * container between a hidden start position and a visible end position with LeanTween, and keeps
 * the PLAY and WIN labels and highlights on the buttonTray components in step with bet totals.
 * ButtonContainersOpen is the entry point for toggling. It tracks one open tray through isTrayOpen
 * and the last* fields, and switching trays closes the old one, waits, then opens the new one. A
 * close hands off to a setActive coroutine, stored per tray in closing, that waits for the tween
 * to end before restoring buttons. Any later move of that tray stops the coroutine first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Aptitude;
using UnityEngine.UI;

public class ButtonControl : MonoBehaviour
{
    [Header("Trans positions")]
    public Transform defaultLeftPos;
    public GameObject doubleBetClose;
    public Sprite open, close;
    [Header("Bet Tray Ui Components")]
    public buttonTray single;
    public buttonTray[] doubles = new buttonTray[2];
    public buttonTray[] triple = new buttonTray[3];

    //the trans pos which is behind the mask 
    public Transform[] startPos = new Transform[3];

    //the pos when visible
    public Transform[] endPos = new Transform[3];

    /// <summary>
    /// The open tray's object, its hidden start transform and its 0-based index. CloseTray resets
    /// them to null, null and 0.
    /// </summary>
    GameObject lastCurrentObj;
    Transform lastpos;
    int lastButtonID;

    /// <summary>
    /// Set by OpenTray and cleared by CloseTray; only one tray is tracked as open at a time.
    /// </summary>
    bool isTrayOpen = false;

    //each tray's pending setActive (its close), stopped when the tray moves again
    Coroutine[] closing = new Coroutine[3];

    [Header("BetButton Container")]
    public GameObject[] singleBetClose = new GameObject[2];

    //The On and Off 
    public GameObject[] BetButtons = new GameObject[3];
    public Image[] BetTrayArrows = new Image[3];

    //inplay value
    public int singleInPlay, doubleInplay, tripleInplay;
    int s, d, t;

    /// <summary>
    /// Assigned in Awake, so it points to the most recently awakened instance.
    /// </summary>
    public static ButtonControl ins
    {
        get;
        set;
    }

    [HideInInspector]
    public UISetup[] singleButtons, doublebuttons, TripleButtons;

    /// <summary>
    /// Zeroes all totals, then runs Inplay for seats 1 to 3. If seatBetDict still holds nonzero
    /// bets, Inplay takes its nonzero path and rebuilds the totals from chip values.
    /// </summary>
    public void ResetInplayBets()
    {
        singleInPlay = 0;
        doubleInplay = 0;
        tripleInplay = 0;
        HighLightValueCheck();
        for (int i = 1; i < 4; i++)
        {
            Inplay(i, 0, false);
            UpdateWinText(i, "0");
        }
        EnableWinHightLight(false);
    }

    /// <summary>
    /// Seats are 1-based here, while tray IDs elsewhere are 0-based. Any seat other than 1 or 2
    /// returns the triple total.
    /// </summary>
    public int CurrentInpayReset(int seat)
    {
        if (seat == 1)
            return singleInPlay;
        else if (seat == 2)
            return doubleInplay;
        return tripleInplay;
    }

    /// <summary>
    /// Any seat other than 1 or 2 resets the triple total.
    /// </summary>
    public void ResetSingleTray(int seat)
    {

        if(seat == 1)
            singleInPlay = 0;
        else if (seat == 2)
            doubleInplay = 0;
        else
            tripleInplay = 0;
        HighLightValueCheck();
        Inplay(seat, 0, false);
    }

    /// <summary>
    /// A highlight is on for any nonzero total, negative included.
    /// </summary>
    public void HighLightValueCheck()
    {
        if (singleInPlay == 0)
            enablehightLight(single, false);
        else
            enablehightLight(single, true);
        for(int i = 0; i < doubles.Length; i++)
        {
            if (doubleInplay == 0)
                enablehightLight(doubles[i], false);
            else
                enablehightLight(doubles[i], true);
        }
          
        for (int i = 0; i < triple.Length; i++)
        {
            if (tripleInplay == 0)
                enablehightLight(triple[i], false);
            else
                enablehightLight(triple[i], true);
        }
    }

    /// <summary>
    /// len is the group size: 1 for single, 2 for doubles, anything else for triple. Every tray in
    /// the group gets the text, but only the first gets the win highlight and "Win" animation, and
    /// only when win parses to a positive int. For example, "25" lights it and "abc" or "0" do not.
    /// </summary>
    public void UpdateWinText(int len,string win)
    {

        int val;
        int.TryParse(win, out val);

        if (len == 1)
        {
            single.UpdateWin(win);

            if(val > 0)
            {
                single.EnableWinHightlight(true);
                single.GetComponent<Animator>().Play("Win");
            }
               
        }
        else if(len == 2)
        {
            for (int i = 0; i < doubles.Length; i++)
                doubles[i].UpdateWin(win);

            if (val > 0)
            {
                doubles[0].EnableWinHightlight(true);
                doubles[0].GetComponent<Animator>().Play("Win");
            }
                
        }
        else
        {
            for (int i = 0; i < triple.Length; i++)
                triple[i].UpdateWin(win);

            if (val > 0)
            {
                triple[0].EnableWinHightlight(true);
                triple[0].GetComponent<Animator>().Play("Win");
            }

        }



    }

    /// <summary>
    /// Adds every seatBetDict value to curbet, and by key length to the group totals. With curbet 0
    /// and bets {"1":5}, curbet becomes 5, so the nonzero path runs.
    /// </summary>
    public void Inplay(int seat,int curbet,bool enable)
    {
        foreach (KeyValuePair<string, int> pair in GameController.Instance.seatBetDict)
        {
            if (pair.Key.Length == 1)
            {
                singleInPlay += pair.Value;
            }
           
            if (pair.Key.Length == 2)
            {
                doubleInplay += pair.Value;
            }
          
            if (pair.Key.Length == 3)
            {
                tripleInplay += pair.Value;
            }
          
            curbet += pair.Value;
            
        }

        //if Bet is 0 
        if (curbet == 0)
        {
          
            // When the combined bet is zero, only the named seat is zeroed and its text dimmed,
            // and the other totals keep what the loop added.
            if (seat == 1)
            {
                singleInPlay = 0;
                SingleTextUpdate(false);
            }
            else if (seat == 2)
            {
                doubleInplay = 0;
                DoubleTextUpdate(false);

            }
            else if (seat == 3)
            {
                tripleInplay = 0;
                TripleTextUpdate(false);
            }
            return;
        }

    
        // Overwrites the dictionary sums with chip-value sums. This needs the button arrays filled
        // by BetButtonChipValues in Start.
        singleInPlay = singleInplayValue();
        doubleInplay = doubleInplayValue();
        tripleInplay = tripleInplayValue();

        if (singleInPlay > 0)
        {
            SingleTextUpdate(true);
        }
        else
        {
            SingleTextUpdate(false);
        }
        if (doubleInplay > 0)
        {
            DoubleTextUpdate(true);

        }
        else
        {
            DoubleTextUpdate(false);
        }
        if (tripleInplay > 0)
        {
            TripleTextUpdate(true);
        }
        else
        {
            TripleTextUpdate(false);
        }


        HighLightValueCheck();



    }

    /// <summary>
    /// Sets ins and clears the highlights before any Start runs.
    /// </summary>
    private void Awake()
    {
        ins = this;
        EnableWinHightLight(false);
        HighLightValueCheck();
    }

    // Use this for initialization
    void Start()
    {

        // Parks all three containers at defaultLeftPos and shows the open arrow before the chip
        // buttons are cached.
        for (int i = 0; i < 3; i++)
        {
            currentBC(i).transform.position = defaultLeftPos.position;
            BetTrayArrows[i].sprite = (open);
        }

        BetButtonChipValues();
    }

    /// <summary>
    /// GetComponentsInChildren without includeInactive skips inactive objects, so buttons inactive
    /// at Start are not cached.
    /// </summary>
    void BetButtonChipValues()
    {
        singleButtons = UIManager.Instance.game.GetComponent<Game>().singleBetContainer.GetComponentsInChildren<UISetup>();
        doublebuttons = UIManager.Instance.game.GetComponent<Game>().doubleBetContainer.GetComponentsInChildren<UISetup>();
        TripleButtons = UIManager.Instance.game.GetComponent<Game>().tripleBetContainer.GetComponentsInChildren<UISetup>();
    }

    /// <summary>
    /// Sums the chip values of the cached buttons. For example, chips of 5, 10 and 0 give 15.
    /// </summary>
    int singleInplayValue()
    {
        int val = 0;
        for (int i = 0; i < singleButtons.Length; i++)
        {
            val += singleButtons[i].chipValue;
        }
        return val;
    }
    int doubleInplayValue()
    {
        int val = 0;
        for (int i = 0; i < doublebuttons.Length; i++)
        {
            val += doublebuttons[i].chipValue;
        }
        return val;
    }
    int tripleInplayValue()
    {
        int val = 0;
        for (int i = 0; i < TripleButtons.Length; i++)
        {
            val += TripleButtons[i].chipValue;
        }
        return val;
    }

    /// <summary>
    /// ID 0 and ID 1 map to the parent of their containers; any other ID maps to tripleBetContainer
    /// itself. The method is protected virtual, so a subclass may return different objects.
    /// </summary>
    protected virtual GameObject currentBC(int ID)
    {
        GameObject tray = null;

        if (ID == 0)
            tray = UIManager.Instance.game.GetComponent<Game>().singleBetContainer.transform.parent.gameObject;
        else if (ID == 1)
            tray = UIManager.Instance.game.GetComponent<Game>().doubleBetContainer.transform.parent.gameObject;
        else
            tray = UIManager.Instance.game.GetComponent<Game>().tripleBetContainer;

        return tray;

    }

    /// <summary>
    /// Writes the current total; the highlight follows enable, not the value.
    /// </summary>
    public void SingleTextUpdate(bool enable)
    {
        single.UpdatePlay(singleInPlay.ToString());
        single.EnablePlayHightlight(enable);
    }

    public void DoubleTextUpdate(bool enable)
    {
        for(int i = 0; i < doubles.Length; i++)
        {
            doubles[i].UpdatePlay(doubleInplay.ToString());
            doubles[i].EnablePlayHightlight(enable);
        }
        
    }
    public void TripleTextUpdate(bool enable)
    {
        for (int i = 0; i < triple.Length; i++)
        {
            triple[i].UpdatePlay(tripleInplay.ToString());
            triple[i].EnablePlayHightlight(enable);
        }

    }

    public void enablehightLight(buttonTray tray, bool enable)
    {
        tray.EnablePlayHightlight(enable);
    }

    /// <summary>
    /// Toggles the win highlight on every tray in single, doubles and triple.
    /// </summary>
    public void EnableWinHightLight(bool enable)
    {
        single.winHightlight.SetActive(enable);
        for(int i = 0; i< doubles.Length; i++)
            doubles[i].winHightlight.SetActive(enable); 
        for (int i = 0; i < triple.Length; i++)
            triple[i].winHightlight.SetActive(enable);
    }

    /// <summary>
    /// Opening tray 0 shows both single close objects and hides bet buttons 1 and 2. Opening tray 1
    /// shows doubleBetClose and hides button 2. ID 2 changes nothing. buttonActivateC undoes each
    /// case.
    /// </summary>
    public void buttonActivateO(int ID)
    {
        if(ID == 0)
        {
            singleBetClose[0].SetActive(true);
            singleBetClose[1].SetActive(true);
            BetButtons[1].SetActive(false);
            BetButtons[2].SetActive(false);
        }
        else if(ID == 1)
        {
            doubleBetClose.SetActive(true);
            BetButtons[2].SetActive(false);
        }
    }

    public void buttonActivateC(int ID)
    {
        if (ID == 0)
        {
            BetButtons[1].SetActive(true);
            BetButtons[2].SetActive(true);
            singleBetClose[0].SetActive(false);
            singleBetClose[1].SetActive(false);
        }
        else if (ID == 1)
        {
            BetButtons[2].SetActive(true);
            doubleBetClose.SetActive(false);
        }
    }

    /// <summary>
    /// Opens or closes the bet tray for the given button.
    /// </summary>
    /// <param name="buttonID">Button I.</param>
    public void ButtonContainersOpen(int buttonID)
    {
        // The chip sound plays on every press, including closes.
        AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
        if (lastCurrentObj != null && isTrayOpen)
        {
            // StartCoroutine runs CloseActiveTray up to its first yield at once. It therefore
            // still reads the old last* fields before they are overwritten below.
            if (lastButtonID != buttonID)
            {
                
                //If the button ID is not the same as the last button ID pressed
                //It need to shut down the last button, wait then open the new button
                StartCoroutine(CloseActiveTray(buttonID));

                //Save state of the current and last button ID
                lastCurrentObj = currentBC(buttonID);
                // startPos is stored so that a later switch can tween this tray back behind the
                // mask.
                lastpos = startPos[buttonID];
                lastButtonID = buttonID;
                
            }
            else
            {
                
                //If the last button ID and current ID is the same
                //Close the button and wipe its last position and ID
                CloseTray(buttonID);

            }
        }
        else
        {

            //Save state of the current and last button ID
            lastCurrentObj = currentBC(buttonID);
            lastpos = startPos[buttonID];
            lastButtonID = buttonID;
            // If the flag says open while no tray is recorded, the press closes rather than opens.
            if (isTrayOpen)
            {
                CloseTray(buttonID);
                return;
            }
            
            OpenTray(buttonID);

        }

    }
    /// <summary>
    /// With active set, opens after 0.5s; otherwise closes at once, and only if a tray is open.
    /// </summary>
    IEnumerator turnButtonOn(int buttonID, bool active)
    {
        if (active)
        {
            yield return new WaitForSeconds(0.5f);
            OpenTray(buttonID);
        }
        else
        {
            //Turn off if active
            if (isTrayOpen)
                CloseTray(buttonID);
        }
    }
    /// <summary>
    /// The old tray tweens back in 0.5s, and setActive restores its buttons when that ends. Waiting
    /// 1.0s lets that restore happen before OpenTray hides buttons for the new tray, which keeps it
    /// from re-showing them.
    /// </summary>
    IEnumerator CloseActiveTray(int buttonID)
    {

        if (closing[lastButtonID] != null) StopCoroutine(closing[lastButtonID]);
        
        LeanTween.cancel(lastCurrentObj);
        LeanTween.move(lastCurrentObj, lastpos, 0.5f);
        closing[lastButtonID] = StartCoroutine(setActive(lastCurrentObj, false, lastButtonID));

        BetTrayArrows[lastButtonID].sprite = (open);

        yield return new WaitForSeconds(1.0f);
        OpenTray(buttonID);

    }
    /// <summary>
    /// The stored setActive coroutine later re-enables this tray's buttons and parks it at
    /// defaultLeftPos.
    /// </summary>
    void CloseTray(int buttonID)
    {
        if (closing[buttonID] != null) StopCoroutine(closing[buttonID]);
        LeanTween.cancel(currentBC(buttonID).GetComponent<RectTransform>());
        LeanTween.move(currentBC(buttonID), startPos[buttonID].position, 0.5f);
        closing[buttonID] = StartCoroutine(setActive(currentBC(buttonID), false, buttonID));

        BetTrayArrows[buttonID].sprite = (open);

        isTrayOpen = false;

        lastCurrentObj = null;
        lastpos = null;
        lastButtonID = 0;

    }
    /// <summary>
    /// CloseTray clears isTrayOpen, so at most one tray closes per call.
    /// </summary>
    public void CloseActiveTrays()
    {
        for(int i =0; i < 3; i++)
        {
            if (isTrayOpen)
            {
                CloseTray(lastButtonID);
                BetTrayArrows[lastButtonID].sprite = (open);
            }
        }
      
    }
    /// <summary>
    /// Stopping the pending close keeps an earlier setActive from snapping this tray to
    /// defaultLeftPos or re-showing buttons mid-open. The tray is then placed at its start position
    /// before tweening to its end position.
    /// </summary>
    void OpenTray(int buttonID)
    {
        if (closing[buttonID] != null) StopCoroutine(closing[buttonID]);
        LeanTween.cancel(currentBC(buttonID));
        BetTrayArrows[buttonID].sprite = (close);
        buttonActivateO(buttonID);
        currentBC(buttonID).transform.position = (startPos[buttonID].position);
        LeanTween.move(currentBC(buttonID), endPos[buttonID].position, 0.5f);

        isTrayOpen = true;
    }

    /// <summary>
    /// Polls each fixed update until no tween runs on the tray, so a cancel followed by a new move
    /// keeps it waiting.
    /// </summary>
    IEnumerator setActive(GameObject tray, bool active,int ID)
    {



        while (LeanTween.isTweening(tray))
        {
            yield return new WaitForFixedUpdate();

        }
        buttonActivateC(ID);
        tray.transform.position = (defaultLeftPos.position);
        
    }
    /// <summary>
    /// Cancels every LeanTween tween in the scene, not only the trays.
    /// </summary>
    void CancelTwean()
    {
        LeanTween.cancelAll();
    }



}
