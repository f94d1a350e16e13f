using System;
using StubServer;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // A game's info panel (InfoPanel): tab buttons and close; rules and pay check tabs; the history tab (ticket
        // rows, two calendars and view, claim / cancel / claim all / details, totals) with its bet details; the result
        // tab (result rows, a calendar and view); the report tab (Report: two calendars, view, print, its totals).
        // The row prefabs are kept under an inactive "prefabs" child. Points InfoPanel's address at the server
        // stand-in's HTTP side.
        public static GameObject BuildInfoPanel(Transform parent)
        {
            GameServer server = GameObject.Find("GameServer")?.GetComponent<GameServer>();
            InfoPanel.serverUrl = "http://127.0.0.1:" + (server != null ? server.HttpPort : 8088);

            InfoPanel info = Add<InfoPanel>(parent, "infoPanel");
            Transform panel = info.transform;
            info.showAllHistory = true;
            info.buttonBG = Add<Image>(panel, "buttonBG");
            info.rulesBtn = ButtonOn(panel, "rulesBtn", info.OnRulesPressed);
            ButtonOn(panel, "payCheckBtn", info.OnPayCheckPressed);
            info.historyBtn = ButtonOn(panel, "historyBtn", info.OnHistoryPressed);
            info.resultBtn = ButtonOn(panel, "resultBtn", info.OnResultPressed);
            info.reportBtn = ButtonOn(panel, "reportBtn", info.OnReportPressed);
            ButtonOn(panel, "closeBtn", info.OnCloseInfoDialog);
            info.rulesTab = Make(panel, "rulesTab");
            info.payCheckTab = Make(panel, "payCheckTab");

            // history: rows in gameHistoryCont/viewport/content
            info.historyTab = Make(panel, "historyTab");
            Transform history = info.historyTab.transform;
            info.gameHistoryCont = InfoList(history, "gameHistoryCont");
            info.gameHistory1 = InfoCalendar(history, "fromDate");
            info.gameHistory2 = InfoCalendar(history, "toDate");
            InfoWire(Add<Button>(history, "viewBtn"), InfoViewHistory);
            info.claimButtonGH = ButtonOn(history, "claimBtn", info.ClaimTicket);
            info.cancelButtonGH = ButtonOn(history, "cancelBtn", info.DeleteTicket);
            info.allClaimButtonGH = ButtonOn(history, "allClaimBtn", info.AllClaimTicket);
            info.detailsButtonGH = ButtonOn(history, "detailsBtn", info.DetailsPressed);
            info.playTotalT = Add<Text>(history, "playTotalT");
            info.wonTotalT = Add<Text>(history, "wonTotalT");
            info.endPTotalT = Add<Text>(history, "endPTotalT");
            info.commTotalTxt = Add<Text>(history, "commTotalTxt");
            info.historyLoadingPanel = Make(history, "historyLoadingPanel");

            // a selected ticket's bets: rows in betDetailsConstant/viewport/content
            info.betDetailsTab = Make(panel, "betDetailsTab");
            info.betDetailsConstant = InfoList(info.betDetailsTab.transform, "betDetailsConstant");
            InfoWire(Add<Button>(info.betDetailsTab.transform, "closeBtn"), InfoCloseParent);
            info.betDetailsTab.SetActive(false);

            // results: rows in resultCont/viewport/content
            info.resultTab = Make(panel, "resultTab");
            Transform result = info.resultTab.transform;
            info.resultCont = InfoList(result, "resultCont");
            info.resultCalendar = InfoCalendar(result, "resultDate");
            InfoWire(Add<Button>(result, "viewBtn"), InfoViewResults);
            info.resultLoadingPanel = Make(result, "resultLoadingPanel");

            // the sales report
            Report report = Add<Report>(panel, "reportTab");
            info.reportTab = report.gameObject;
            Transform rep = report.transform;
            report.gameHistory0 = InfoCalendar(rep, "fromDate");
            report.gameHistory1 = InfoCalendar(rep, "toDate");
            ButtonOn(rep, "viewBtn", report.OnViewReultPresed);
            ButtonOn(rep, "printBtn", report.PrintReport);
            report.date = Add<Text>(rep, "date");
            report.userName = Add<Text>(rep, "userName");
            report.bet = Add<Text>(rep, "bet");
            report.win = Add<Text>(rep, "win");
            report.endPoint = Add<Text>(rep, "endPoint");
            report.commi = Add<Text>(rep, "commi");
            report.claim = Add<Text>(rep, "claim");
            report.unclaim = Add<Text>(rep, "unclaim");
            report.ntp = Add<Text>(rep, "ntp");
            report.ntpPer = Add<Text>(rep, "ntpPer");

            // row prefabs (assets): a ticket row (named by its ticket id when shown; a click selects it), a result
            // row, a bet row; ResultTxt/Result carry the card image and its texts of JJ and LC12
            Transform prefabs = Make(panel, "prefabs").transform;
            prefabs.gameObject.SetActive(false);
            GameObject row = Make(prefabs, "gameHistoryRow");
            row.AddComponent<Image>();
            row.AddComponent<Button>();
            foreach (string name in new[] { "TicketID", "GameIdTxt", "BetTxt", "WonTxt", "EndPTxt", "CommTxt", "ClaimTxt", "ResultTxt", "DrawTimeTxt", "TicketTimeTxt" })
            {
                Add<Text>(row.transform, name);
            }
            InfoCardParts(row.transform.Find("ResultTxt"), 2);
            info.gameHistoryPrefab = row;
            info.resultPrefab = Make(prefabs, "resultRow");
            Add<Text>(info.resultPrefab.transform, "Time");
            InfoCardParts(Add<Text>(info.resultPrefab.transform, "Result").transform, 1);
            info.BetDetailsItem = Make(prefabs, "betRow");
            Add<Text>(info.BetDetailsItem.transform, "seat").gameObject.AddComponent<Image>();
            Add<Text>(info.BetDetailsItem.transform, "chips");
            Add<Text>(info.BetDetailsItem.transform, "prize");
            Add<Text>(info.BetDetailsItem.transform, "more");

            Host.FillPlaceholders(info.gameObject);
            return info.gameObject;
        }

        // a scroll view: list/viewport/content, the rows' parent
        static GameObject InfoList(Transform parent, string name)
        {
            GameObject list = Make(parent, name);
            Make(Make(list.transform, "viewport").transform, "content");
            return list;
        }

        // an Image and `texts` Texts under a result's text
        static void InfoCardParts(Transform parent, int texts)
        {
            Add<Image>(parent, "card");
            for (int i = 0; i < texts; i++)
            {
                Add<Text>(parent, "text" + i);
            }
        }

        // a date picker: a click on it opens its popup (child 0) of month "prev"/"next" and days "1".."31"
        static CalendarController InfoCalendar(Transform parent, string name)
        {
            CalendarController calendar = Add<CalendarController>(parent, name);
            GameObject popup = Make(calendar.transform, "popup");
            calendar.monthText = Add<Text>(popup.transform, "month");
            InfoWire(Add<Button>(popup.transform, "prev"), InfoCalendarMonth);
            InfoWire(Add<Button>(popup.transform, "next"), InfoCalendarMonth);
            for (int day = 1; day <= 31; day++)
            {
                InfoWire(Add<Button>(popup.transform, day.ToString()), InfoCalendarDay);
            }
            popup.SetActive(false);
            calendar.dateText = Add<Text>(calendar.transform, "dateText");
            calendar.gameObject.AddComponent<Button>().onClick.AddListener(calendar.ShowCalendar);
            return calendar;
        }

        // the Inspector's calls with an argument, bound to the button so that clones call their own
        static void InfoWire(Button button, Action<Button> call)
        {
            button.gameObject.AddComponent<Image>();
            button.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), button, call.Method));
        }

        static void InfoCalendarDay(Button day) => day.GetComponentInParent<CalendarController>().SelectDay(int.Parse(day.name));
        static void InfoCalendarMonth(Button step) => step.GetComponentInParent<CalendarController>().ChangeMonth(step.name == "next" ? 1 : -1);
        static void InfoViewHistory(Button view) => view.GetComponentInParent<InfoPanel>().viewResultPressed(true);
        static void InfoViewResults(Button view) => view.GetComponentInParent<InfoPanel>().viewResultPressed(false);
        static void InfoCloseParent(Button close) => close.transform.parent.gameObject.SetActive(false);
    }
}
