/*
 * Hides its own GameObject when OnClose is called.
 */
using UnityEngine;

public class Popup : MonoBehaviour {

    public void OnClose()
    {
        gameObject.SetActive(false);
    }   
}
