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
        GameObject chip1;
        chip1 = Instantiate(UIManager.Instance.game.GetComponent<GameR>().wheelBetChipPrefab, transform);
        chip1.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        chip1.transform.localPosition = new Vector3(0f, 0f, 0f);
        chip1.name = this.gameObject.name + "C";
        chip = chip1;
        chip1.SetActive(false);
    }

}
