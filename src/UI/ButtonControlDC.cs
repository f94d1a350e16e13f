using UnityEngine;

// Double Chance bet trays: ButtonControl's single and double trays (DC has no triple tray), over the
// GameDCPrint bet containers instead of Game's.
public class ButtonControlDC : ButtonControl
{
    void Awake()
    {
        triple = new buttonTray[0];
        TripleButtons = new UISetup[0];
        EnableWinHightLight(false);
        HighLightValueCheck();
    }

    void Start()
    {
        for (int i = 0; i < 2; i++)
        {
            currentBC(i).transform.position = defaultLeftPos.position;
            BetTrayArrows[i].sprite = (open);
        }
    }

    // the seats are cloned by GameDCPrint.Init after Start: take them when the stakes are summed
    public new void Inplay(int seat, int curbet, bool enable)
    {
        GameDCPrint game = UIManager.Instance.game.GetComponent<GameDCPrint>();
        singleButtons = game.singleBetContainer.GetComponentsInChildren<UISetup>();
        doublebuttons = game.doubleBetContainer.GetComponentsInChildren<UISetup>();
        base.Inplay(seat, curbet, enable);
    }

    protected override GameObject currentBC(int ID)
    {
        GameDCPrint game = UIManager.Instance.game.GetComponent<GameDCPrint>();
        if (ID == 0)
            return game.singleBetContainer.transform.parent.gameObject;
        return game.doubleBetContainer.transform.parent.gameObject;
    }
}
