/*
 * Drives the logged-in client through the TC1 game's info panel and report against the StubServer.
 * Tickets and draw results are seeded straight into the server's lists, then labels, list row
 * names and log lines are read back from the scene. Open plays at most one ticket through a whole
 * round. Seed adds tickets as if placed elsewhere and takes their stake off the balance by hand.
 * Pick drives the calendars, and Shown reads a list's rows. Each fact starts from a new Play and
 * ends by asserting the log holds no error lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StubServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    // The info panel and the report (in Triple Chance, room TC1, unless named) over the server stand-in's HTTP side.
    public class InfoTests
    {
        /// <summary>
        /// Path of the history list's rows, each named by its ticket id, so Rows + id + "/" reaches
        /// that ticket's labels.
        /// </summary>
        const string Rows = "gameHistoryCont/viewport/content/";
        /// <summary>
        /// Noon three days back: never today, so only a chosen date range lists it. When today is
        /// the 1st to 3rd of the month it falls in the previous month, which is the case Pick
        /// handles with its "prev" click.
        /// </summary>
        static readonly DateTime Earlier = DateTime.Today.AddDays(-3).AddHours(12);

        // logged in, TC1 open with 20-second rounds drawing "345"; with `round`, a ticket (10 on 5, 10 on 345: wins 100 + 10000)
        // played through one whole round, up to the next round's start
        static Play Open(bool round = true, Payout payout = Payout.AtDraw)
        {
            Play play = new Play().LogIn();
            GameRoom room = play.Server.rooms.Find(r => r.name == "TC1");
            room.secondsLeft = 20;     // this round; the next ones 90 s
            room.payout = payout;
            // The server's draw for TC1 comes from this generator, which is how the round's result
            // is known to be "345".
            play.Server.random = new FixedRandom(345);
            play.Do("click TC1", "wait 1");
            // The ticket stakes 10 on seat 5 and 10 on the triple 345, 20 in all; "wait 38" covers
            // the 20-second round, its draw and the display up to the next round.
            if (round) play.Do("click chips/chip10", "click singleTray/Container/5", "click Triple/tab300", "click 300Pan/InnerFrame/345", "wait 38");
            return play;
        }

        // a ticket of the room `game` (TC1) as if played from another terminal: 50 on `seat` ("3"), drawn "123" (a win of 500)
        // unless of the open draw
        static Ticket Seed(Play play, DateTime time, bool openDraw = false, string seat = "3", string game = "TC1")
        {
            GameRoom room = play.Server.rooms.Find(r => r.name == game);
            // Ids of 9000 and 90000 plus the ticket count keep each seeded ticket and draw
            // distinct. An open-draw ticket takes the room's current drawId instead, so the client
            // treats it as the round still running.
            Ticket ticket = new Ticket { id = 9000 + play.Server.tickets.Count, user = "demo", game = game, drawId = openDraw ? room.drawId : 90000 + play.Server.tickets.Count,
                                         bets = new List<Bet> { new Bet { seats = new[] { seat }, stake = 50 } }, play = 50, time = time };
            if (!openDraw)
            {
                ticket.win = 500;
                // A result row for the ticket's own draw is what lets the history show "123 -N"
                // and the results tab list it on that date.
                play.Server.results.Add(new Result { game = game, drawId = ticket.drawId, result = "123", time = time });
            }
            play.Server.tickets.Add(ticket);
            // The stake comes off the first account here, so later balance checks can be read
            // relative to the balance taken after seeding.
            play.Server.accounts[0].balance -= 50;
            return ticket;
        }

        // a day chosen on a calendar: open it, go back a month if needed, click the day
        static void Pick(Play play, string calendar, DateTime day)
        {
            play.Do("click " + calendar);
            // Only one step back is made, so the day must lie in this month or the one before.
            if (day.Month != DateTime.Today.Month) play.Do("click " + calendar + "/popup/prev");
            play.Do("click " + calendar + "/popup/" + day.Day);
        }

        /// <summary>
        /// Row names under the list's first child's first child (viewport/content, as the paths
        /// show): ticket ids in the history, "0R"-style names in the results.
        /// </summary>
        static string[] Shown(Play play, string list) =>
            play.Find(list).transform.GetChild(0).GetChild(0).Cast<UnityEngine.Transform>().Select(t => t.name).ToArray();

        static string Msg(Play play) => play.Text("TC(Clone)/txtMsg");

        static void NoErrors(Play play) => Assert.DoesNotContain(play.Log, l => l.StartsWith("Error") || l.StartsWith("Exception handling"));

        [Fact]
        public void InfoOpensOnHistoryRulesAndPayCheckTabsOpenAndCloseClosesThePanel()
        {
            Play play = Open(round: false);
            // The panel opens on the history tab; each tab button after it hides the tab that was
            // shown.
            play.Do("click TC(Clone)/infoBtn");
            Assert.True(play.Shown("infoPanel/historyTab"));
            play.Do("click infoPanel/rulesBtn");
            Assert.True(play.Shown("infoPanel/rulesTab"));
            Assert.False(play.Shown("infoPanel/historyTab"));
            play.Do("click infoPanel/payCheckBtn");
            Assert.True(play.Shown("infoPanel/payCheckTab"));
            Assert.False(play.Shown("infoPanel/rulesTab"));
            play.Do("click infoPanel/closeBtn");
            Assert.False(play.Shown("infoPanel"));
            NoErrors(play);
        }

        [Fact]
        public void HistoryListsTodaysTicketsWithResultAndTotalsAndASelectedTicketsBets()
        {
            Play play = Open();
            Seed(play, Earlier);    // not today: not listed
            Ticket ticket = play.Server.tickets[0];
            play.Do("click TC(Clone)/infoBtn");
            Assert.Equal(new[] { ticket.id.ToString() }, Shown(play, "gameHistoryCont"));
            string row = Rows + ticket.id + "/";
            Assert.Equal("20", play.Text(row + "BetTxt"));
            Assert.Equal("10100", play.Text(row + "WonTxt"));
            // End point is played less won: 20 - 10100 = -10080. With one ticket listed, the tab's
            // total at the foot matches it.
            Assert.Equal("-10080", play.Text(row + "EndPTxt"));
            Assert.Equal("DONE", play.Text(row + "ClaimTxt"));
            Assert.Equal("345 -N", play.Text(row + "ResultTxt"));
            Assert.Equal(ticket.time.ToString("yyyy-MM-dd HH:mm:ss"), play.Text(row + "TicketTimeTxt"));
            Assert.Equal("-10080", play.Text("historyTab/endPTotalT"));

            // Selecting a row and then details lists each bet under "<seat>D", with its seat text
            // and the prize it won.
            play.Do("click " + Rows + ticket.id, "click historyTab/detailsBtn");
            Assert.Equal("Single : 5", play.Text("betDetailsTab/betDetailsConstant/viewport/content/5D/seat"));
            Assert.Equal("100", play.Text("betDetailsTab/betDetailsConstant/viewport/content/5D/prize"));
            Assert.Equal("10000", play.Text("betDetailsTab/betDetailsConstant/viewport/content/345D/prize"));
            NoErrors(play);
        }

        [Fact]
        public void TicketsOfADateRangeChosenOnTheTwoCalendars()
        {
            Play play = Open(round: false);
            Ticket old = Seed(play, Earlier), older = Seed(play, Earlier.AddDays(-2));
            play.Do("click TC(Clone)/infoBtn");
            // Both seeded tickets are from before today and Open played none, so today's default
            // list is empty.
            Assert.Empty(Shown(play, "gameHistoryCont"));
            Pick(play, "historyTab/fromDate", Earlier);
            // The range Earlier to Earlier+1 holds the ticket at Earlier but not the one two days
            // before it.
            Pick(play, "historyTab/toDate", Earlier.AddDays(1));
            // The calendar label reads dd-MM-yyyy, unlike the yyyy-MM-dd of the ticket times in
            // the list.
            Assert.Equal(Earlier.ToString("dd-MM-yyyy"), play.Text("historyTab/fromDate/dateText"));
            play.Do("click historyTab/viewBtn");
            Assert.Equal(new[] { old.id.ToString() }, Shown(play, "gameHistoryCont"));
            // A drawn win of 500 that no one has claimed yet.
            Assert.Equal("PENDING", play.Text(Rows + old.id + "/ClaimTxt"));
            Assert.Equal("123 -N", play.Text(Rows + old.id + "/ResultTxt"));
            play.Do("click " + Rows + old.id, "click historyTab/claimBtn", "wait 0.5");    // listed after an empty list: claimable
            Assert.True(old.claimed);
            NoErrors(play);
        }

        [Fact]
        public void ResultsOfTodayAndOfAChosenDate()
        {
            Play play = Open(round: false);
            play.Do("wait 38");     // TC1 draws "345", the next round starts
            Seed(play, Earlier);    // with its draw "123"
            play.Do("click TC(Clone)/infoBtn", "click infoPanel/resultBtn");
            // Only today's draw "345" shows by default; the seeded "123" is three days back.
            Assert.Equal("345-N", play.Text("resultCont/viewport/content/0R/Result"));
            Assert.Single(Shown(play, "resultCont"));

            Pick(play, "resultTab/resultDate", Earlier);
            play.Do("click resultTab/viewBtn");
            Assert.Equal("123-N", play.Text("resultCont/viewport/content/0R/Result"));
            Assert.Equal(Earlier.ToString("yyyy-MM-dd HH:mm:ss"), play.Text("resultCont/viewport/content/0R/Time"));
            NoErrors(play);
        }

        [Fact]
        public void ClaimTheSelectedWinningTicketOrTheMessagesForNoneALosingOneAndTheOpenDraw()
        {
            // Payout on claim keeps the round's 10100 unpaid, so the claim below is what moves the
            // balance.
            Play play = Open(payout: Payout.OnClaim);
            Ticket won = play.Server.tickets[0];
            Ticket open = Seed(play, DateTime.Now, openDraw: true);
            long balance = play.Server.accounts[0].balance;
            play.Do("click TC(Clone)/infoBtn", "click historyTab/claimBtn", "wait 0.5");   // none selected: nothing asked
            Assert.False(won.claimed);

            // The open-draw ticket is refused in the client with a message; no wait is needed for
            // a reply.
            play.Do("click " + Rows + open.id, "click historyTab/claimBtn");
            Assert.Equal(Constants.LAST_SPIN_CANT_CLAIM, Msg(play));

            play.Do("click " + Rows + won.id, "click historyTab/claimBtn", "wait 0.5");
            Assert.Equal(Constants.TICKET_CLAIMED, Msg(play));
            Assert.True(won.claimed);
            // The claim pays the whole 10100 (100 on seat 5 plus 10000 on 345) into the game's
            // balance label.
            Assert.Equal((balance + 10100).ToString(), play.Text("TC(Clone)/gameBalTxt"));
            Assert.Equal("DONE", play.Text(Rows + won.id + "/ClaimTxt"));

            play.Do("click historyTab/claimBtn", "wait 0.5");  // claimed already, as a losing one
            Assert.Equal(Constants.INVALID_CLAIM, Msg(play));
            NoErrors(play);
        }

        [Fact]
        public void ClaimAllClaimsTheWinsOfTheChosenRange()
        {
            Play play = Open(payout: Payout.OnClaim);
            Ticket today = play.Server.tickets[0], old = Seed(play, Earlier), older = Seed(play, Earlier.AddDays(-2));
            long balance = play.Server.accounts[0].balance;
            play.Do("click TC(Clone)/infoBtn");
            // Only the from date is picked, so the range runs from Earlier to the to-calendar's
            // own date. That covers today's ticket and the one at Earlier, but not the one two
            // days earlier.
            Pick(play, "historyTab/fromDate", Earlier);
            play.Do("click historyTab/allClaimBtn", "wait 0.5");
            Assert.Equal(Constants.ALL_TICKETS_CLAIMED, Msg(play));
            Assert.True(today.claimed && old.claimed);
            Assert.False(older.claimed);
            // Both wins in range are paid: 10100 + 500.
            Assert.Equal((balance + 10100 + 500).ToString(), play.Text("TC(Clone)/gameBalTxt"));
            NoErrors(play);
        }

        [Fact]
        public void CancelATicketOfTheOpenDrawButNotOneDrawn()
        {
            Play play = Open();
            Ticket drawn = play.Server.tickets[0];
            Ticket open = Seed(play, DateTime.Now, openDraw: true);
            long balance = play.Server.accounts[0].balance;
            play.Do("click TC(Clone)/infoBtn", "click " + Rows + open.id, "click historyTab/cancelBtn", "wait 0.5");
            Assert.Equal(Constants.TICKET_CANCELED, Msg(play));
            Assert.True(open.cancelled);
            // Cancelling refunds the seeded stake of 50.
            Assert.Equal((balance + 50).ToString(), play.Text("TC(Clone)/gameBalTxt"));
            Assert.Equal("CANCELLED", play.Text(Rows + open.id + "/ClaimTxt"));

            play.Do("click " + Rows + drawn.id, "click historyTab/cancelBtn", "wait 0.5");
            Assert.Equal(Constants.TICKET_CANCEL_FAILED, Msg(play));
            Assert.False(drawn.cancelled);
            // Exactly one delete request appears in the log: the open ticket's.
            Assert.Single(play.Log, l => l.EndsWith(" delete ticket"));     // no request sent for the drawn one
            NoErrors(play);
        }

        [Fact]
        public void DetailsOfATicketOfTriplesOnlyFitItsRowsAndOfOneNoLongerListedShowNothing()
        {
            Play play = Open(round: false);
            // A single bet on the triple seat "345" dated now, so today's list holds it and its
            // details show the "345D" row.
            Ticket triple = Seed(play, DateTime.Now, seat: "345");
            Seed(play, Earlier);
            play.Do("click TC(Clone)/infoBtn", "click " + Rows + triple.id, "click historyTab/detailsBtn");
            const string Details = "betDetailsTab/betDetailsConstant/viewport/content";
            RectTransform content = play.Find(Details).GetComponent<RectTransform>(), row = play.Find(Details + "/345D").GetComponent<RectTransform>();
            // Row positions run downward with negative y, so the content's height must reach the
            // row's bottom edge: -y plus the row's height.
            Assert.True(content.sizeDelta.y >= -row.localPosition.y + row.sizeDelta.y);

            Pick(play, "historyTab/fromDate", Earlier);     // another day's tickets, without the selected one
            Pick(play, "historyTab/toDate", Earlier);
            // Details are asked for a selection that the new list no longer holds, and the details
            // tab must stay closed.
            play.Do("click historyTab/viewBtn", "click historyTab/detailsBtn");
            Assert.False(play.Shown("betDetailsTab"));
            NoErrors(play);
        }

        [Fact]
        public void SpinToWinsEndPointTotalLeavesOutACancelledTicket()
        {
            // Spin To Win's buttons sit at the top level of the scene, so its paths carry no game
            // clone prefix.
            Play play = new Play().LogIn().Do("click STW1", "wait 2");
            Ticket cancelled = Seed(play, DateTime.Now, game: "STW1");
            cancelled.cancelled = true;     // before its draw: no win
            cancelled.win = 0;
            play.Do("click infoBtn", "click infoPanel/historyBtn");
            Assert.Equal("CANCELLED", play.Text(Rows + cancelled.id + "/ClaimTxt"));
            // The cancelled ticket's play of 50 is left out, so the end point total is 0 rather
            // than 50.
            Assert.Equal("0", play.Text("historyTab/endPTotalT"));
            NoErrors(play);
        }

        [Fact]
        public void RoulettesTicketsOfTheCalendarsAndItsResultsAreItsOwn()
        {
            Play play = new Play().LogIn();
            play.Server.random = new FixedRandom(17);     // RT1 draws "17"
            play.Server.rooms.Find(r => r.name == "RT1").secondsLeft = 5;
            // "wait 20" outlasts the shortened 5-second round, so RT1 has drawn its "17" before
            // the info panel opens.
            play.Do("click RT1", "wait 20");
            Ticket rt = Seed(play, DateTime.Now, openDraw: true, game: "RT1");
            // An open TC1 ticket of the same day, which RT1's history must not list.
            Seed(play, DateTime.Now, openDraw: true);
            play.Do("click infoBtn", "click infoPanel/historyBtn", "click historyTab/viewBtn");
            Assert.Equal(new[] { rt.id.ToString() }, Shown(play, "gameHistoryCont"));

            play.Do("click infoPanel/resultBtn");
            Assert.Equal("17-N", play.Text("resultCont/viewport/content/0R/Result"));
            Pick(play, "resultTab/resultDate", Earlier);
            play.Do("click resultTab/viewBtn");
            // No results were seeded for that date, so the roulette results list is empty.
            Assert.Empty(Shown(play, "resultCont"));
            NoErrors(play);
        }

        [Fact]
        public void WithTheTicketServerDownHistoryResultsAndReportStopLoading()
        {
            Play play = Open(round: false);
            // With the HTTP side stopped, each request fails; the loading panels must still close
            // and the report button must turn usable again.
            play.Server.http.Stop();
            play.Do("click TC(Clone)/infoBtn");
            Assert.False(play.Shown("historyTab/historyLoadingPanel"));
            play.Do("click infoPanel/resultBtn");
            Assert.False(play.Shown("resultTab/resultLoadingPanel"));
            play.Do("click infoPanel/reportBtn");
            Assert.True(play.Find("infoPanel/reportBtn").GetComponent<Button>().interactable);
            NoErrors(play);
        }

        [Fact]
        public void ReportFromTheGameHistoryCountsEachTicketOnce()
        {
            Play play = Open();
            // The report is summed from the history list, and one ticket of 20 must give 20.00,
            // not a multiple of it.
            UIManager.Instance.calculateReportFromGameHistory = true;
            play.Do("click TC(Clone)/infoBtn", "click infoPanel/reportBtn");
            Assert.Equal("20.00", play.Text("reportTab/bet"));
            NoErrors(play);
        }

        [Fact]
        public void ReportOfTodayAndOfADateRangeWithPlayedWonAndEndPointTotals()
        {
            Play play = Open();
            Seed(play, Earlier);
            play.Do("click TC(Clone)/infoBtn", "click infoPanel/reportBtn");
            Assert.Equal("20.00", play.Text("reportTab/bet"));
            // Won counts both of the round's prizes: 100 + 10000.
            Assert.Equal("10100.00", play.Text("reportTab/win"));
            Assert.Equal("-10080.00", play.Text("reportTab/endPoint"));

            Pick(play, "reportTab/fromDate", Earlier);
            play.Do("click reportTab/viewBtn");
            // Earlier through today holds both tickets: played 20 + 50 = 70 and won 10100 + 500 =
            // 10600. The seeded win is still unclaimed, while Open's ticket was paid at its draw.
            Assert.Equal("70.00", play.Text("reportTab/bet"));
            Assert.Equal("10600.00", play.Text("reportTab/win"));
            Assert.Equal("500.00", play.Text("reportTab/unclaim"));
            // 70 played less the 10100 paid out gives -10030; the unclaimed 500 does not count.
            Assert.Equal("-10030.00", play.Text("reportTab/endPoint"));     // played less claimed
            NoErrors(play);
        }
    }
}
