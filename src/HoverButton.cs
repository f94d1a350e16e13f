/*
 * Chip buttons for the betting games: clicking one makes its chips value the current chip in
 * GameController and marks it in that game's UI. Each game type has its own branch. Most of them
 * reset the scale and selected flag of every sibling under the same parent, then resize the chosen
 * chip, mark it selected and move a chip highlight onto it. In GameJJ, Update keeps the joker
 * highlight on the selected chip every frame. Hover handling is passed to HandCursorButton.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Aptitude;

public class HoverButton : HandCursorButton,IPointerEnterHandler,IPointerExitHandler {
	public int chips;
	/// <summary>
	/// Cleared on sibling chips by the TC, DC, GameJJ, GameS2W2 and LC12 branches. GameS2W sets it
	/// without clearing siblings, and the RT branches never set it.
	/// </summary>
	public bool selected{get;set;}
	// Use this for initialization
	void Start () {
		// The listener passes this button's own chips value, so SelectChip receives the number set
		// on this instance.
		GetComponent<Button> ().onClick.AddListener (delegate()
		{
			SelectChip(chips);
		});
	}

	/// <summary>
	/// Runs every frame but acts only in GameJJ, copying the selected chip's local position onto
	/// the joker highlight.
	/// </summary>
	void Update(){
		switch (UIManager.Instance.gameType) {
		case UIManager.GameType.GameJJ :
			if (selected) {
				UIManager.Instance.game.GetComponent<GameJoker>().chipHighlight.localPosition = transform.localPosition;
			}
			break;
		}
	}

	// Hover Behaviors
	public void OnPointerEnter (PointerEventData eventData) {
		base.OnPointerEnter(eventData);
	}
//	Function to provide 3d effect
	public void Down(){
		transform.localScale = new Vector3 (0.95f, 0.95f, 0.95f);
    }
	
//	Function to provide 3d effect
    public void Up () {
		transform.localScale = new Vector3 (1f, 1f, 1f);
    }

	// Exit Behaviors
	public void OnPointerExit (PointerEventData eventData) {
		base.OnPointerExit(eventData);
	}

	/// <summary>
	/// Only shrinks the chip; the selection itself comes from the Button listener added in Start.
	/// </summary>
	public void OnPointerClick (PointerEventData eventData) {
		transform.localScale = new Vector3 (0.95f, 0.95f, 0.95f);
	}

//	Method to select a chip for the current game
    public void SelectChip(int chip)
	{
		// This press shrink stays only in branches that set no later scale, such as GameS2W, RT1,
		// RT2 and unhandled game types; every other branch overwrites it.
		transform.localScale = new Vector3 (0.95f, 0.95f, 0.95f);
		switch(UIManager.Instance.gameType){
			case UIManager.GameType.TRIPLE_CHANCE :			//	TC_Chip
				UIManager.Instance.RemoveMode = false;
				// The remove button is enabled only when at least one bet is already placed; with
				// an empty seatBetDict it is left as it was.
				if (GameController.Instance.seatBetDict.Count > 0) {
						UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, true);	//remove button interactable
				}

				AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);	// chips music

				// set all chips size to normal except for the selected chip
				int childCountTC = transform.parent.childCount;
				// Walks every child of the parent, so non-chip children are also rescaled to 1,
				// but only children that carry a HoverButton have selected cleared.
				for(int x=0; x<childCountTC; x++)
				{
					transform.parent.GetChild(x).transform.localScale = new Vector3 (1f, 1f, 1f);
					if(transform.parent.GetChild(x).GetComponent<HoverButton>())
					{
						transform.parent.GetChild(x).GetComponent<HoverButton>().selected = false;	//	set selected to false for all chips
					}
				}

				GameController.Instance.curChip= chip;	// set the chip in the game controller 
				// Scale 1 undoes the 0.95 press shrink, leaving the chosen chip the same size as
				// the others; the highlight object marks it instead.
				transform.localScale = new Vector3 (1f, 1.0f, 1f);
				UIManager.Instance.game.GetComponent<Game>().chipHighLight.SetActive(true);
				// The world position is copied, so the highlight lands on the chip whatever its
				// parent is.
				UIManager.Instance.game.GetComponent<Game>().chipHighLight.transform.position = transform.position;
				selected = true;	// set current selectedchip to true
			break;

			case UIManager.GameType.GameS2W :		//	S2WChips
				// GameS2W clears RemoveMode on GameSpinPrint rather than on UIManager, and leaves
				// the scale and selection of sibling chips untouched.
				UIManager.Instance.game.GetComponent<GameSpinPrint>().RemoveMode = false;
				int countS2W = transform.parent.childCount;
				GameController.Instance.curChip = chip;
				UIManager.Instance.game.GetComponent<GameSpinPrint>().SetChipHighLightPos(transform);
				selected = true;
			break;

			case UIManager.GameType.DOUBLE_CHANCE :				//	DC_Chip
				UIManager.Instance.RemoveMode = false;
				if (GameController.Instance.seatBetDict.Count > 0) {
					UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, true);
				}

				AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);

				// set all chips size to normal except for the selected chip
				int childCountDC = transform.parent.childCount;
				for(int x=0; x<childCountDC; x++)
				{
					transform.parent.GetChild(x).transform.localScale = new Vector3 (1f, 1f, 1f);
					if(transform.parent.GetChild(x).GetComponent<HoverButton>())
					{
						transform.parent.GetChild(x).GetComponent<HoverButton>().selected = false;
					}
				}
				GameController.Instance.curChip= chip;
				transform.localScale = new Vector3 (1f, 1.0f, 1f);
				UIManager.Instance.game.GetComponent<GameDCPrint>().chipHighLight.SetActive(true);
				UIManager.Instance.game.GetComponent<GameDCPrint>().chipHighLight.transform.position = transform.position;
				selected = true;
			break;

			
			case UIManager.GameType.GameJJ :				//	JJachips
				// GameJJ clears RemoveMode on GameJoker. The highlight is placed here once, and
				// Update then keeps it on the chip.
				UIManager.Instance.game.GetComponent<GameJoker>().RemoveMode = false;
				if (GameController.Instance.seatBetDict.Count > 0) {
						UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, true);
				}
				AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
				
				// set all chips size to normal except for the selected chip
				int childCountGJ = transform.parent.childCount;
				for(int x=0; x<childCountGJ; x++)
				{
					transform.parent.GetChild(x).transform.localScale = new Vector3 (1f, 1f, 1f);
					if(transform.parent.GetChild(x).GetComponent<HoverButton>())
					{
						transform.parent.GetChild(x).GetComponent<HoverButton>().selected = false;
					}
				}
				GameController.Instance.curChip= chip;
				transform.localScale = new Vector3 (1f, 1.0f, 1f);
				UIManager.Instance.game.GetComponent<GameJoker>().chipHighlight.gameObject.SetActive(true);
				UIManager.Instance.game.GetComponent<GameJoker>().chipHighlight.position = transform.position;
				selected = true;	// set current selectedchip to true
			break;

			// RT1 and RT2 leave positioning to their game's SetChipHighLightPos and set no
			// selected flag.
			case UIManager.GameType.RT1:		//RT12
				UIManager.Instance.RemoveMode = false;
				UIManager.Instance.game.GetComponent<GameR>().SetChipHighLightPos(transform);				
				GameController.Instance.curChip= chip;
			break;
			case UIManager.GameType.RT2:		//RT12
				UIManager.Instance.RemoveMode = false;
				UIManager.Instance.game.GetComponent<GameR2>().SetChipHighLightPos(transform);				
				GameController.Instance.curChip= chip;
			break;
			
			case UIManager.GameType.RT3:		//RT3
				UIManager.Instance.RemoveMode = false;
				GameController.Instance.curChip= chip;

				// RT3 resets the scale only of the chips listed in GameR3.selectedChip, not of the
				// parent's children, before enlarging this chip to 1.1.
				foreach (GameObject chipButton in UIManager.Instance.game.GetComponent<GameR3>().selectedChip) {
						chipButton.transform.localScale = new Vector3(1f, 1f, 1f);
					}

				transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				UIManager.Instance.game.GetComponent<GameR3>().SetChipHighLightPos(transform);				
			break;

			
			case UIManager.GameType.GameS2W2 :			//	S2Wchips2
				// This shrink is replaced by the 1.2 scale set after the sibling reset.
				transform.localScale = new Vector3 (0.95f, 0.95f, 0.95f);
				UIManager.Instance.game.GetComponent<GameSpin2>().RemoveMode = false;
				if (GameController.Instance.seatBetDict.Count > 0) {
						UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, true);
				}

				AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
				int childCounts2w = transform.parent.childCount;

				// set all chips size to normal except for the selected chip
				for(int x=0; x<childCounts2w; x++)
				{
					transform.parent.GetChild(x).transform.localScale = new Vector3 (1f, 1f, 1f);
					if(transform.parent.GetChild(x).GetComponent<HoverButton>())
					{
						transform.parent.GetChild(x).GetComponent<HoverButton>().selected = false;
					}
				}
				GameController.Instance.curChip= chip;
				transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
				UIManager.Instance.game.GetComponent<GameSpin2>().chipHighLight.SetActive(true);
				UIManager.Instance.game.GetComponent<GameSpin2>().chipHighLight.transform.position = transform.position;
				selected = true;	// set current selectedchip to true
			break;
			
			
			
			
			


//			=====   LUCKY 12  =================  start	==========================

			
			case UIManager.GameType.LC12 :
				AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
				int childCountTCC = transform.parent.childCount;
				for(int x=0; x<childCountTCC; x++)
				{
					transform.parent.GetChild(x).transform.localScale = new Vector3 (1f, 1f, 1f);
					if(transform.parent.GetChild(x).GetComponent<HoverButton>())
					{
						transform.parent.GetChild(x).GetComponent<HoverButton>().selected = false;
					}
				}
				GameController.Instance.curChip= chip;
				// LC12 enlarges the chosen chip in x and y only, leaving z at 1. It plays the chip
				// sound but changes no remove mode or highlight.
				transform.localScale = new Vector3 (1.2f, 1.2f, 1f);
				selected = true;
			break;

//			=====   LUCKY 12  =================  END	=============================
		}
    }
}
