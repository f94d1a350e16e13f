/*
 * Enabling the panel shows the shared alert with a no-internet message and hooks its close event
 * so that closing quits the application; disabling removes the hook.
 */
using UnityEngine;
using UnityEngine.UI;
using Aptitude;

public class NetworkErrorPanel : MonoBehaviour
{
    public AlertDialog alertDialog;
	void Start ()
    {
		
	}

    private void OnEnable()
    {
        alertDialog.gameObject.SetActive(true);
        alertDialog.SetText("Unable to connect internet....");
        alertDialog.onClose += OnClose;
    }

    private void OnDisable()
    {
        alertDialog.onClose -= OnClose;
    }

    public void OnClose()
    {
        Application.Quit();

    }
    void Update ()
    {
		
	}
}
