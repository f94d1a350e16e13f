/*
 * Serializable records of past play. GameHistory holds one ticket's totals, draw result and bets,
 * split into three seat-bet lists plus a list of group bets, with each entry a Bets or GroupBets.
 * ResultHistory holds one draw's date, result and lucky value.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class GameHistory
{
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
    public double comm;
    /// <summary>
    /// BetS, BetD and BetT start empty, but the full constructor replaces them with the caller's
    /// list objects, which may be null.
    /// </summary>
    public List<Bets> BetS = new List<Bets>();
    public List<Bets> BetD = new List<Bets>();
    public List<Bets> BetT = new List<Bets>();
    /// <summary>
    /// This field has no initializer, so GroupBs stays null unless the full constructor sets it.
    /// </summary>
    public List<GroupBets> GroupBs;
    /// <summary>
    /// Fills only the summary fields; all other fields keep their defaults.
    /// </summary>
    public GameHistory( string gameID, int bet, int win, string lucky)
    {
        gameId = gameID;
        playedChips = bet;
        winChips = win;
        luckyNo = lucky;
    }
    public GameHistory(string gId, int playerChip, int winChips, bool claim, int ticketID, List<Bets> betS, List<Bets> betD, List<Bets> betT,
        string LNum, int powerS, string drawTime, string tickTime, bool cancelledd, double commision, List< GroupBets> groupB)
    {
        GroupBs = groupB;
        comm = commision;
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
[System.Serializable]
public class Bets
{
    public string seatNo;
    public int chips;
    public int prize;

    public Bets(string seatN, int chips, int pri)
    {
        seatNo = seatN;
        this.chips = chips;
        prize = pri;
    }
}
[System.Serializable]
public class GroupBets
{
    public string groupID;
    public string seatNo;
    public int chips;
    /// <summary>
    /// Prize is a double here, unlike the int prize of Bets.
    /// </summary>
    public double prize;

    public GroupBets(string grpID, string seatN, int chips, double pri)
    {
        groupID = grpID;
        seatNo = seatN;
        this.chips = chips;
        prize = pri;
    }
}
[System.Serializable]
public class ResultHistory
{
    public string date;
    public string result;
    public string lucky;
    public ResultHistory(string datee, string resultt, string luck)
    {
        date = datee;
        result = resultt;
        lucky = luck;
    }
}
