using Aptitude;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one message with a close button; onClose is the hook for whoever opened it.
/// </summary>
public class AlertDialog : MonoBehaviour
{
    public Text dialogText;
    public Button closeButton;
    public System.Action onClose;
    public bool quitB; // set when the dialog's button is to quit the game (server unreachable)

    public void Init()
    {

    }

    public void loadToggle()
    {

    }

    public void Awake()
    {
        
      
    }

    public void OnErrorFromServer(string title, string content)
    {

    }

    //the close button: hides the dialog and tells who listens; quits when the dialog is set to
    public void OnClose()
    {
        gameObject.SetActive(false);
        if (onClose != null)
        {
            onClose();
        }
        // The quit check comes after the onClose call, so listeners still run before the app
        // quits.
        if (quitB)
        {
            Application.Quit();
        }
    }

    public void ButtonEnable(bool enable)
    {
        closeButton.gameObject.SetActive(enable);
    }

    public void SetText(string msg)
    {
        dialogText.text = msg;
        // With best fit on, this caps the text at its set font size, so a long message can only
        // shrink it.
        dialogText.resizeTextMaxSize = dialogText.fontSize;
    }
}
