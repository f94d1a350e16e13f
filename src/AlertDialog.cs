using Aptitude;
using UnityEngine;
using UnityEngine.UI;

public class AlertDialog : MonoBehaviour
{
    public Text dialogText;
    public Button closeButton;
    public System.Action onClose;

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

    public void SetText(string msg)
    {
        dialogText.text = msg;
        dialogText.resizeTextMaxSize = (int)dialogText.fontSize;
    }
}
