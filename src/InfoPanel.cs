/*
 * Fetches a player's ticket history and draw results from the ticket server over HTTP and lists
 * them as prefab rows in a tabbed info panel. It also sends claim, claim-all and delete requests
 * for the selected ticket over the SFS extension connection. Button handlers build a URL from the
 * current UIManager game type and start loadData or loadResult. Those coroutines parse the JSON
 * and then call PrepareGameHistory or PrepareResultHistory, which clear the old rows and build new
 * ones. Ticket history is stored in GameController.Instance.gameHistoryList, and DetailsPressed,
 * ClaimTicket, AllClaimTicket and DeleteTicket all read from it, so it must be loaded before any
 * of them is used. The selectedTicket string is set when a row is clicked and links the list to
 * those actions.
 */
using System.Collections;
using System.Collections.Generic;
using Aptitude;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using SFSLitJson;
using System;
using System.Globalization;
using Sfs2X.Entities.Data;

/// <summary>
/// MonoBehaviour behind the info dialog. Its public handlers are wired to UI buttons. It holds the
/// tab objects, the row prefabs, the scroll containers and the running totals for the history tab.
/// </summary>
public class InfoPanel : MonoBehaviour
{

    public GameObject rulesTab; //ALL GAMES
    public GameObject payCheckTab; //DOUBLE CHANCE
    public GameObject historyTab; //ALL GAMES
    public GameObject resultTab; //ALL GAMES
    public GameObject betDetailsTab;
    public GameObject reportTab;


    /// <summary>
    /// Holds the rows from the last draw-result response. loadResult clears and refills it, and
    /// PrepareResultHistory reads it.
    /// </summary>
    List<ResultHistory> resulthistory = new List<ResultHistory>();
    [Header("Calenders")]    
    public CalendarController resultCalendar; //Calendar for single day result
    public CalendarController gameHistory1; //Calendar for calender wise history date 1
    public CalendarController gameHistory2; //calender for calender wise history date 2
    [Space]
    [Header("Game History Buttons")]
    public Button claimButtonGH; //clear claim button
    public Button cancelButtonGH; //delete ticket button
    public Button allClaimButtonGH; //all claim button
    public Button detailsButtonGH; // details button
    [Space]
    public GameObject gameHistoryPrefab;
    public GameObject resultPrefab;
    public GameObject BetDetailsItem;

    /// <summary>
    /// Each container is expected to hold a scroll content object at child 0 of child 0. New rows
    /// are parented there, its height is resized, and the Clear methods empty it.
    /// </summary>
    public GameObject gameHistoryCont;
	public GameObject resultCont;
    public GameObject betDetailsConstant;

    public Button rulesBtn;
    public Button historyBtn;
    public Button reportBtn;

    public Button resultBtn;
    public Button detailsBtn;

    /// <summary>
    /// PressedSprite marks the active tab button and NormalSprite the others. Each handler sets
    /// these itself, button by button, rather than through one shared routine.
    /// </summary>
    public Sprite PressedSprite;
    public Sprite NormalSprite;
    /// <summary>
    /// This is a highlight image moved onto the active tab button. OnRulesPressed and
    /// OnResultPressed check it for null, but several other handlers use it without a check.
    /// </summary>
    public Image buttonBG;
    public GameObject historyLoadingPanel;
    public GameObject resultLoadingPanel;
    /// <summary>
    /// Holds the ticket id of the last clicked history row, as the row's GameObject name.
    /// DetailsPressed, ClaimTicket and DeleteTicket pass it to int.Parse, so it must stay a plain
    /// number.
    /// </summary>
    public string selectedTicket;
    public static string serverUrl = "http://203.0.113.10:8088"; // the ticket server that the URLs below are built on

    /// <summary>
    /// When true, PopulateGameHistory lists every ticket in the response. When false, it lists only
    /// current-spin tickets and winning tickets that are neither claimed nor cancelled. Start sets
    /// it to true.
    /// </summary>
    public bool showAllHistory;
    /// <summary>
    /// Raw text of the most recent HTTP response. loadData and loadResult both overwrite it.
    /// </summary>
    string data;
    private int totalPlay;
    private int totalWin;
    private int totalEndpoint;
    public Text totalPlayTxt;
    public Text totalWinTxt;
    public Text totalEndpointTxt;


    public Text playTotalT;
    public Text wonTotalT;
    public Text endPTotalT;
    public Text commTotalTxt;

    /// <summary>
    /// Running totals written to the four total labels at the end of PopulateGameHistory. They are
    /// reset at the start of every populate, so reloading the list does not add to old sums.
    /// </summary>
    int playTotal;
    int wonTotal;
    int endPTotal;
    double commTotal = 0.0f;

    /// <summary>
    /// Ticket id that DeleteTicket sends. It is parsed from the matching history entry just before
    /// the request is built.
    /// </summary>
    long ticketID;

