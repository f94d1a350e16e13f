using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The chip view under a BetButton or ButtonConnecter; seat says which of the two owns it.
/// </summary>
public class BetChip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    [HideInInspector]
    public Button undo;         // Button Field which will help us to set Visibility
    public bool seat;           // If it is true then the Undo through clicking chip is done else through long hold
    public string seatNo;       // Seat number get set from Bet Button and ButtonConnecter `who are the two parents of Bet Chip
    public Text chipHighLightTxt; // Text Field to Show the value placed on the RT2 Where The chip value won't There
        
    void Start()                // Called during the first frame
    {
        if (UIManager.Instance.gameType == UIManager.GameType.RT2)   // If the Game is RT2 
        {
            // Child 1 is the highlight panel: it stays hidden until a bet sets
            // chipHighLightTxt.parent.parent active, which is this same child.
            transform.GetChild(1).gameObject.SetActive(false);       // De-Activate Undo button Activation through clicking the chip instead of longhold the chip
            chipHighLightTxt = transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>();  //To show the value where the chip has been placed on ratrace track
        }
    }
    void Undo()                  // Undo Chip
    {
        // The owner is looked up by name, so owner names must be unique and the owner active;
        // otherwise Find returns null.
        GameObject gameObj = GameObject.Find(seatNo);
        if (seat)                // if it is true then its undoed through clicking on the chip
        {
            gameObj.GetComponent<BetButton>().Undo();  // gets the respective Button (seatno.) and throw the Undo
        }
        else
        {
            gameObj.GetComponent<ButtonConnecter>().Undo();
        }
    }
    public void OnPointerEnter(PointerEventData eventData)   // When Pointer Enters the visibility
    {
    }
    public void ShowUndo()                                   // Show Undo Button for RT1 && RT3
    {
        if (undo)                                            // Undo is Activated
        {
            undo.gameObject.SetActive(true);                 // Show Undo
        }

        // Each call restarts the timer, so the button hides 5 seconds after the latest call.
        CancelInvoke();                                      // an earlier show's hide is put off
        Invoke("HideUndo",5);                                // Invoke method to hide it after 5 seconds

    }
    private void HideUndo()                                  // Hides Undo button
    {
        if (undo)
        {
            undo.gameObject.SetActive(false);
        }
    }
    public void OnPointerExit(PointerEventData eventData)    // IPointerExitHandler will have this method again to resolve the error
    {
        
    }
    /// <summary>
    /// Must be started as a coroutine; the chip waits 1 s, glides to its local origin over 2.5 s,
    /// and is then destroyed, 3.5 s in all.
    /// </summary>
    public System.Collections.IEnumerator MoveToParent()        // A CoRoutine where for 1 second the chip visibiltiy is holded for RT2
    {
        yield return new WaitForSeconds(1);                     // At this time player can undo his bet
        LeanTween
            .moveLocal(this.gameObject, new Vector3(0, 0, 0), 2.5f)
            .setOnComplete(() =>
            {
                Debug.Log("Created");
                Destroy(this.gameObject);
            });
    }
}
