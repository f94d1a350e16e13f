using UnityEngine;
using UnityEngine.UI;

// Sign-up panel (UIManager.signupPanel), opened by Login.OnSignUp.
public class Signup : MonoBehaviour
{
    public InputField[] inputFields;

    // At start: empty fields, panel hidden
    public void Init()
    {
        foreach (InputField field in inputFields)
        {
            field.text = "";
        }
        gameObject.SetActive(false);
    }
}
