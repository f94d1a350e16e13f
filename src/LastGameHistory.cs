/*
 * Fills one history row's four text fields from a game record and destroys the row when it is
 * closed.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class LastGameHistory : MonoBehaviour
{
    public Text timeTxt;
    public Text betAmtTxt;
    public Text winAmtTxt;
    public Text spinTxt;

    public void SetData(string time, int betAmt, int winAmt, string spin)
    {
        // ParseExact with the invariant culture accepts only the two listed patterns, which differ
        // just in the zone tag, and rewrites the time as month/day/year on a 24-hour clock; any
        // other string throws FormatException before any field is set.
        timeTxt.text = DateTime.ParseExact(time, new[] { "ddd MMM dd HH:mm:ss CEST yyyy", "ddd MMM dd HH:mm:ss CET yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None).ToString("MM/dd/yyyy HH:mm:ss");
        betAmtTxt.text = betAmt.ToString();
        winAmtTxt.text = winAmt.ToString();
        spinTxt.text = spin;
    }
    public void OnClose()
    {
        Destroy(this.gameObject);
    }
}
