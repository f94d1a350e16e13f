/*
 * Drives a password-change dialog. Enabling it clears all three fields. OnChange reads the fields,
 * shows an alert and stops if any is blank or whitespace-only, or if the new and confirm entries
 * differ. Otherwise it sends a "password_change" extension request with the new and current
 * passwords through SFSConnect. Update lets Tab move focus down the fields, wrapping to
 * curPassword, and lets either Enter key submit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Aptitude;
using System;

public class PasswordDialog : MonoBehaviour {

    public InputField newPassword;
    public InputField curPassword;
    public InputField confirmPassword;

    public GameObject ChangeButton;

    EventSystem system;

    void Start()
    {
        system = EventSystem.current;
        // Preselects ChangeButton, so the Tab handling in Update has a current selection to start
        // from.
        system.SetSelectedGameObject(ChangeButton, new BaseEventData(system));
        
    }

    public void OnCancel()
    {
        gameObject.SetActive(false);
    }

    public void OnChange()
    {
        string newP = newPassword.text;
        string curP = curPassword.text;
        string conP = confirmPassword.text;

        // Each field must hold at least one non-whitespace character. The Trim check is what
        // rejects inputs made only of spaces.
        if (newP == "" || newP.Trim().Length == 0 || curP == "" || curP.Trim().Length == 0 || conP == "" || conP.Trim().Length == 0)
        {
            UIManager.Instance.ShowAlertDialog(Constants.PASSWORD_CHANGED_EMPTY);
            return;
        }

        // The comparison is ordinal and case-sensitive. The current password is not checked here
        // and is sent as typed.
        if (!newP.Equals(conP))
        {
            UIManager.Instance.ShowAlertDialog(Constants.PASSWORD_CHANGED_CONF_INVALID);
            return;
        }
        
        Sfs2X.Entities.Data.SFSObject dataObject = new Sfs2X.Entities.Data.SFSObject();

        // Only the new and current passwords are sent; the confirm value is used only for the
        // local check.
        dataObject.PutText("new_password", newP);
        dataObject.PutText("cur_password", curP);
        dataObject.PutUtfString("cmd", "password_change");

        SFSConnect.Instance.SendExtensionRequest("password_change", dataObject);
    }

    private void OnEnable()
    {
        newPassword.text = "";
        curPassword.text = "";
        confirmPassword.text = "";

    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Tab) && system.currentSelectedGameObject)
        {
            // FindSelectableOnDown follows the navigation set on the selected Selectable. When
            // nothing lies below, focus wraps to curPassword.
            Selectable next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();
            if (next == null)
            {
                next = curPassword.GetComponent<Selectable>();
            }
            if (next != null)
            {
                InputField inputfield = next.GetComponent<InputField>();
                if (inputfield != null)
                {
                    inputfield.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(system));  //if its an input field, also set the text caret
                }

                system.SetSelectedGameObject(next.gameObject, new UnityEngine.EventSystems.BaseEventData(system));
            }
        }

        // Each Enter press calls OnChange again, so the validation alerts or the request repeat on
        // every press.
        if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown("enter"))
        {
            OnChange();
        }
    }
}
