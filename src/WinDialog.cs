/*
 * Fills up to four win labels and shows or hides its own GameObject. DisableDia hides the dialog
 * and resets its scale to one, so the next show starts at normal size.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinDialog : MonoBehaviour
{
    public Text winTxt;
    public Text winSingleTxt;
    public Text winDoubleTxt;
    public Text winTripleTxt;
       

    public void SetWinData(string winChips, string singleWinChips, string doubleWinChips, string tripleWinChips)
    {
        // A Unity object tests false when unassigned or destroyed, so missing labels are skipped.
        if (winTxt)
        {
            winTxt.text = winChips;
        }

        if (winSingleTxt)
        {
            winSingleTxt.text = singleWinChips;
        }

        if (winDoubleTxt)
        {
            winDoubleTxt.text = doubleWinChips;
        }

        if (winTripleTxt)
        {
            winTripleTxt.text = tripleWinChips;
        }
    }
    public void DisableDia()
    {
        gameObject.SetActive(false);
        Resize();
    }
    public void Resize()
    {
        gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
    public void EnableDialog(bool enable)
    {
        gameObject.SetActive(enable);
    }
}
