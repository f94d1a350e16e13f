/*
 * Gives each wheel marker its own hidden bet chip. On Start it turns off any ButtonConnecter, adds
 * a copy of GameR's wheelBetChipPrefab as a centred child at 0.8 scale, names it after the marker
 * plus "C" and stores it in chip, which stays null until Start has run.
 */
using UnityEngine;

public class WheelMarker : MonoBehaviour
{

    public GameObject chip;
    void Start()
    {



        if (GetComponent<ButtonConnecter>())
        {
            GetComponent<ButtonConnecter>().enabled = false;
        }
        GameObject wheelChip;
        wheelChip = Instantiate(UIManager.Instance.game.GetComponent<GameR>().wheelBetChipPrefab, transform);
        wheelChip.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        wheelChip.transform.localPosition = new Vector3(0f, 0f, 0f);
        wheelChip.name = this.gameObject.name + "C";
        chip = wheelChip;
        wheelChip.SetActive(false);
    }

}
