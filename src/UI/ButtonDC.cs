using Aptitude;
using UnityEngine;
using UnityEngine.UI;

// Double Chance seat ("0".."9" single, "00".."99" double): a UISetup, whose DOUBLE_CHANCE branches bet, undo
// and show the stake; only clear() differs, as it resets the GameDCPrint screen where UISetup resets Game's.
public class ButtonDC : UISetup
{
    public override void clear()
    {
        var uIManager = UIManager.Instance;
        var gameController = GameController.Instance;

        //reset Text
        Text label = gameObject.transform.GetChild(0).GetComponent<Text>();
        label.fontSize = name.Length == 1 ? 25 : 18;
        label.alignment = TextAnchor.MiddleCenter;
        label.text = name;
        label.color = new Color32(0, 0, 0, 255);
        gameObject.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

        gameObject.transform.GetChild(1).GetComponent<Text>().text = "";
        gameObject.transform.GetChild(1).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;

        GetComponent<Image>().sprite = redBtn ? uIManager.redImg : uIManager.greenImg;

        chipValue = 0;
        gameController.seatBetDict.Remove(seat);
        betHistory.Clear();
        lastBet = 0;
        if (gameController.seatBetDict.Count <= 0) {
            uIManager.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
            uIManager.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
            uIManager.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
            uIManager.RemoveMode = false;
            uIManager.SwitchDouble(false);
            uIManager.game.GetComponent<GameDCPrint>().chipHighLight.SetActive(true);
            uIManager.ResetInplayBets();
        }
    }
}
