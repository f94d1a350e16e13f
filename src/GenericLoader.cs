using UnityEngine;
using UnityEngine.UI;

// Game loader (UIManager.gameLoader): a progress bar and a caption.
public class GenericLoader : MonoBehaviour
{
    public Image loaderBar;
    public Text loaderText;

    /// <summary>
    /// progress runs from 0 to 1, and Image.fillAmount clamps values outside that range.
    /// </summary>
    public void SetProgress(float progress)
    {
        loaderBar.fillAmount = progress;
    }

    public void UpdateText(string text)
    {
        loaderText.text = text;
    }
}
