using UnityEngine;

// Double Chance bet trays: ButtonControl's single and double trays (DC has no triple tray), over the
// GameDCPrint bet containers instead of Game's.
public class ButtonControlDC : ButtonControl
{
    /// <summary>
    /// Triple arrays are emptied so the inherited loops over triple trays and buttons do nothing.
    /// </summary>
    void Awake()
    {
        triple = new buttonTray[0];
        TripleButtons = new UISetup[0];
        EnableWinHightLight(false);
        HighLightValueCheck();
    }

    // GameDCPrint.Init has cloned the seats by now (UIManager inits the game before activating it)
    void Start()
    {
        GameDCPrint game = UIManager.Instance.game.GetComponent<GameDCPrint>();
        singleButtons = game.singleBetContainer.GetComponentsInChildren<UISetup>();
        doublebuttons = game.doubleBetContainer.GetComponentsInChildren<UISetup>();
        for (int i = 0; i < 2; i++)
        {
            currentBC(i).transform.position = defaultLeftPos.position;
            BetTrayArrows[i].sprite = (open);
        }
    }

    /// <summary>
    /// Any ID other than 0 returns the double tray, because this screen has no triple tray.
    /// </summary>
    protected override GameObject currentBC(int ID)
    {
        GameDCPrint game = UIManager.Instance.game.GetComponent<GameDCPrint>();
        if (ID == 0)
            return game.singleBetContainer.transform.parent.gameObject;
        return game.doubleBetContainer.transform.parent.gameObject;
    }
}
