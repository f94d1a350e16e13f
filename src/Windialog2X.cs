/*
 * Shows a power-spin win: the per-spin amount, the total, and a multiplier image. DisableDia hides
 * the dialog and resets its scale to one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Windialog2X : MonoBehaviour
{
    public Text winAmout;
    public Text totalWinAmout;
    public Image powerSpinImage;
    public Sprite[] powerSpinImages;
    public void SetWinData(string winChips, int powerSpin)
    {
        Debug.Log(winChips + " winchips");
        
        // A multiplier of 1 or less leaves both texts and the image unchanged.
        if (powerSpin > 1)
        {
            // Integer division, e.g. "250" with powerSpin 3 shows 83; winChips must parse as an
            // int.
            winAmout.text = (int.Parse(winChips) / powerSpin).ToString();
            totalWinAmout.text = winChips;
            // Multipliers 2 to 5 use powerSpinImages 0 to 3; any other value keeps the current
            // sprite.
            switch (powerSpin)
            {
                case 2:
                    powerSpinImage.sprite = powerSpinImages[0];
                    break;
                case 3:
                    powerSpinImage.sprite = powerSpinImages[1];
                    break;
                case 4:
                    powerSpinImage.sprite = powerSpinImages[2];
                    break;
                case 5:
                    powerSpinImage.sprite = powerSpinImages[3];
                    break;
            }
        }        
    }
    public void DisableDia()
    {        
        gameObject.SetActive(false);
        Resize();
    }
    public void EnableDialog(bool enable)
    {
        gameObject.SetActive(enable);
    }
    public void Resize()
    {
        gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
}
