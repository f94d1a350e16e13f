/*
 * Handles keyboard use on the login panel. It focuses the login button at start, moves focus to
 * the control below on Tab, and submits the login through LoginController on Enter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Aptitude;

public class Login : MonoBehaviour
{
    private Animator animator;

    public Button loginButton;
    public InputField usernameField;
    EventSystem system;
    public Toggle rememberMe;

    void Start()
    {
        system = EventSystem.current;
        system.SetSelectedGameObject(loginButton.gameObject, new BaseEventData(system));
    }

    private void OnEnable()
    {
        
    }

    public void OnSignUp()
    {
        UIManager.Instance.signupPanel.SetActive(true);
    }

    public void EnableBtnHolderBg(bool enable)
    {
    }

    public void PlayLoaderAnim()
    {
    }


    public void StopLoaderAnim()
    {
    }

    
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if(system.currentSelectedGameObject)
            {
               // Assumes the selected object has a Selectable; navigation follows each control's
               // down link.
               Selectable nextSelection =  system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();
                if(nextSelection!=null)
                {
                    InputField inputFld = nextSelection.GetComponent<InputField>();
                    if (inputFld != null)
                    {
                        // A simulated click activates the input field so typing goes into it right
                        // away.
                        inputFld.OnPointerClick(new PointerEventData(system));
                    }
                    system.SetSelectedGameObject(nextSelection.gameObject, new BaseEventData(system));
                }
    
            }
          
        }

        // Any of the three Enter checks submits the login, whichever control has focus.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown("enter"))
        {
            GameObject.Find("Main Camera").GetComponent<Aptitude.LoginController>().OnLoginButtonClick();
        }
    }
}