    /// <summary>
    /// Sprites looked up by name in JJResultProcess. Each needs a name made of a rank letter and a
    /// suit letter, such as "QD", to be found.
    /// </summary>
    public Sprite[] resultImages;

   
    // Use this for initialization
    void Start()
    {
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.TRIPLE_CHANCE:
                OnHistoryPressed();

                break;

            case UIManager.GameType.GameS2W:
            case UIManager.GameType.GameJJ:
                OnRulesPressed();
                break;
            case UIManager.GameType.DOUBLE_CHANCE:
                OnHistoryPressed();
                

                break;
            case UIManager.GameType.RT1:
            case UIManager.GameType.RT2:
            case UIManager.GameType.RT3:
                OnRulesPressed();
                break;
            default:
                break;
        }
        // The flag is set after the history request has started. The rows are built later, when
        // loadData sees the request finish, and PopulateGameHistory reads the flag at that point,
        // so the first list normally shows every ticket.
        showAllHistory = true;
    }

    /// <summary>
    /// Hides the whole panel. Nothing is fetched or cleared here, so rows from an earlier load stay
    /// in the containers until the next populate.
    /// </summary>
    public void Init()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the rules tab and makes it the only highlighted button. The report button is made
    /// interactable again, since other paths may have changed it. The CHIPS music cue is played
    /// twice in this method, once before and once after the highlight is moved.
    /// </summary>
    public void OnRulesPressed()
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
        rulesBtn.GetComponent<Image>().sprite = PressedSprite;
        reportBtn.GetComponent<Image>().sprite = NormalSprite;
        reportBtn.interactable = true;

        historyBtn.GetComponent<Image>().sprite = NormalSprite;
        resultBtn.GetComponent<Image>().sprite = NormalSprite;
        // buttonBG is optional in this handler. Without it, only the sprite swap shows the active
        // tab.
        if(buttonBG != null)
        {
            buttonBG.transform.position = rulesBtn.transform.position;
        }
            AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
        gameObject.SetActive(true);
        TabsActivate(true, false, false, false, false);

    }
    /// <summary>
    /// Single place that turns the tab content objects on or off. The flags are in the order rules,
    /// history, paycheck, result, report. The order differs from the order of the SetActive calls,
    /// so callers must match the parameter names. payCheckTab may be unassigned for games that have
    /// no pay check tab, and betDetailsTab is never touched here.
    /// </summary>
    private void TabsActivate(bool rules, bool his, bool pay, bool result, bool report)
    {
        rulesTab.SetActive(rules);
        historyTab.SetActive(his);
        resultTab.SetActive(result);
        reportTab.SetActive(report);
        if (payCheckTab != null)
        {
            payCheckTab.SetActive(pay);
        }
    }
    /// <summary>
    /// Only TRIPLE_CHANCE and DOUBLE_CHANCE reset the button sprites and make the panel visible.
    /// For any other game type, only the tab flags change, so the panel stays hidden if it already
    /// was.
    /// </summary>
    public void OnPayCheckPressed()
    {
        switch (UIManager.Instance.gameType)
        {
            case  UIManager.GameType.TRIPLE_CHANCE :
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                gameObject.SetActive(true);
                break;
        case UIManager.GameType.DOUBLE_CHANCE:
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                gameObject.SetActive(true);
                break;

            default:
                break;
        }
        // The pay check tab is switched on only when payCheckTab is assigned, because TabsActivate
        // skips a null reference.
        TabsActivate(false, false, true, false, false);

    }

    /// <summary>
    /// Returns the response body once the request has finished, and the literal "not loaded"
    /// otherwise. loadData and loadResult call it only after their wait loop has seen isDone, so in
    /// this class it returns the body.
    /// </summary>
    private string jsonData(WWW www)
    {
        if (www.isDone)
            return www.text;
        else
            return "not loaded";
    }

    /// <summary>
    /// Switches to the report tab and passes the work to the Report component on reportTab. That
    /// component must be on the same GameObject, or GetComponent returns null and the call throws.
    /// No sound is played and buttonBG is not moved here.
    /// </summary>
    public void OnReportPressed(){

        TabsActivate(false, false, false, false, true);

        rulesBtn.GetComponent<Image>().sprite = NormalSprite;
        historyBtn.GetComponent<Image>().sprite = NormalSprite;
        resultBtn.GetComponent<Image>().sprite = NormalSprite;
        reportBtn.GetComponent<Image>().sprite = PressedSprite;
        reportTab.GetComponent<Report>().OnReportPressed();

    }

    /// <summary>
    /// Coroutine that waits for a history request, turns each JSON ticket into a GameHistory entry
    /// and then redraws the list. On a request error it only hides the loading panel and stops.
    /// gameHistoryList keeps its old contents in that case, so claims and details still act on the
    /// previous data.
    /// </summary>
    IEnumerator loadData(WWW www)
    {
        Debug.Log(www.url);
        // Polls once per frame until the request completes. Nothing ends the wait if the request
        // never finishes, so the loading panel would stay up.
        while (!www.isDone)
        {
            yield return null;
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            www.Dispose();
            historyLoadingPanel.SetActive(false);
            yield break;
        }
        data = jsonData(www);
        www.Dispose();

        JsonData load = JsonMapper.ToObject(data);
        // The shared list is cleared only after a successful response. It is fully replaced, not
        // merged, so any ticket missing from this response is gone for the claim and delete
        // handlers too.
        GameController.Instance.gameHistoryList.Clear();

        // Each element must be a ticket object with all of these keys. A missing key or a value of
        // another JSON type makes the cast throw, which stops the coroutine partway through, after
        // the list has already been cleared.
        for (int i = 0; i < load.Count; i++)
        {
            int ticketId = (int)load[i]["ticketId"];
            int playedChips = (int)load[i]["playedChips"];
            int winChips = (int)load[i]["winChips"];
            bool claimed = (bool)load[i]["claimed"];
            int gameId = (int)load[i]["gameId"];
            double comm = (double)load[i]["stokezPoints"];
            string LuckyNo = (string)load[i]["luckyNo"];
            int bonusSpinVal = (int)load[i]["bonusSpinVal"];
            string SpinTime = (string)load[i]["spinTime"];
            string ticketTime = (string)load[i]["ticketTime"];
            bool canceled = (bool)load[i]["cancelled"];

            List<Bets> betS = new List<Bets>();
            List<Bets> betD = new List<Bets>();
            List<Bets> betT = new List<Bets>();

            // Builds the displayed game id by putting a game code into the middle of the numeric
            // gameId. Integer halving rounds down, so for odd lengths the first part is shorter.
            // For example, 12345 becomes "12" + "TC" + "345" = "12TC345" under TRIPLE_CHANCE.
            // Types not listed keep the bare digits.
            string id = gameId.ToString();
            int length = id.Length / 2;
            string part1 = id.Substring(0, length);
            string part2 = id.Substring(length, id.Length - length);
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:
                    id = part1 + "TC" + part2;
                    break;
                case UIManager.GameType.GameS2W:
                case UIManager.GameType.GameS2W2:
                    id = part1 + "SW" + part2;
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    id = part1 + "DC" + part2;
                    break;
                case UIManager.GameType.GameJJ:
                    id = part1 + "JJ" + part2;
                    break;
                case UIManager.GameType.RT1:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT3:
                    id = part1 + "RT" + part2;
                    break;
                // The LC12 branch recomputes the same split as above, so it gives the same halves
                // as the other branches.
                case UIManager.GameType.LC12:
                    length = id.Length / 2;
                    part1 = id.Substring(0, length);
                    part2 = id.Substring(length, id.Length - length);
                    id = part1 + "LC" + part2;
                    break;
                default:
                    break;
            }


            // Sorts each bet by the length of its seat string into three lists: one character, two
            // characters and three characters. A seat of any other length is dropped from the
            // detail view, although it is still counted in playedChips from the server.
            for (int k = 0; k < load[i]["bets"].Count; k++)
            {
                string seatNo = (string)load[i]["bets"][k]["seatNo"];
                int chips = (int)load[i]["bets"][k]["chips"];
                int prize = (int)load[i]["bets"][k]["prize"];
                Bets bets = new Bets(seatNo, chips, prize);
                if (seatNo.Length == 1)
                {
                    betS.Add(bets);
                }
                else if (seatNo.Length == 2)
                {
                    betD.Add(bets);
                }
                else if (seatNo.Length == 3)
                {
                    betT.Add(bets);
                }
            }

            // The sort works in place, so betS, betD and betT are passed to GameHistory already
            // ordered by numeric seat value.
            sort(betS);
            sort(betD);
            sort(betT);
            List<GroupBets> groupBets = new List<GroupBets>();
            // Group bets are kept in server order with no sorting. Their prize is read as a
            // double, while single bets read prize as an int.
            for (int m = 0; m < load[i]["groupBets"].Count; m++)
            {
                string group = (string)load[i]["groupBets"][m]["group"];
                string seatNo = (string)load[i]["groupBets"][m]["seatNo"];
                int chips = (int)load[i]["groupBets"][m]["chips"];
                double prize = (double)load[i]["groupBets"][m]["prize"];
                groupBets.Add(new GroupBets(group, seatNo, chips, prize));
            }

            // The formatted id, not the raw number, is stored as the entry's gameId. Later
            // comparisons with GameController.spinID work only if spinID is in the same form.
            GameController.Instance.gameHistoryList.Add(new GameHistory(id, playedChips, winChips, claimed, ticketId, betS, betD, betT, LuckyNo, bonusSpinVal, SpinTime, ticketTime, canceled, comm,groupBets));



        }

        // Redraws only after every ticket has been added, so the list and the totals show the
        // complete response.
        PrepareGameHistory();

    }

    /// <summary>
    /// Bubble sort by numeric seat value, done in place. The same list is returned for convenience.
    /// On each outer pass the largest remaining value moves to the end, so the inner bound shrinks
    /// by one. Seats are compared as numbers, so "09" sorts before "10". For example, "7", "2", "5"
    /// becomes "2", "5", "7". A seat string that is not a number makes int.Parse throw. An empty or
    /// one-item list is returned unchanged.
    /// </summary>
    public List<Bets> sort(List<Bets> bets)
    {
        Bets temp;
        for (int i = 1; i <= bets.Count; i++)
        {
            for (int j = 0; j < bets.Count - i; j++)
            {
                int numI = int.Parse(bets[j].seatNo);
                int numIplus = int.Parse(bets[j + 1].seatNo);
                if (numI > numIplus)
                {
                    temp = bets[j];
                    bets[j] = bets[j + 1];
                    bets[j + 1] = temp;
                }
            }
        }
        return bets;
    }

    public void OnHistoryPressed()
    {
        // Builds the milliseconds from the epoch to today's local midnight. Both DateTime values
        // have an unspecified kind, so no time-zone conversion is applied. For example, two days
        // after the epoch gives 2 × 86,400,000 = 172800000.
        System.DateTime epochStart = new System.DateTime(1970, 1, 1);
        System.DateTime today = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
        System.TimeSpan sinceEpoch = today - epochStart;

        // The "####" custom format prints the value as whole digits with no separators. fromDate
        // and toDate are always the same day here, so this handler always asks for today's
        // tickets.
        string fromDate = sinceEpoch.TotalMilliseconds.ToString("####");
        String toDate = sinceEpoch.TotalMilliseconds.ToString("####");

        // A value of zero would format as an empty string under "####". These checks cover that
        // case, and they apply the same format again.
        if (fromDate == "")
        { 

            fromDate = String.Format("{0:####}", sinceEpoch.TotalMilliseconds);

        }
        if (toDate == "")
        {
            toDate = String.Format("{0:####}", sinceEpoch.TotalMilliseconds);

        }
        
        Debug.Log(fromDate +" "+ toDate);
       
        // Sent as an extra query value alongside the dates. It is the same midnight number used
        // for fromDate and toDate.
        String time = sinceEpoch.TotalMilliseconds.ToString("####");
        
        reportBtn.interactable = true;
        // Each game type asks for a different game name, and RT1, RT2 and RT3 all ask for RT1.
        // Only TRIPLE_CHANCE, GameS2W and DOUBLE_CHANCE show historyLoadingPanel before the
        // request. PopulateGameHistory hides that panel for every type when it finishes.
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.TRIPLE_CHANCE:
                historyLoadingPanel.SetActive(true);


                string url = serverUrl + "/gamedata/printerGameResultREST/index?username=" + GameController.Instance.userName + "&gameName=TC1&fromDate=" + fromDate + "&toDate="+ toDate + "&time="+time;
                Debug.Log(url);

                // The request runs as a coroutine on this MonoBehaviour. If the panel object is
                // deactivated before the response arrives, Unity stops the coroutine and the list
                // is not refreshed.
                StartCoroutine(loadData(new WWW(url)));


                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;

                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                buttonBG.transform.position = historyBtn.transform.position;
                AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                gameObject.SetActive(true);
                break;

            case UIManager.GameType.GameS2W:
                historyLoadingPanel.SetActive(true);

                string stw1 = serverUrl + "/gamedata/printerGameResultREST/index?username=" + GameController.Instance.userName + "&gameName=STW1&fromDate="+fromDate+"&toDate=" +toDate+"&time="+time;
                Debug.Log(stw1);
                StartCoroutine(loadData(new WWW(stw1)));

                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                buttonBG.transform.position = historyBtn.transform.position;
                gameObject.SetActive(true);
                break;
            case UIManager.GameType.DOUBLE_CHANCE:
                historyLoadingPanel.SetActive(true);

                string dc1 = serverUrl + "/gamedata/printerGameResultREST/index?username=" + GameController.Instance.userName + "&gameName=DC1&fromDate=" + fromDate + "&toDate=" + toDate + "&time=" + time;
                Debug.Log(dc1);
                StartCoroutine(loadData(new WWW(dc1)));

                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                
                AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                gameObject.SetActive(true);
                break;

            case UIManager.GameType.GameJJ:
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                gameObject.SetActive(true);
                string jj1 = serverUrl + "/gamedata/printerGameResultREST/index?username=" + GameController.Instance.userName + "&gameName=JJ1&fromDate=" + fromDate + "&toDate=" + toDate + "&time=" + time;
                Debug.Log(jj1);
                StartCoroutine(loadData(new WWW(jj1)));

                break;
            case UIManager.GameType.RT1:
            case UIManager.GameType.RT2:
            case UIManager.GameType.RT3:
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                gameObject.SetActive(true);

                rulesTab.SetActive(false);
                historyTab.SetActive(true);

                string rt1 = serverUrl + "/gamedata/printerGameResultREST/index?username=" + GameController.Instance.userName + "&gameName=RT1&fromDate=" + fromDate + "&toDate=" + toDate + "&time=" + time;
                Debug.Log(rt1);
                StartCoroutine(loadData(new WWW(rt1)));
                break;
                
        // GameS2W2 and LC12 build their query with a "game" key where the cases above use
        // "gameName". The server receives whichever key is written here.
        case UIManager.GameType.GameS2W2:
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                gameObject.SetActive(true);

                rulesTab.SetActive(false);
                historyTab.SetActive(true);
                resultTab.SetActive(false);
                reportTab.SetActive(false);
           
                StartCoroutine(loadData(new WWW(serverUrl + "/gamedata/printerGameResultREST/index?username=" + GameController.Instance.userName + "&game=STW2&fromDate="+ fromDate + "&toDate=" + toDate + "&time=" + time)));
                break;

            case UIManager.GameType.LC12:
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                gameObject.SetActive(true);

                rulesTab.SetActive(false);
                historyTab.SetActive(true);
                resultTab.SetActive(false);
                reportTab.SetActive(false);

                StartCoroutine(loadData(new WWW(serverUrl + "/gamedata/printerGameResultREST/index?username=" + GameController.Instance.userName + "&game=LC12_1&fromDate="+ fromDate + "&toDate=" + toDate + "&time=" + time)));
                break;
            default:
                break;
        }
        // Runs for every game type after the switch and overrides any tab settings made inside it.
        // As a result, the history tab is always the one left visible. A game type with no case
        // only switches tabs and sends no request.
        TabsActivate(false, true, false, false, false);
    }

    /// <summary>
    /// Reloads data for a date range chosen on the calendars. With history true, it reloads the
    /// ticket list from the two history calendars. With false, it reloads one day of draw results
    /// from resultCalendar. The calendars' date strings go into the URL exactly as stored, so their
    /// format is whatever the server expects.
    /// </summary>
    public void viewResultPressed(bool history)
    {
        String url = "";
        if (history)
        {
            historyLoadingPanel.SetActive(true);
            // Hides the first child of each calendar before the request, so the pickers close
            // while the list reloads.
            gameHistory1.transform.GetChild(0).gameObject.SetActive(false);
            gameHistory2.transform.GetChild(0).gameObject.SetActive(false);

            string datefrom = gameHistory1.date;
            string dateto = gameHistory2.date;
            System.DateTime epochStart = new System.DateTime(1970, 1, 1);
            // Today's midnight in milliseconds, computed as in OnHistoryPressed. It is sent only
            // as the time value, while the dates come from the calendars.
            System.TimeSpan sinceEpoch = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day) - epochStart;

            String time = sinceEpoch.TotalMilliseconds.ToString("####");
           
            String restUrl = serverUrl + "/gamedata/printerGameResultREST/";
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.LC12:
                    url = serverUrl + "/gamedata/printerGameResultREST/index?username=" + GameController.Instance.userName + "&game=LC12_1&fromDate=" + datefrom + "&toDate=" + dateto + "&time=" + time;
                    break;
                case UIManager.GameType.GameS2W2:
                    url = restUrl + "index?username=" + GameController.Instance.userName + "&game=STW2&fromDate=" + datefrom + "&toDate=" + dateto + "&time=" + time;
                    break;
				case UIManager.GameType.RT1:
				case UIManager.GameType.RT2:
				case UIManager.GameType.RT3:
                    url = restUrl + "index?username=" + GameController.Instance.userName + "&game=RT1&fromDate=" + datefrom + "&toDate=" + dateto + "&time=" + time;
                    break;
                // TRIPLE_CHANCE shares the default branch, so any game type not listed asks for
                // TC1 history.
                case UIManager.GameType.TRIPLE_CHANCE:
                default:
                    url = restUrl + "index?username=" + GameController.Instance.userName + "&game=TC1&fromDate="+ datefrom + "&toDate="+dateto+"&time="+time;
                    break;
                case UIManager.GameType.GameS2W:
                    url = restUrl + "index?username=" + GameController.Instance.userName + "&game=STW1&fromDate="+ datefrom + "&toDate="+dateto+"&time="+time;

                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    url = restUrl + "index?username=" + GameController.Instance.userName + "&game=DC1&fromDate=" + datefrom + "&toDate=" + dateto + "&time="+time;
                    break;
                case UIManager.GameType.GameJJ:
                    url = restUrl + "index?username=" + GameController.Instance.userName + "&game=JJ1&fromDate=" + datefrom + "&toDate=" + dateto + "&time=" + time;
                    break;
            }


            StartCoroutine(loadData(new WWW(url)));

        }
        else {
           

            // The result tab uses one calendar, so fromDate and toDate are the same day.
            resultLoadingPanel.SetActive(true);
            String date = resultCalendar.date;
            resultCalendar.transform.GetChild(0).gameObject.SetActive(false);
            
            // Unlike the history path, the result path sends the current UTC time as a "yyyy-MM-dd
            // HH:mm:ss.fff" string formatted with the invariant culture. The output therefore does
            // not change with the device's regional settings.
            DateTime timeUtc = DateTime.UtcNow;
            string time = timeUtc.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                      

            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:
                    url = serverUrl + "/gamedata/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=TC1&fromDate=" + date + "&toDate=" + date + "&time="+time;
                    break;
                case UIManager.GameType.GameS2W:
                    url = serverUrl + "/gamedata/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=STW1&fromDate=" + date + "&toDate=" + date + "&time="+time;
                    break;
                case UIManager.GameType.GameS2W2:
                    url = serverUrl + "/gamedata/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=STW2&fromDate=" + date + "&toDate=" + date + "&time="+time;
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    url = serverUrl + "/gamedata/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=DC1&fromDate=" + date + "&toDate=" + date + "&time="+time;
                    break;
                case UIManager.GameType.GameJJ:
                    url = serverUrl + "/gamedata/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=JJ1&fromDate=" + date + "&toDate=" + date + "&time="+time;
                    break;
                case UIManager.GameType.LC12:
                    url = serverUrl + "/gamedata/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=LC12_1&fromDate=" + date + "&toDate=" + date + "&time=" + time;
                    break;
                case UIManager.GameType.RT1:
                case UIManager.GameType.RT2:
                case UIManager.GameType.RT3:
                    url = serverUrl + "/gamedata/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=RT1&fromDate=" + date + "&toDate=" + date + "&time=" + time;
                    break;
                // A game type not listed leaves url as the empty string it started with.
                default:
                    break;
            }

            StartCoroutine(loadResult(new WWW(url)));
        }
    }

    /// <summary>
    /// Coroutine that waits for a result request and builds the result rows. On an error it hides
    /// the result loading panel and stops, leaving the previous rows in place. The resulthistory
    /// list is cleared only after a successful response.
    /// </summary>
    IEnumerator loadResult(WWW www)
    {
        while (!www.isDone)
        {
            yield return null;
        }
        Debug.Log(www.url);

        if (!string.IsNullOrEmpty(www.error))
        {
            www.Dispose();
            resultLoadingPanel.SetActive(false);
            yield break;
        }
        resulthistory.Clear();

        data = jsonData(www);
        www.Dispose();

        JsonData load = JsonMapper.ToObject(data);


        for (int i = 0; i < load.Count; i++)
        {
            // Each draw needs spinTime, luckyNo and bonusSpinVal. A missing key or a value of
            // another JSON type makes the cast throw and ends the coroutine, with the loading
            // panel still showing.
            string time = (string)load[i]["spinTime"];
            String luckyNo = (string)load[i]["luckyNo"];
            int bonus = (int)load[i]["bonusSpinVal"];
            String multiplier = "";
            // Turns the bonus value into a label: 1 becomes "N" and any other value becomes that
            // number plus "X". For example, 3 becomes "3X". Zero would show as "0X".
            if (bonus == 1)
            {
                multiplier = "N";
            }
            else
            {
                multiplier = bonus + "X";
            }
            resulthistory.Add(new ResultHistory(time,  luckyNo,multiplier));
        }
        PrepareResultHistory();


    }

    /// <summary>
    /// Opens the result tab and loads the current results without a date. For GameS2W2, the time
    /// value is also left out of the URL. The request starts before the button sprites change, but
    /// the rows appear only in a later frame, after loadResult finishes.
    /// </summary>
    public void OnResultPressed()
    {

        resultLoadingPanel.SetActive(true);
        TabsActivate(false, false, false, true, false);

        String url;
        DateTime timeUtc = DateTime.UtcNow;
        string time = timeUtc.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.RT1:
            case UIManager.GameType.RT2:
            case UIManager.GameType.RT3:
                url = serverUrl + "/gamedata/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=RT1&time="+time;
                break;
            // TRIPLE_CHANCE shares the default branch, so unlisted game types ask for TC1. The
            // default is also the only branch that moves buttonBG here, and it does so without a
            // null check. The checked move after the switch then runs for every type.
            case UIManager.GameType.TRIPLE_CHANCE:
            default:
                buttonBG.transform.position = resultBtn.transform.position;
                url = serverUrl + "/gamedata/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=TC1&time="+time;
                break;
            case UIManager.GameType.GameS2W:
                url = serverUrl + "/gamedata/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=STW1&time="+time;
                break;
            case UIManager.GameType.DOUBLE_CHANCE:
                url = serverUrl + "/gamedata/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=DC1&time="+time;
                break;
            case UIManager.GameType.GameJJ:
                url = serverUrl + "/gamedata/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=JJ1&time="+time;
                break;
            case UIManager.GameType.GameS2W2:
                url = serverUrl + "/gamedata/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=STW2";
                break;
            case UIManager.GameType.LC12:
                url = serverUrl + "/gamedata/printerGameResultREST/listTodayGames?username=" + GameController.Instance.userName + "&game=LC12_1&time="+time;
                break;
        }

        StartCoroutine(loadResult(new WWW(url)));
        reportBtn.interactable = true;
        rulesBtn.GetComponent<Image>().sprite = NormalSprite;
        historyBtn.GetComponent<Image>().sprite = NormalSprite;
        resultBtn.GetComponent<Image>().sprite = PressedSprite;
        reportBtn.GetComponent<Image>().sprite = NormalSprite;

        if(buttonBG != null)
        buttonBG.transform.position = resultBtn.transform.position;


    }

    /// <summary>
    /// Entry point that opens the dialog. The bet details tab is closed first, so an open detail
    /// view does not carry over. TRIPLE_CHANCE and DOUBLE_CHANCE close any open trays through
    /// UIManager before opening history. GameS2W and GameJJ open on rules.
    /// </summary>
    public void OnInfoPressed()
    {
    
        betDetailsTab.SetActive(false);
        reportBtn.interactable = true;
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.TRIPLE_CHANCE:
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                buttonBG.transform.position = historyBtn.transform.position;
                

                UIManager.Instance.CloseActiveTrays();
                gameObject.SetActive(true);

                TabsActivate(false, true, false, false, false);
                OnHistoryPressed(); //AS Per UI calling the history page by default

                break;

            case UIManager.GameType.GameS2W:

                rulesBtn.GetComponent<Image>().sprite = PressedSprite;
                historyBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                buttonBG.transform.position = rulesBtn.transform.position;

                gameObject.SetActive(true);
                TabsActivate(true, false, false, false, false);

                break;

            case UIManager.GameType.GameJJ:

                rulesBtn.GetComponent<Image>().sprite = PressedSprite;
                historyBtn.GetComponent<Image>().sprite = NormalSprite;

                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;

                gameObject.SetActive(true);
                TabsActivate(true, false, false, false, false);

                break;
            case UIManager.GameType.DOUBLE_CHANCE:
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                UIManager.Instance.CloseActiveTrays();
                gameObject.SetActive(true);
                TabsActivate(false, true, false, false, false);


                OnHistoryPressed(); //AS Per UI calling the history page by default

                break;

            // The RT games set only the rules and history tabs directly. The result, report and
            // pay check tabs keep whatever state they had.
            case UIManager.GameType.RT1:
            case UIManager.GameType.RT2:
            case UIManager.GameType.RT3:

                rulesBtn.GetComponent<Image>().sprite = PressedSprite;
                historyBtn.GetComponent<Image>().sprite = NormalSprite;
                gameObject.SetActive(true);
                rulesTab.SetActive(true);
                historyTab.SetActive(false);
                break;

            case UIManager.GameType.GameS2W2:
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                gameObject.SetActive(true);
                // For GameS2W2 and LC12 these tab choices are brief, because OnHistoryPressed ends
                // by activating only the history tab.
                TabsActivate(false, false, true, false, false);
                betDetailsTab.SetActive(false);
                OnHistoryPressed(); //AS Per UI calling the history page by default

                break;
            case UIManager.GameType.LC12:
                rulesBtn.GetComponent<Image>().sprite = NormalSprite;
                historyBtn.GetComponent<Image>().sprite = PressedSprite;
                resultBtn.GetComponent<Image>().sprite = NormalSprite;
                reportBtn.GetComponent<Image>().sprite = NormalSprite;
                gameObject.SetActive(true);
                TabsActivate(false, false, false, false, true);
                betDetailsTab.SetActive(false);
                OnHistoryPressed();
                break;
            default:

                break;
        }

    }

    /// <summary>
    /// Hides the panel and leaves the loaded lists and totals in place, so reopening shows the same
    /// rows until a new load.
    /// </summary>
    public void OnCloseInfoDialog()
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows every bet of the selected ticket as rows in the bet details tab. It does nothing if no
    /// ticket is selected. If the selected id is no longer in gameHistoryList, for example after a
    /// reload without it, the tab is closed again.
    /// </summary>
    public void DetailsPressed() {

        if (!string.IsNullOrEmpty(selectedTicket))
        {
            betDetailsTab.SetActive(true);
            ClearGameHistory(betDetailsConstant);

            int index = 0;

            Vector2 prefabSize = new Vector2(644f, 50f);
            List<GameObject> betDetailsItems = new List<GameObject>();
            List<GameHistory> historyList = GameController.Instance.gameHistoryList;
            GameHistory gameHis = null;
            // Scans the whole list with no early exit, so if an id appears twice, the last
            // matching entry is used.
            foreach (GameHistory x in historyList)
            {
                if (x.ticketId == int.Parse(selectedTicket))
                {
                    gameHis = x;
                   
                }
            }
            if (gameHis == null)
            {
                betDetailsTab.SetActive(false);
                return;
            }
            Debug.Log(gameHis.ticketId + "selected bet");
            // Sets the content height to 50 × (bets + 35 × bets + groups + 35 × groups), which is
            // 50 × 36 per row. For example, 3 bets and 1 group give 50 × (3 + 105 + 1 + 35) =
            // 7200.
            int betCount = gameHis.BetS.Count + gameHis.BetD.Count + gameHis.BetT.Count;
            betDetailsConstant.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(prefabSize.x, (prefabSize.y) * (betCount + (betCount) * 35 + (gameHis.GroupBs.Count + (gameHis.GroupBs.Count * 35))));
            betDetailsConstant.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

            
            // Rows from the three bet lists and the group list share one index counter, so they
            // stack in one column. Each row sits at y = −(index × row height + index × 10 + 20).
            // The x value of 322 is half of the 644 width used above.
            foreach (Bets x in gameHis.BetS)
            {

                GameObject goHistory = Instantiate(BetDetailsItem);
                goHistory.transform.SetParent(betDetailsConstant.transform.GetChild(0).GetChild(0), false);
                // The label prefix is chosen from the seat length again, even though each list
                // already holds one length. A seat of any other length gets no prefix.
                string type = "";
                if (x.seatNo.Length == 1)
                {
                    type = "Single : ";
                }
                else if (x.seatNo.Length == 2)
                {
                    type = "Double : ";

                }
                else if (x.seatNo.Length == 3)
                {
                    type = "Triple :";

                }
                goHistory.transform.GetChild(0).GetComponent<Text>().text = (type + x.seatNo);
                goHistory.transform.GetChild(1).GetComponent<Text>().text = (x.chips.ToString());
                goHistory.transform.GetChild(2).GetComponent<Text>().text = (x.prize.ToString());

                // Rows are named after the seat plus "D", so two bets on the same seat get the
                // same name. Nothing here looks them up by name.
                goHistory.name = (x.seatNo+"D");

                betDetailsItems.Add(goHistory);
                goHistory.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                goHistory.transform.localPosition = new Vector3(322f, -((index) * goHistory.GetComponent<RectTransform>().sizeDelta.y + (index) *10 + 20f), 0.0f);
                index++;
            }
            foreach (Bets x in gameHis.BetD)
            {

                GameObject goHistory = Instantiate(BetDetailsItem);
                goHistory.transform.SetParent(betDetailsConstant.transform.GetChild(0).GetChild(0), false);
                string type = "";
                if (x.seatNo.Length == 1)
                {
                    type = "Single : ";
                }
                else if (x.seatNo.Length == 2)
                {
                    type = "Double : ";

                }
                else if (x.seatNo.Length == 3)
                {
                    type = "Triple :";

                }
                goHistory.transform.GetChild(0).GetComponent<Text>().text = (type + x.seatNo);
                goHistory.transform.GetChild(1).GetComponent<Text>().text = (x.chips.ToString());
                goHistory.transform.GetChild(2).GetComponent<Text>().text = (x.prize.ToString());

                goHistory.name = (x.seatNo + "D");

                betDetailsItems.Add(goHistory);
                goHistory.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                goHistory.transform.localPosition = new Vector3(322f, -((index) * goHistory.GetComponent<RectTransform>().sizeDelta.y + (index) *10 + 20f), 0.0f);
                index++;
            }
            foreach (Bets x in gameHis.BetT)
            {

                GameObject goHistory = Instantiate(BetDetailsItem);
                goHistory.transform.SetParent(betDetailsConstant.transform.GetChild(0).GetChild(0), false);
                string type = "";
                if (x.seatNo.Length == 1)
                {
                    type = "Single : ";
                }
                else if (x.seatNo.Length == 2)
                {
                    type = "Double : ";

                }
                else if (x.seatNo.Length == 3)
                {
                    type = "Triple :";

                }
                goHistory.transform.GetChild(0).GetComponent<Text>().text = (type + x.seatNo);
                goHistory.transform.GetChild(1).GetComponent<Text>().text = (x.chips.ToString());
                goHistory.transform.GetChild(2).GetComponent<Text>().text = (x.prize.ToString());

                goHistory.name = (x.seatNo + "D");

                betDetailsItems.Add(goHistory);
                goHistory.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                goHistory.transform.localPosition = new Vector3(322f, -((index) * goHistory.GetComponent<RectTransform>().sizeDelta.y + (index) *10 + 20f), 0.0f);
                index++;
            }

            // The layout of a group bet row depends on the game type. LC12 shows an icon, a
            // one-based position from GameLC12, the chips and the prize across children 0 to 3.
            // GameJJ shows an icon, the chips and the prize across children 0 to 2. Other types
            // leave the copied prefab's texts as they are.
            foreach (GroupBets x in gameHis.GroupBs)
            {
                GameObject goHistory = Instantiate(BetDetailsItem);

                goHistory.transform.SetParent(betDetailsConstant.transform.GetChild(0).GetChild(0), false);

                switch (UIManager.Instance.gameType)
                {
                    case UIManager.GameType.LC12:

                        goHistory.transform.GetChild(0).GetComponent<Image>().sprite = LC12ResultProcess(x.seatNo);
                        // Requires UIManager.Instance.game to carry a GameLC12 component, and the
                        // value shown is one more than the index getCurrentIndex returns.
                        goHistory.transform.GetChild(1).GetComponent<Text>().text = (UIManager.Instance.game.GetComponent<GameLC12>().getCurrentIndex(x.seatNo) + 1).ToString();
                        goHistory.transform.GetChild(2).GetComponent<Text>().text = (x.chips.ToString());
                        goHistory.transform.GetChild(3).GetComponent<Text>().text = (x.prize.ToString());
                        break;
                    case UIManager.GameType.GameJJ:

                        goHistory.transform.GetChild(0).GetComponent<Image>().sprite = JJResultProcess(x.seatNo);
                        goHistory.transform.GetChild(1).GetComponent<Text>().text = (x.chips.ToString());

                        goHistory.transform.GetChild(2).GetComponent<Text>().text = (x.prize.ToString());

                        break;
                    default:
                        break;
                }
                goHistory.name = (x.seatNo + "D");

                betDetailsItems.Add(goHistory);
                goHistory.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                goHistory.transform.localPosition = new Vector3(322f, -((index) * goHistory.GetComponent<RectTransform>().sizeDelta.y + (index) * 10 + 20f), 0.0f);
                index++;
            }
        }
    }

    /// <summary>
    /// Builds one payslip slot per seat key in GameController.seatBetDict. The amount is times bet
    /// × betPriceMap[key length]. For example, key "45" bet 3 times with a two-character price of
    /// 10 gives 30. Slots are grouped by key length 1, 2 or 3, and any other length is skipped.
    /// </summary>
    private void PreparePayslip()
    {

        LinkedList<PayslipSlot> singlesList = new LinkedList<PayslipSlot>();
        LinkedList<PayslipSlot> doublesList = new LinkedList<PayslipSlot>();
        LinkedList<PayslipSlot> triplesList = new LinkedList<PayslipSlot>();

		GameController gci = GameController.Instance;
        Dictionary<string, int> seatBetDict = gci.seatBetDict;
        foreach(string key in seatBetDict.Keys)
        {
            int timesBet = seatBetDict[key];
            // betPriceMap is indexed by the seat string's length. A key whose length has no price
            // entry throws.
            int betAmount = gci.betPriceMap[key.Length];
            PayslipSlot ps = new PayslipSlot (key, timesBet, timesBet * betAmount);
            switch (key.Length) 
            {
                case 1:
                    singlesList.AddLast(ps);
                    break;
                case 2:
                    doublesList.AddLast(ps);
                    break;
                case 3:
                    triplesList.AddLast(ps);
                    break;
                default:
                    break;

            }
        }    

        singlesList.OrderBy(p=>Convert.ToInt32(p.seat)).ToList();
        doublesList.OrderBy(p=>Convert.ToInt32(p.seat)).ToList();
        triplesList.OrderBy(p=>Convert.ToInt32(p.seat)).ToList();

    }


    /// <summary>
    /// Destroys every row under the container's content object. Unity's Destroy takes effect at the
    /// end of the frame, so rows added in the same frame are placed by their own index counter, not
    /// by the child count.
    /// </summary>
    void ClearPayslip(GameObject payslipContainer)
    {
        foreach (Transform child in payslipContainer.transform.GetChild(0).GetChild(0))
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Clears the old result rows first, so a reload never duplicates them.
    /// </summary>
    void PrepareResultHistory()
    {
        ClearResultHistory(resultCont);
        PopulateResultHistory(resulthistory);

    }

    void ClearResultHistory(GameObject resultConstant)
    {
        foreach (Transform child in resultConstant.transform.GetChild(0).GetChild(0))
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Passes a copy of the shared list made with ToList, so any change to gameHistoryList during
    /// population does not affect the loop.
    /// </summary>
    void PrepareGameHistory()
    {
        ClearGameHistory(gameHistoryCont);
        PopulateGameHistory(GameController.Instance.gameHistoryList.ToList<GameHistory>());

    }

    void ClearGameHistory(GameObject gameHistoryContainer)
    {
        foreach (Transform child in gameHistoryContainer.transform.GetChild(0).GetChild(0))
        {
            Destroy(child.gameObject);
        }
    }



    public void PopulatePaySlip()
    {


    }

    /// <summary>
    /// Creates one row per visible ticket, sets each row's status text and colour, and sums the
    /// totals. For GameJJ and LC12 it draws the result as an icon, and for the other types as text.
    /// Tickets whose gameId equals the current spinID have blank won, end-point and result fields
    /// and are left out of every total. Only cancelled tickets in that case show a status.
    /// </summary>
    void PopulateGameHistory(List<GameHistory> gameHistoryList)
    {


        int index = 0, endpoint = 0;
        playTotal = 0;
        wonTotal = 0;
        endPTotal = 0;
        commTotal = 0.0f;
        // An empty list disables all four history buttons. The list is not empty when the response
        // had entries, even if the filter below shows none of them.
        if (gameHistoryList.Count == 0)
        {
            allClaimButtonGH.interactable = false;
             claimButtonGH.interactable = false;
             detailsButtonGH.interactable = false;
             cancelButtonGH.interactable = false;
        }
            // Content height is 85 times the ticket count, with no room for the 10-unit gaps
            // between rows. It is also based on the full list, not on the rows that pass the
            // filter.
            Vector2 prefabSize = new Vector2(1575, 85);
        Debug.Log("count: "+gameHistoryList.Count);
        gameHistoryCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(prefabSize.x, (prefabSize.y) * (gameHistoryList.Count));
        gameHistoryCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        GameController gci = GameController.Instance;
        // Claim-all starts disabled and is enabled only when some row ends up PENDING. Details,
        // claim and cancel are enabled whenever the list has entries.
        allClaimButtonGH.interactable = false;
        detailsButtonGH.interactable = false;
        if(gameHistoryList.Count > 0)
        {
            detailsButtonGH.interactable = true;
            claimButtonGH.interactable = true;
            cancelButtonGH.interactable = true;
        }
        foreach (GameHistory x in gameHistoryList)
        {
            // && binds tighter than ||. A ticket is listed if it belongs to the current spin and
            // is not cancelled, or if it is an unclaimed, uncancelled winner, or whenever
            // showAllHistory is true.
            if (x.gameId == Aptitude.GameController.Instance.spinID && !x.cancelled || (!x.claimed && !x.cancelled && x.winChips != 0) || showAllHistory)
            {
                GameObject goHistory = Instantiate(gameHistoryPrefab);
                goHistory.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), false);

                goHistory.transform.Find("TicketID").GetComponent<Text>().text = x.ticketId.ToString();
                goHistory.transform.Find("BetTxt").GetComponent<Text>().text = x.playedChips.ToString();
                switch (UIManager.Instance.gameType)
                {
                    case UIManager.GameType.TRIPLE_CHANCE:
                        goHistory.transform.Find("GameIdTxt").GetComponent<Text>().text = (x.gameId);
                        // The current-spin check compares the formatted id built in loadData, such
                        // as "12TC345", with spinID.
                        if ((x.gameId == gci.spinID))
                        {

                            goHistory.transform.Find("WonTxt").GetComponent<Text>().text = ("");
                            goHistory.transform.Find("EndPTxt").GetComponent<Text>().text = ("");
                            if (x.cancelled)
                            {
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("CANCELLED");
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }
                            else
                            {
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("");
                            }
                            goHistory.transform.Find("ResultTxt").GetComponent<Text>().text = ("");
                            goHistory.transform.Find("DrawTimeTxt").GetComponent<Text>().text = (x.DrawTime);

                        }
                        else
                        {
                            // A settled ticket adds its played chips and commission only if it was
                            // not cancelled. The end point is played minus won. For example, 100
                            // played and 40 won gives 60. A cancelled ticket shows 0 and adds
                            // nothing.
                            goHistory.transform.Find("WonTxt").GetComponent<Text>().text = (x.winChips.ToString());
                            if (!x.cancelled)
                            {
                                playTotal += x.playedChips;
                                commTotal += x.comm;
                                goHistory.transform.Find("CommTxt").GetComponent<Text>().text = ((x.comm).ToString());

                            }
                            if (x.winChips > 0 && !x.cancelled)
                            {
                                wonTotal += x.winChips;
                            }
                            if (!x.cancelled)
                            {
                                endpoint = (x.playedChips - x.winChips);

                                endPTotal += endpoint;
                                Debug.Log(endpoint + " " + endPTotal);
                                goHistory.transform.Find("EndPTxt").GetComponent<Text>().text = (endpoint.ToString());
                                // Status priority: a ticket with no win shows NO WIN even if it is
                                // marked claimed. A winner shows DONE once claimed and PENDING
                                // otherwise. Only PENDING enables the claim-all button.
                                if (x.winChips == 0)
                                {
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("NO WIN");
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.yellow;
                                }
                                else if (x.claimed)
                                {
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("DONE");
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.green;
                                }

                                else
                                {
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("PENDING");
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.blue;
                                    allClaimButtonGH.interactable = true;
                                }



                            }
                            else
                            {
                                goHistory.transform.Find("EndPTxt").GetComponent<Text>().text = ("0");
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("CANCELLED");
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }
                            // A bonus value of 1 is shown as "-N" after the lucky number, and any
                            // other value as "-<value>X". For example, "27" with a bonus of 2
                            // shows "27 -2X".
                            if (x.bonusSpinVal == 1)
                            { 
                            goHistory.transform.Find("ResultTxt").GetComponent<Text>().text = (x.luckyNo + " -N");
                            }
                            else
                            {
                                goHistory.transform.Find("ResultTxt").GetComponent<Text>().text = (x.luckyNo + " -" + x.bonusSpinVal + "X");
                            }
                            goHistory.transform.Find("DrawTimeTxt").GetComponent<Text>().text = (x.DrawTime);

                        }
                        break;
                    case UIManager.GameType.DOUBLE_CHANCE:
                        goHistory.transform.Find("GameIdTxt").GetComponent<Text>().text = (x.gameId);
                        if ((x.gameId == gci.spinID))
                        {
                            goHistory.transform.Find("WonTxt").GetComponent<Text>().text = ("");
                            goHistory.transform.Find("EndPTxt").GetComponent<Text>().text = ("");
                            if (x.cancelled)
                            {
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("CANCELLED");
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }
                            else
                            {
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("");
                            }
                            goHistory.transform.Find("ResultTxt").GetComponent<Text>().text = ("");
                            goHistory.transform.Find("DrawTimeTxt").GetComponent<Text>().text = (x.DrawTime);

                        }
                        else
                        {
                            goHistory.transform.Find("WonTxt").GetComponent<Text>().text = (x.winChips.ToString());
                            if (!x.cancelled)
                            {
                                playTotal += x.playedChips;
                                commTotal += x.comm;
                                goHistory.transform.Find("CommTxt").GetComponent<Text>().text = ((x.comm).ToString());
                            }
                            if (x.winChips > 0 && !x.cancelled)
                            {
                                wonTotal += x.winChips;
                            }
                            if (!x.cancelled)
                            {
                                endpoint = (x.playedChips - x.winChips);

                                endPTotal += endpoint;
                                Debug.Log(endpoint + " " + endPTotal);
                                goHistory.transform.Find("EndPTxt").GetComponent<Text>().text = (endpoint.ToString());
                                if (x.winChips == 0)
                                {
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("NO WIN");
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.yellow;
                                }
                                else if (x.claimed)
                                {
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("DONE");
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.green;
                                }

                                else
                                {
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("PENDING");
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.blue;
                                    allClaimButtonGH.interactable = true;
                                }



                            }
                            else
                            {
                                goHistory.transform.Find("EndPTxt").GetComponent<Text>().text = ("0");
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("CANCELLED");
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }
                            if (x.bonusSpinVal == 1)
                            {
                                goHistory.transform.Find("ResultTxt").GetComponent<Text>().text = (x.luckyNo + " -N");
                            }
                            else
                            {
                                goHistory.transform.Find("ResultTxt").GetComponent<Text>().text = (x.luckyNo + " -" + x.bonusSpinVal + "X");
                            }
                            goHistory.transform.Find("DrawTimeTxt").GetComponent<Text>().text = (x.DrawTime);

                        }
                        break;

                    // The GameS2W branches add no commission to commTotal and write no CommTxt, so
                    // commission stays out of the totals for these games. Their current-spin rows
                    // also leave the draw time blank.
                    case UIManager.GameType.GameS2W2:
                    case UIManager.GameType.GameS2W:
                        goHistory.transform.Find("GameIdTxt").GetComponent<Text>().text = (x.gameId);
                        if ((x.gameId == gci.spinID))
                        {
                            goHistory.transform.Find("WonTxt").GetComponent<Text>().text = ("");
                            goHistory.transform.Find("EndPTxt").GetComponent<Text>().text = ("");
                            if (x.cancelled)
                            {
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("CANCELLED");
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }
                            else
                            {
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("");
                            }
                            goHistory.transform.Find("ResultTxt").GetComponent<Text>().text = ("");
                            goHistory.transform.Find("DrawTimeTxt").GetComponent<Text>().text = ("");

                        }
                        else
                        {
                            goHistory.transform.Find("WonTxt").GetComponent<Text>().text = (x.winChips.ToString());
                            if (!x.cancelled)
                            {
                                playTotal += x.playedChips;
                            }
                            if (x.winChips > 0 && !x.cancelled)
                            {
                                wonTotal += x.winChips;
                            }
                            if (!x.cancelled)
                            {
                                endpoint = (x.playedChips - x.winChips);
                                endPTotal += endpoint;
                                goHistory.transform.Find("EndPTxt").GetComponent<Text>().text = (endpoint.ToString());
                                
                                    

                                if (x.winChips == 0)
                                {
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("NO WIN");
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.yellow;
                                }
                                else if (x.claimed)
                                {
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("DONE");
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.green;
                                }

                                else
                                {
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("PENDING");
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.blue;
                                    allClaimButtonGH.interactable = true;
                                }
                            }
                            else
                            {
                                goHistory.transform.Find("EndPTxt").GetComponent<Text>().text = ("0");
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("CANCELLED");
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }
                            if (x.bonusSpinVal == 1)
                            {
                                goHistory.transform.Find("ResultTxt").GetComponent<Text>().text = (x.luckyNo + " -N");
                            }
                            else
                            {
                                goHistory.transform.Find("ResultTxt").GetComponent<Text>().text = (x.luckyNo + " -" + x.bonusSpinVal + "X");
                            }
                            goHistory.transform.Find("DrawTimeTxt").GetComponent<Text>().text = (x.DrawTime);
                        }
                        break;

                    case UIManager.GameType.GameJJ:
                        goHistory.transform.Find("GameIdTxt").GetComponent<Text>().text = (x.gameId);
                        if ((x.gameId == gci.spinID))
                        {
                            goHistory.transform.Find("WonTxt").GetComponent<Text>().text = ("");
                            goHistory.transform.Find("EndPTxt").GetComponent<Text>().text = ("");
                            if (x.cancelled)
                            {
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("CANCELLED");
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }
                            else
                            {
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("");
                            }
                            // GameJJ rows show the result as a card image in child 0 and the
                            // multiplier text in child 1. For the current spin the image is
                            // hidden, because no result exists yet.
                            goHistory.transform.Find("ResultTxt").transform.GetChild(0).gameObject.SetActive(false);
                            goHistory.transform.Find("ResultTxt").transform.GetChild(1).GetComponent<Text>().text = "";
                            goHistory.transform.Find("DrawTimeTxt").GetComponent<Text>().text = (x.DrawTime);
                            
                        }
                        else
                        {
                            goHistory.transform.Find("WonTxt").GetComponent<Text>().text = (x.winChips.ToString());
                            if (!x.cancelled)
                            {
                                playTotal += x.playedChips;
                                commTotal += x.comm;
                                goHistory.transform.Find("CommTxt").GetComponent<Text>().text = ((x.comm).ToString());
                            }
                            if (x.winChips > 0 && !x.cancelled)
                            {
                                wonTotal += x.winChips;
                            }
                            if (!x.cancelled)
                            {
                                endpoint = x.playedChips - x.winChips;
                                endPTotal += endpoint;
                                Debug.Log(endpoint + " " + endPTotal);
                                goHistory.transform.Find("EndPTxt").GetComponent<Text>().text = (endpoint.ToString());
                                if (x.winChips == 0)
                                {
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("NO WIN");
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.yellow;
                                    
                                }
                                else if (x.claimed)
                                {
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("DONE");
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.green;
                                }

                                else
                                {
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("PENDING");
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.blue;
                                    allClaimButtonGH.interactable = true;
                                }
                            }
                            else
                            {
                                goHistory.transform.Find("EndPTxt").GetComponent<Text>().text = ("0");
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("CANCELLED");
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }
                            // The image is turned back on explicitly, because a pooled prefab copy
                            // may not be shown by default. JJResultProcess returns null when no
                            // sprite name matches, which leaves the image blank.
                            goHistory.transform.Find("ResultTxt").transform.GetChild(0).gameObject.SetActive(true);
                            goHistory.transform.Find("ResultTxt").transform.GetChild(0).GetComponent<Image>().sprite = JJResultProcess(x.luckyNo);
                            if (x.bonusSpinVal == 1)
                            {
                                goHistory.transform.Find("ResultTxt").transform.GetChild(1).GetComponent<Text>().text = (" -N");
                            }
                            else
                            {
                                goHistory.transform.Find("ResultTxt").transform.GetChild(1).GetComponent<Text>().text = (" -" + x.bonusSpinVal + "X");
                            }
                            goHistory.transform.Find("DrawTimeTxt").GetComponent<Text>().text = (x.DrawTime);

                        }
                        break;




                    // LC12 rows use three children under ResultTxt: an icon, a one-based position
                    // and the multiplier text.
                    case UIManager.GameType.LC12:
                        goHistory.transform.Find("GameIdTxt").GetComponent<Text>().text = (x.gameId);
                        if ((x.gameId == gci.spinID))
                        {
                            goHistory.transform.Find("WonTxt").GetComponent<Text>().text = ("");
                            goHistory.transform.Find("EndPTxt").GetComponent<Text>().text = ("");
                            if (x.cancelled)
                            {
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("CANCELLED");
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }
                            else
                            {
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("");

                            }
                            goHistory.transform.Find("ResultTxt").transform.GetChild(0).gameObject.SetActive(false);
                            goHistory.transform.Find("ResultTxt").transform.GetChild(1).GetComponent<Text>().text = "";
                            goHistory.transform.Find("ResultTxt").transform.GetChild(2).GetComponent<Text>().text = "";
                            goHistory.transform.Find("DrawTimeTxt").GetComponent<Text>().text = (x.DrawTime);
                        }
                        else
                        {
                            goHistory.transform.Find("WonTxt").GetComponent<Text>().text = (x.winChips.ToString());
                            if (!x.cancelled)
                            {
                                playTotal += x.playedChips;
                                commTotal += x.comm;
                                goHistory.transform.Find("CommTxt").GetComponent<Text>().text = ((x.comm).ToString());
                            }
                            if (x.winChips > 0 && !x.cancelled)
                            {
                                wonTotal += x.winChips;
                            }
                            if (!x.cancelled)
                            {
                                endpoint = x.playedChips - x.winChips;
                                endPTotal += endpoint;
                               
                                goHistory.transform.Find("EndPTxt").GetComponent<Text>().text = (endpoint.ToString());
                                if (x.winChips == 0)
                                {
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("NO WIN");
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.yellow;
                                }
                                else if (x.claimed)
                                {
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("DONE");
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.green;
                                }

                                else
                                {
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("PENDING");
                                    goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.blue;
                                    allClaimButtonGH.interactable = true;
                                }
                            }
                            else
                            {
                                goHistory.transform.Find("EndPTxt").GetComponent<Text>().text = ("0");
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().text = ("CANCELLED");
                                goHistory.transform.Find("ClaimTxt").GetComponent<Text>().color = Color.red;
                            }
                            goHistory.transform.Find("ResultTxt").transform.GetChild(0).gameObject.SetActive(true);
                            goHistory.transform.Find("ResultTxt").transform.GetChild(0).GetComponent<Image>().sprite = LC12ResultProcess(x.luckyNo);
                            // The number shown is one more than the index getCurrentIndex returns
                            // for the lucky number. It needs the active game to carry a GameLC12
                            // component.
                            goHistory.transform.Find("ResultTxt").transform.GetChild(1).GetComponent<Text>().text = (UIManager.Instance.game.GetComponent<GameLC12>().getCurrentIndex(x.luckyNo) + 1).ToString();
                            if (x.bonusSpinVal == 1)
                            {
                                goHistory.transform.Find("ResultTxt").transform.GetChild(2).GetComponent<Text>().text = " -N";
                            }
                            else
                            {
                                goHistory.transform.Find("ResultTxt").transform.GetChild(2).GetComponent<Text>().text = " -" + x.bonusSpinVal + "X";
                            }
                            goHistory.transform.Find("DrawTimeTxt").GetComponent<Text>().text = (x.DrawTime);

                        }
                        break;

                    default:
                        break;

                }
                goHistory.transform.Find("TicketTimeTxt").GetComponent<Text>().text = (x.ticketTime);
                goHistory.name = (x.ticketId.ToString());
                // The lambda captures this row's own GameObject, so a click stores that row's
                // ticket id in selectedTicket. The id comes from the name set above.
                goHistory.GetComponent<Button>().onClick.AddListener(() => selectedTicket = goHistory.name);
                goHistory.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                // Rows stack downward from the top at y = −(index × row height + index × 10). For
                // example, with an 85-unit row, the third row (index 2) sits at −190.
                goHistory.transform.localPosition = new Vector3(0f, -((index) * goHistory.GetComponent<RectTransform>().sizeDelta.y + index * 10), 0.0f);
                index++;


            }
        }
        // The total labels are optional, and Unity's implicit bool conversion skips any that are
        // unassigned.
        if (playTotalT) playTotalT.text = playTotal.ToString();
        if (wonTotalT) wonTotalT.text = wonTotal.ToString();
        if (endPTotalT) endPTotalT.text = endPTotal.ToString();
        if (commTotalTxt) commTotalTxt.text = commTotal.ToString();
        historyLoadingPanel.SetActive(false);
    }

    /// <summary>
    /// Maps an LC12 result string of two digits to an icon index. The first digit runs 0 to 2 and
    /// the second 0 to 3, giving index = first × 4 + second. For example, "21" gives 9. Any other
    /// string falls back to index 0, the first icon. numberIcons must hold at least 12 sprites.
    /// </summary>
    private Sprite LC12ResultProcess(string result)
    {
        int number = 0;

        switch (result)
        {


            case "00":
                number = 0; break;
            case "01":
                number = 1; break;
            case "02":
                number = 2; break;
            case "03":
                number = 3; break;
            case "10":
                number = 4; break;
            case "11":
                number = 5; break;
            case "12":
                number = 6; break;
            case "13":
                number = 7; break;
            case "20":
                number = 8; break;
            case "21":
                number = 9; break;
            case "22":
                number = 10; break;
            case "23":
                number = 11; break;

            default:
                break;
        }

        return UIManager.Instance.game.GetComponent<GameLC12>().numberIcons[number];
    }

    /// <summary>
    /// Sends a claim for the selected ticket only if it is not from the current spin, won
    /// something, and is neither claimed nor cancelled. Otherwise it shows a status message:
    /// NO_RESULT when the ticket has no lucky number yet, INVALID_CLAIM when it is a loser or
    /// already settled, or LAST_SPIN_CANT_CLAIM for current-spin tickets. The local entry is not
    /// marked as claimed here, so the list still shows PENDING until the next reload.
    /// </summary>
    public void ClaimTicket()
    {

        if (!string.IsNullOrEmpty(selectedTicket))
        {
            GameController gci = GameController.Instance;
            foreach (GameHistory x in gci.gameHistoryList)
            {
                if (x.ticketId == int.Parse(selectedTicket))
                {
                    if (x.gameId != gci.spinID)
                    {
                        if ((x.winChips > 0) && !x.claimed && !x.cancelled)
                        {
                            SFSObject sfsO = new SFSObject();
                            sfsO.PutUtfString("cmd", "claim_ticket");
                            // The id goes through ToString and Convert.ToInt64 to become the long
                            // field that the request carries.
                            sfsO.PutLong("ticket_id", Convert.ToInt64(x.ticketId.ToString()));

                            Aptitude.SFSConnect.Instance.SendExtensionRequest("PRINTER_CLAIM_TICKET", sfsO);
                        }
                        else if (x.luckyNo == "")
                        {
                            UIManager.Instance.UpdateStatusMsg(Constants.NO_RESULT);
                        }
                        else
                        {
                            UIManager.Instance.UpdateStatusMsg(Constants.INVALID_CLAIM);
                        }
                    }
                    else
                    {
                        UIManager.Instance.UpdateStatusMsg(Constants.LAST_SPIN_CANT_CLAIM);
                    }
                }
            }
        }

    }
    /// <summary>
    /// Collects every unclaimed, uncancelled winning ticket id into GameController.allClaimTickets,
    /// replacing the previous set. The request itself sends only the date range from the two
    /// history calendars. Their date strings must parse as longs, or long.Parse throws before
    /// anything is sent.
    /// </summary>
    public void AllClaimTicket()
    {

        GameController gci = GameController.Instance;

        gci.allClaimTickets.Clear();
        foreach (GameHistory x in gci.gameHistoryList)
        {
            if ((x.winChips > 0) && !x.claimed && !x.cancelled)
            {
                gci.allClaimTickets.Add(x.ticketId);
            }
        }
        Debug.Log(gci.allClaimTickets.Count + " all claim length");
        long frDate = long.Parse(gameHistory1.date);
        long toDate = long.Parse(gameHistory2.date);

        SFSObject sfsO = new SFSObject();
        sfsO.PutUtfString("cmd", "claim_today_tickets");
        sfsO.PutLong("from_date", frDate);
        sfsO.PutLong("to_date",toDate);

        Aptitude.SFSConnect.Instance.SendExtensionRequest("PRINTER_CLAIM_TODAY_TICKETS", sfsO);
    }
    /// <summary>
    /// Cancels the selected ticket, but only if it belongs to the current spin. If any matching
    /// entry is from another spin, it shows TICKET_CANCEL_FAILED and returns without sending.
    /// Nothing is sent when no ticket is selected.
    /// </summary>
    public void DeleteTicket()
    {

        if (!string.IsNullOrEmpty(selectedTicket))
        {
            GameController gci = GameController.Instance;
            SFSObject sfsO = new SFSObject();
            foreach (GameHistory x in gci.gameHistoryList)
            {
                if (x.ticketId == int.Parse(selectedTicket))
                {
                    if (x.gameId == gci.spinID)
                    {
                        // TryParse always succeeds here, because the text comes from an int's own
                        // ToString.
                        Int64.TryParse(x.ticketId.ToString(), out ticketID);

                    }
                    else
                    {
                        UIManager.Instance.UpdateStatusMsg(Constants.TICKET_CANCEL_FAILED);
                        return;
                    }
                }
            }
            Debug.Log(ticketID);
            sfsO.PutLong("ticket_id", ticketID);
            sfsO.PutUtfString("cmd", "delete");

            Aptitude.SFSConnect.Instance.SendExtensionRequest("PRINTER_DELETE", sfsO);

        }
    }
    /// <summary>
    /// Creates one row per draw result, positioned like the history rows, and hides the result
    /// loading panel when done. The content height is 70 per result and, as in PopulateGameHistory,
    /// leaves out the 10-unit gaps.
    /// </summary>
    void PopulateResultHistory(List<ResultHistory> resultHis)
    {

        int index = 0;
        Vector2 prefabSize = new Vector2(1560, 70);
        resultCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(prefabSize.x, (prefabSize.y) * resultHis.Count);
        resultCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        foreach (ResultHistory x in resultHis)
        {
            GameObject goHistory = Instantiate(resultPrefab);

            goHistory.transform.SetParent(resultCont.transform.GetChild(0).GetChild(0), false);

            goHistory.transform.Find("Time").GetComponent<Text>().text = (x.date);
            // The layout of the Result child depends on the game type. LC12 enables an icon and a
            // one-based position. GameJJ sets a card sprite and "-" plus the lucky value. Every
            // other type writes result and lucky joined by a dash as plain text on Result itself.
            switch (UIManager.Instance.gameType)
            {
                
                case UIManager.GameType.LC12:
                    GameLC12 gamelc12 = UIManager.Instance.game.GetComponent<GameLC12>();
                    goHistory.transform.Find("Result").GetChild(0).GetComponent<Image>().enabled = true;

                    goHistory.transform.Find("Result").GetChild(0).GetComponent<Image>().sprite = LC12ResultProcess(x.result);
                    goHistory.transform.Find("Result").GetChild(1).GetComponent<Text>().enabled = true;

                    goHistory.transform.Find("Result").GetChild(1).GetComponent<Text>().text = (gamelc12.getCurrentIndex(x.result) + 1).ToString();
                    break;
                case UIManager.GameType.GameJJ:
                    goHistory.transform.Find("Result").GetChild(0).GetComponent<Image>().sprite = JJResultProcess(x.result);
                    goHistory.transform.Find("Result").GetChild(1).GetComponent<Text>().text = ("-"+x.lucky);
                    break;

                default:
                    goHistory.transform.Find("Result").GetComponent<Text>().text = (x.result + "-" + x.lucky);
                    break;
            }
            // Rows are named by position plus "R", so names depend on response order, not on any
            // result id.
            goHistory.name = (index + "R");
            goHistory.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            goHistory.transform.localPosition = new Vector3(0f, -((index) * goHistory.GetComponent<RectTransform>().sizeDelta.y + index * 10), 0.0f);
            index++;
        }
        resultLoadingPanel.SetActive(false);

    }

    /// <summary>
    /// Turns a two-character GameJJ result into a card sprite. The first character 0, 1 or 2 gives
    /// J, Q or K, and the second 0 to 3 gives H, S, D or C. For example, "12" gives the sprite
    /// named "QD". Any other length returns null. An unknown digit leaves its letter empty, which
    /// usually matches no sprite. If names repeat, the last match in resultImages wins.
    /// </summary>
    Sprite JJResultProcess(string result){
        string generatedD = "";
        string generatedS = "";
        Sprite sprite = null;
        if(result.Length == 2){
            string part1 = result.Substring(0,1);
            switch (part1)
            {
                case "0":generatedD = "J"; break;
                case "1":generatedD = "Q"; break;
                case "2":generatedD = "K"; break;
                default: break;
            }
            part1 = result.Substring(1, 1);
            switch (part1)
            {
                case "0" : generatedS = "H"; break;
                case "1" : generatedS = "S"; break;
                case "2" : generatedS = "D"; break;
                case "3" : generatedS = "C"; break;
                default: break;
            }

            foreach (Sprite x in resultImages)
            {
                if (x.name == generatedD + generatedS)
                    sprite = x;
            }

        }
        return sprite;
    }
    /// <summary>
    /// Destroys the history rows when this component is destroyed. The result and bet-detail rows
    /// are left in their own containers.
    /// </summary>
    void OnDestroy()
    {
        ClearGameHistory(gameHistoryCont);
    }

}
