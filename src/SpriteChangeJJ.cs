/*
 * Switches its Image between an Animator-driven animation and a fixed sprite taken from GameJoker
 * in Start.
 */
using UnityEngine;

public class SpriteChangeJJ : MonoBehaviour
{
    public Sprite currentSprite;
    private GameJoker gj;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Animator>().enabled = false;
        gj = UIManager.Instance.game.GetComponent<GameJoker>();
        currentSprite = gj.normalSprite;
        GetComponent<UnityEngine.UI.Image>().sprite = currentSprite;

    }
    public void SpriteChange()
    {
        GetComponent<Animator>().enabled = false;
        GetComponent<UnityEngine.UI.Image>().sprite = currentSprite;
    }

    public void PlayAnimation()
    {
        GetComponent<Animator>().enabled = true;
        // SpriteChange is called by name seven seconds later to stop the Animator and restore
        // currentSprite; each call queues another such invoke.
        Invoke("SpriteChange", 7);
    }
}
