/*
 * Controls the win highlight visuals for several games, branching on UIManager's current game
 * type. Start caches the frame's Animator and stops it. Play jumps to a named animation state,
 * Stop disables the animator and restores frameImage, and Reset hides and empties the highlight
 * objects. Each method ignores game types that have no case in it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Highlight : MonoBehaviour {
	public GameObject midHighlight;
	public GameObject innerHighlight;
	public GameObject HighLightBG,HighlightG,frame;
	/// <summary>
	/// Starts as the frame's Animator, but PlayHighlightAnim in DOUBLE_CHANCE replaces it with
	/// HighlightG's, and that replacement stays in place for later calls.
	/// </summary>
	Animator animator;
	public Sprite frameImage;
//	Start method
	void Start () {
		animator = frame.GetComponent<Animator>();
		StopHighlightAnim();
	}
//	Method to Reset Highlights
	public void Reset(){
		switch(UIManager.Instance.gameType){
			case UIManager.GameType.TRIPLE_CHANCE :
			HighlightG.SetActive(false);
			HighlightG.transform.GetChild(0).GetComponent<Text>().text = "";
			HighlightG.transform.GetChild(1).GetComponent<Text>().text = "";
			HighlightG.transform.GetChild(2).GetComponent<Text>().text = "";	
			HighLightBG.SetActive(false);
			frame.SetActive(false);
			// Deactivates this component's own object as well, so the whole highlight stays hidden
			// until something reactivates it.
			gameObject.SetActive(false);
			break;

			case UIManager.GameType.GameS2W :
				HighLightBG.SetActive(false);
			break;
			
			case UIManager.GameType.DOUBLE_CHANCE :
			midHighlight.SetActive(false);
			midHighlight.transform.GetChild(0).GetComponent<Text>().text = "";
			innerHighlight.SetActive(false);
			innerHighlight.transform.GetChild(0).GetComponent<Text>().text = "";
			break;


			case UIManager.GameType.GameS2W2 :
			HighLightBG.SetActive(false);
			break;
		}
	}
//	PlayHighlightAnim
	public void PlayHighlightAnim(){
		switch(UIManager.Instance.gameType){
		case UIManager.GameType.TRIPLE_CHANCE :
			animator.enabled = true;
			animator.speed = 1f;
			// A fade time of 0 switches to the state without any blending.
			animator.CrossFade("HighLightSparkleTC",0f);
			break;

			case UIManager.GameType.DOUBLE_CHANCE :
			animator = HighlightG.GetComponent<Animator>();
			animator.CrossFade("HighLightSparkle",0f);
			break;

			case UIManager.GameType.GameS2W	:
			animator.enabled = true;
			animator.speed = 1f;
			animator.CrossFade("WheelFrame",0f);
			break;
		}
	}
//	STOP HighlightAnim
	public void StopHighlightAnim(){
		switch (UIManager.Instance.gameType) {
			case UIManager.GameType.GameS2W :
				// Disabling the animator leaves its last frame on screen, so the frame sprite is
				// put back to frameImage. The null check covers calls made before Start has cached
				// the animator.
				if (animator != null) {
					animator.speed = 1f;
					animator.enabled = false;
					frame.GetComponent<Image>().sprite = frameImage;
				}break;
			

			case UIManager.GameType.TRIPLE_CHANCE :	
				if (animator != null) {
					animator.speed = 1f;
					animator.enabled = false;
					frame.GetComponent<Image>().sprite = frameImage;
				}
			break;
		}
	}
}
