using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// Date picker of InfoPanel and Report: a field showing the chosen day; child 0 is the popup of day buttons of one month.
public class CalendarController : MonoBehaviour
{
    public Text dateText;   // shows the chosen day
    public Text monthText;  // popup title: the month that the day buttons pick from

    DateTime chosen = DateTime.Today;
    DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

    // Chosen day (midnight) as epoch milliseconds, the form the report server takes
    public string date
    {
        // Subtracts the 1970 epoch with no time-zone conversion, so local midnight counts as if it
        // were UTC. The day after the epoch gives "86400000".
        get { return ((long)(chosen - new DateTime(1970, 1, 1)).TotalMilliseconds).ToString(); }
    }

    // Chosen day for print
    public string dateM
    {
        get { return chosen.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture); }
    }

    void Start()
    {
        dateText.text = dateM;
    }

    // Date field's button: opens (on the chosen month) or closes the popup
    public void ShowCalendar()
    {
        GameObject popup = transform.GetChild(0).gameObject;
        // Reopening always returns to the chosen month and drops any browsing.
        month = new DateTime(chosen.Year, chosen.Month, 1);
        monthText.text = month.ToString("MMMM yyyy", CultureInfo.InvariantCulture);
        popup.SetActive(!popup.activeSelf);
    }

    // Popup's previous / next month buttons (-1 / +1)
    public void ChangeMonth(int step)
    {
        month = month.AddMonths(step);
        monthText.text = month.ToString("MMMM yyyy", CultureInfo.InvariantCulture);
    }

    // Popup's day buttons (1..31): choose that day of the shown month and close the popup
    public void SelectDay(int day)
    {
        // Clamped to the shown month, so day 31 in a 30-day month picks the 30th.
        chosen = new DateTime(month.Year, month.Month, Math.Min(day, DateTime.DaysInMonth(month.Year, month.Month)));
        dateText.text = dateM;
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
