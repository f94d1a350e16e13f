/*
 * Fetches a player's game history from the server, turns it into GameSummaryC records and shows
 * totals in the report texts. OnReportPressed requests today's range and OnViewReultPresed
 * requests the range picked on two calendars. Both go through loadData, which parses the JSON and
 * then either totals the records or, when calculateReportFromGameHistory is set, replaces them
 * through loadDataGH's four per-room requests. The report button is disabled while a report fetch
 * runs and is re-enabled on a request error or after totals are shown. PrintReport turns the last
 * totals into a text block.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Security.Cryptography;
using Aptitude;

using SFSLitJson;

/// <summary>
/// One ticket or game record; every value is set through the constructor.
/// </summary>
[System.Serializable]
public class GameSummaryC
{

    public string gameName;
    public string deviceType;
    public int playedChips;
    public int winChips;
    public bool claimed;
    public int ticketId;
    public string gameId;
    public string luckyNo;
    public int bonusSpinVal;
    public string DrawTime;
    public string ticketTime;
    public bool cancelled;
    public double stockzPoint;

    /// <summary>
    /// Bets split by seat number length: one, two or three characters. The constructor replaces
    /// these initial lists with the caller's lists by reference.
    /// </summary>
    public List<Bets> BetS = new List<Bets>();
    public List<Bets> BetD = new List<Bets>();
    public List<Bets> BetT = new List<Bets>();

    /// <summary>
    /// powerS is stored as bonusSpinVal and drawTime as DrawTime. The three bet lists are assigned,
    /// not copied.
    /// </summary>
    public GameSummaryC(string game, string device, string gId, int playerChip, int winChips, bool claim, int ticketID, List<Bets> betS, List<Bets> betD, List<Bets> betT, string LNum,int powerS, string drawTime, string tickTime, bool cancelledd, double stockez)
    {
        stockzPoint = stockez;
        gameName = game;
        deviceType = device;
        cancelled = cancelledd;
        ticketTime = tickTime;
        gameId = gId;
        playedChips = playerChip;
        this.winChips = winChips;
        claimed = claim;
        ticketId = ticketID;
        BetS = betS;
        BetD = betD;
        BetT = betT;
        luckyNo = LNum;
        bonusSpinVal = powerS;
        DrawTime = drawTime;
    }
}

public class Report : MonoBehaviour
{
    [Header("Calenders")]
    public CalendarController gameHistory0;
    public CalendarController gameHistory1;

    [Space]
    private string data;

    /// <summary>
    /// PopulateGameHistory resets and recomputes these totals on each run.
    /// </summary>
    double playTotal = 0;
    double wonTotal = 0;
    double endPTotal = 0;
    double totalClaim = 0;
    double totalUnclaim = 0;
    double totalNtpPer = 0;

    /// <summary>
    /// Cleared at the start of each report fetch and again before parsing.
    /// </summary>
    public List<GameSummaryC> gameSummary = new List<GameSummaryC>();
    public Text date;
    public Text userName;
    public Text bet;
    public Text win;
    public Text endPoint;
    public Text commi;
    public Text claim;
    public Text unclaim;
    public Text ntp;
    public Text ntpPer;
    /// <summary>
    /// Set by PrintReport from the calendars' dateM values.
    /// </summary>
    public string dateF;
    public string dateT;

    double commiTotal;
    double totalNtp;

    string reportData;
    public void OnReportPressed()
    {
        // Disables the report button so a second fetch is not started while this one runs.
        gameObject.SetActive(true);

        gameSummary.Clear();
        UIManager.Instance.infoPanel.GetComponent<InfoPanel>().reportBtn.interactable = false;

        // Computes local midnight today as milliseconds since the 1970 epoch. Neither DateTime
        // carries a time zone, so the difference is plain calendar time. For example, midnight two
        // days after the epoch gives 172800000. The "####" format prints whole digits with no
        // grouping or decimals.
        DateTime epochStart = new DateTime(1970, 1, 1);
        TimeSpan sinceEpoch = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day) - epochStart;
        string fromDate = sinceEpoch.TotalMilliseconds.ToString("####");
        // From and to are the same value, so the request covers a single day.
        string toDate = sinceEpoch.TotalMilliseconds.ToString("####");
        
        string Url = InfoPanel.serverUrl + "/calsara/gameHistoryREST/playerGames?username=" + GameController.Instance.userName + "&fromDate=" + fromDate + "&toDate="+ toDate; 

        if(UIManager.Instance.gameType == UIManager.GameType.LC12)
        {
            Url = InfoPanel.serverUrl + "/calsara/gameHistoryREST/playerGames?username=" + GameController.Instance.userName + "&fromDate=" + fromDate + "&toDate=" + toDate;
        }

        // Starts the request; loadData waits for it to finish.
        StartCoroutine(loadData(new WWW(Url)));
    }

    /// <summary>
    /// Returns the body only once the request is done. loadData calls this only after its wait
    /// loop, so the body is what it gets.
    /// </summary>
    string jsonDataParse(WWW www)
    {
        if(www.isDone)
        {
            return www.text;
        }
        else
        {
            return "not loaded";
        }
    }
    IEnumerator loadData(WWW www)
    {
        // Polls once per frame until the download finishes.
        while (!www.isDone)
        {
            yield return null;
        }
        // On a request error the button is re-enabled and nothing is parsed, so the list stays
        // empty from the earlier clear.
        if (!string.IsNullOrEmpty(www.error))
        {
            www.Dispose();
            UIManager.Instance.infoPanel.GetComponent<InfoPanel>().reportBtn.interactable = true;
            yield break;
        }
        data = jsonDataParse(www);
        Debug.Log(www.url);
        www.Dispose();

        int playPoint;
        int winPoint;
        bool claimed;
        int ticketId;
        int gameId;
        int powerStar;
        string luckyNo;
        string spinTime;
        string ticketTime;
        string deviceType;
        bool cancelled;
        string gameName;
        double stockzPoint;

        // Expects an array whose element 0 holds full ticket records and element 1 holds shorter
        // summary records. Any further elements are skipped by the if/else below.
        JsonData tempList = JsonMapper.ToObject(data);

        string gId = "";

        gameSummary.Clear();

        for (int i = 0; i < tempList.Count; ++i)
        {
            if (i == 0)
            {
                for (int j = 0; j < tempList[i].Count; j++)
                {
                    // Every key read in this loop must be present in each record with a matching
                    // JSON type for the casts to succeed.
                    playPoint = (int)tempList[i][j]["playedChips"];
                    winPoint = (int)tempList[i][j]["winChips"];
                    gameId = (int)tempList[i][j]["gameId"];
                    powerStar = (int)tempList[i][j]["bonusSpinVal"];
                    luckyNo = (string)tempList[i][j]["luckyNo"];

                    gameName = (string)tempList[i][j]["gameName"];
                    deviceType = (string)tempList[i][j]["deviceType"];
                    
                    gId = gameId.ToString();

                    stockzPoint = (double)tempList[i][j]["stokezPoints"];
                    string agent = (string)tempList[i][j]["agent"];
                    // Inserts a two-letter room tag in the middle of the numeric game id, with
                    // length/2 digits before it. For example, 12345 has length 5, so nameLen is 2
                    // and the result is "12TC345". Game names not listed keep the plain digits.
                    switch (gameName)
                    {
                        case "Play Jeeto":
                        case "Khelo Jeeto" :
                        case "Play Smart":
                            int nameLen1 = gId.Length / 2;
                            string first1 = gId.Substring(0, nameLen1);
                            string last1 = gId.Substring(nameLen1, gId.Length - nameLen1);
                            gId = first1 + "TC" + last1;
                            break;
                        case "Double Chance":
                            int nameLen2 = gId.Length / 2;
                            string first2 = gId.Substring(0, nameLen2);
                            string last2 = gId.Substring(nameLen2, gId.Length - nameLen2);
                            gId = first2 + "DC" + last2;
                            break;
                        case "Spin2win":
                            int nameLen3 = gId.Length / 2;
                            string first3 = gId.Substring(0, nameLen3);
                            string last3 = gId.Substring(nameLen3, gId.Length - nameLen3);
                            gId = first3 + "SW" + last3;
                            break;
                        case "Lucky Win":
                            int nameLen4 = gId.Length / 2;
                            string first4 = gId.Substring(0, nameLen4);
                            string last4 = gId.Substring(nameLen4, gId.Length - nameLen4);
                            gId = first4 + "LW" + last4;
                            break;
                    }

                    ticketId = (int)tempList[i][j]["ticketId"];
                    claimed = (bool)tempList[i][j]["claimed"];
                    spinTime = (string)tempList[i][j]["spinTime"];
                    ticketTime = (string)tempList[i][j]["ticketTime"];
                    
                    cancelled = (bool)tempList[i][j]["cancelled"];

                    List<Bets> BetS = new List<Bets>();
                    List<Bets> BetD = new List<Bets>();
                    List<Bets> BetT = new List<Bets>();

                    // Groups bets by seat-number length; seats of any other length are left out of
                    // all three lists.
                    for (int k = 0; k < tempList[i][j]["bets"].Count; k++)
                    {
                        string seatNo = (string)tempList[i][j]["bets"][k]["seatNo"];
                        int chips = (int)tempList[i][j]["bets"][k]["chips"];
                        int prize = (int)tempList[i][j]["bets"][k]["prize"];
                        Bets seatBet = new Bets(seatNo, chips, prize);
                        if (seatNo.Length == 1)
                        {
                            BetS.Add(seatBet);
                        }
                        else if (seatNo.Length == 2)
                        {
                            BetD.Add(seatBet);
                        }
                        else if (seatNo.Length == 3)
                        {
                            BetT.Add(seatBet);
                        }

                    }
                    // Sort reorders each list in place, so its return value is not needed.
                    Sort(BetS);
                    Sort(BetD);
                    Sort(BetT);
                    gameSummary.Add(new GameSummaryC(gameName, deviceType, gId, playPoint, winPoint, claimed, ticketId, BetS, BetD, BetT, luckyNo, powerStar, spinTime, ticketTime,cancelled,stockzPoint));
                }
            }
            else if (i == 1)
            {
                // These records carry only summary fields; the ticket fields are filled with fixed
                // values below.
                for (int j = 0; j < tempList[i].Count; j++)
                {
                    playPoint = (int)tempList[i][j]["playedChips"];
                    winPoint = (int)tempList[i][j]["winChips"];
                    gameId = (int)tempList[i][j]["gameId"];
                    powerStar = (int)tempList[i][j]["bonusSpinVal"];
                    luckyNo = (string)tempList[i][j]["luckyNo"];

                    gameName = (string)tempList[i][j]["gameName"];
                    deviceType = (string)tempList[i][j]["deviceType"];

                    gId = gameId.ToString();
                    stockzPoint = (double)tempList[i][j]["stokezPoints"];
                    switch (gameName)
                    {
                        case "Play Jeeto":
                        case "Khelo Jeeto":
                        case "Play Smart":
                            int nameLen1 = gId.Length / 2;
                            string first1 = gId.Substring(0, nameLen1);
                            string last1 = gId.Substring(nameLen1, gId.Length - nameLen1);
                            gId = first1 + "TC" + last1;
                            break;
                        case "Double Chance":
                            int nameLen2 = gId.Length / 2;
                            string first2 = gId.Substring(0, nameLen2);
                            string last2 = gId.Substring(nameLen2, gId.Length - nameLen2);
                            gId = first2 + "DC" + last2;
                            break;
                        case "Spin2win":
                            int nameLen3 = gId.Length / 2;
                            string first3 = gId.Substring(0, nameLen3);
                            string last3 = gId.Substring(nameLen3, gId.Length - nameLen3);
                            gId = first3 + "SW" + last3;
                            break;
                        case "Lucky Win":
                            int nameLen4 = gId.Length / 2;
                            string first4 = gId.Substring(0, nameLen4);
                            string last4 = gId.Substring(nameLen4, gId.Length - nameLen4);
                            gId = first4 + "LW" + last4;
                            break;
                    }

                    ticketId = 1;
                    // Marked claimed, so these records' winChips count toward totalClaim and lower
                    // the end point.
                    claimed = true;
                    spinTime = "spinTime";
                    ticketTime = "ticketTime";
                    
                    cancelled = false;

                    List<Bets> BetS = new List<Bets>();
                    List<Bets> BetD = new List<Bets>();
                    List<Bets> BetT = new List<Bets>();
                                        
                    Sort(BetS);
                    Sort(BetD);
                    Sort(BetT);
                    gameSummary.Add(new GameSummaryC(gameName, deviceType, gId, playPoint, winPoint, claimed, ticketId, BetS, BetD, BetT, luckyNo, powerStar, spinTime, ticketTime, cancelled, stockzPoint));
                }
            }
        }
        // Either totals the parsed records directly or discards them and rebuilds the list from
        // per-room results.
        if(!UIManager.Instance.calculateReportFromGameHistory)
        {
            PopulateGameHistory(gameSummary);
        }
        else
            StartCoroutine(loadDataGH());

    }

    /// <summary>
    /// Maps request index 0 to 3 to a room code. Any other index gives an empty string.
    /// </summary>
    string GameRoomName(int index)
    {
        string GRoom = "";
        switch(index)
        {
            case 0:
                GRoom = "TC1";
                break;
            case 1:
                GRoom = "DC1";
                break;
            case 2:
                GRoom = "STW1";
                break;
            case 3:
                GRoom = "JJ1";
                break;
        }
        return GRoom;
    }

    /// <summary>
    /// Requests results for the four rooms one after another and gathers them all in gameSummary.
    /// An error on any request stops the loop and re-enables the button without showing totals,
    /// leaving earlier rooms' records in the list.
    /// </summary>
    IEnumerator loadDataGH()
    {
        int repeat = 0;
        // Drops the records parsed by loadData so only the per-room results are totalled.
        gameSummary.Clear();

        while (repeat < 4)    
        {
            string URL = InfoPanel.serverUrl + "/calsara/printerGameResultREST/index?username=" + GameController.Instance.userName + "&gameName=" + GameRoomName(repeat);

            Debug.Log(URL);

            WWW www = new WWW(URL);

            while (!www.isDone)
            {
                yield return null;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                www.Dispose();
                UIManager.Instance.infoPanel.GetComponent<InfoPanel>().reportBtn.interactable = true;
                yield break;
            }
            data = jsonDataParse(www);
            www.Dispose();

            JsonData tempList = JsonMapper.ToObject(data);

            Debug.Log("count : " + tempList.Count);

            // Here the response is a flat array of records, not the two-part array read by
            // loadData.
            for (int i = 0; i < tempList.Count; ++i)
            {
                int playPoint = (int)tempList[i]["playedChips"];

                int winPoint = (int)tempList[i]["winChips"];

                int gameId = (int)tempList[i]["gameId"];

                string luckyNo = (string)tempList[i]["luckyNo"];

                List<Bets> BetS = new List<Bets>();
                List<Bets> BetD = new List<Bets>();
                List<Bets> BetT = new List<Bets>();

                string gId = gameId.ToString();
                // Same midpoint tag insertion as in loadData, with the tag chosen by room; JJ1
                // gets "JJ". For example, 2048 becomes "20JJ48".
                int nameLen1 = gId.Length / 2;
                string first1 = gId.Substring(0, nameLen1);
                string last1 = gId.Substring(nameLen1, gId.Length - nameLen1);
                switch (GameRoomName(repeat))
                {

                    case "TC1":
                        gId = first1 + "TC" + last1;
                        break;
                    case "STW1":
                        gId = first1 + "SW" + last1;
                        break;
                    case "DC1":
                        gId = first1 + "DC" + last1;
                        break;
                    case "JJ1":
                        gId = first1 + "JJ" + last1;
                        break;
                }
                // Only the ids, points and lucky number are real. claimed is false, so every win
                // lands in totalUnclaim, and stockzPoint is 0, so commission totals 0.
                gameSummary.Add(new GameSummaryC("gameName", "deviceType", gId, playPoint, winPoint, false, 0, BetS, BetD, BetT, "LN", 1, "drawTime", "ticketTime", false, 0));

            }
            repeat++;
        }
        PopulateGameHistory(gameSummary);
    }

    /// <summary>
    /// Sums the records into totals, writes them to the Text fields and re-enables the report
    /// button.
    /// </summary>
    void PopulateGameHistory(List<GameSummaryC> gameHistoryList)
    {
        playTotal = 0;
        wonTotal = 0;
        endPTotal = 0;
        commiTotal = 0;
        totalClaim = 0;
        totalUnclaim = 0;
        totalNtp = 0;
        totalNtpPer = 0;

        GameController control = GameController.Instance;

        foreach (GameSummaryC h in gameHistoryList)
        {
            playTotal += h.playedChips;
            wonTotal += h.winChips;
            // The stockzPoint of each record is summed as commission.
            commiTotal += h.stockzPoint;

            // Wins are split between claimed and unclaimed; played chips are counted for every
            // record.
            if (h.claimed)
            {
                totalClaim += h.winChips;
            }
            else
            {
                totalUnclaim += h.winChips;
            }
        }

        // End point is played minus claimed wins, NTP is end point minus commission, and the
        // percentage is NTP over played. For example, played 1000, claimed 600 and commission 50
        // give end 400, NTP 350 and 35 percent. Zero played gives 0 percent instead of dividing by
        // zero.
        endPTotal = playTotal - totalClaim;

        totalNtp = endPTotal - commiTotal;
        totalNtpPer = playTotal != 0 ? (totalNtp * 100) / playTotal : 0;

        userName.text = control.userName;
        // "F" gives fixed-point text with the current culture's default number of decimal digits.
        bet.text = playTotal.ToString("F");
        win.text = wonTotal.ToString("F");
        endPoint.text = endPTotal.ToString("F");
        commi.text = commiTotal.ToString("F");
        claim.text = totalClaim.ToString("F");
        unclaim.text = totalUnclaim.ToString("F"); 
        ntp.text = totalNtp.ToString("F");
        ntpPer.text = totalNtpPer.ToString("F");

        UIManager.Instance.infoPanel.GetComponent<InfoPanel>().reportBtn.interactable = true;

    }

    /// <summary>
    /// Hides the first child of each calendar and requests games between the two calendars' date
    /// strings. The result goes through loadData like a normal report, but the report button is not
    /// disabled here.
    /// </summary>
    public void OnViewReultPresed()
    {       
        string Url = InfoPanel.serverUrl + "/calsara/printerGameResultREST/";

        gameHistory0.transform.GetChild(0).gameObject.SetActive(false);
        gameHistory1.transform.GetChild(0).gameObject.SetActive(false);

        // The date strings are appended to the query as they are, without URL encoding.
        string fDate = gameHistory0.date;
        string tDate = gameHistory1.date;

        StartCoroutine(loadData(new WWW(Url + "playerGames?username=" + GameController.Instance.userName + "&fromDate="+ fDate + "&toDate="+tDate)));
    }

    /// <summary>
    /// Builds reportData from the totals of the last PopulateGameHistory run and the calendars'
    /// dateM strings. The numbers use default double formatting, not the "F" format of the
    /// on-screen texts.
    /// </summary>
    public void PrintReport()
    {
        dateF = gameHistory0.dateM;
        dateT = gameHistory1.dateM;

        reportData = "      RETAILER SALE REPORT\n" + "Retailer Name : " + GameController.Instance.userName +
            "\n" + "From Date : " + dateF +
            "\n" + "To Date : " + dateT +
             "\n" + "Sale Point : " + playTotal +
              "\n" + "Win Point : " + wonTotal +
               "\n" + "Claim Point : " + totalClaim +
                "\n" + "Commi Point : " + commiTotal +
                 "\n" + "NTP Point : " + totalNtp +
                 "\n";
    }

    /// <summary>
    /// Bubble-sorts the bets in place by the numeric value of seatNo and returns the same list. For
    /// example, "10" and "2" end up ordered "2", "10".
    /// </summary>
    public List<Bets> Sort(List<Bets> bets)
    {
        // After pass i, the last i items are in their final places, so the inner loop stops before
        // them.
        for (int i = 1; i <= bets.Count; i++)
        {
            for (int j = 0; j < (bets.Count - i); j++)
            {
                if (ParseStrin(bets[j].seatNo) > ParseStrin(bets[j + 1].seatNo))
                {
                    Bets temp = bets[j];
                    bets[j] = bets[j + 1];
                    bets[j + 1] = temp;
                }
            }
        }
        return bets;
    }


    /// <summary>
    /// TryParse leaves 0 for text that is not a number, so such seats sort as 0, ahead of positive
    /// seat numbers.
    /// </summary>
    int ParseStrin(string data)
    {
        int n;
        Int32.TryParse(data, out n);
        return n;
    }

}
