/*
 * Swaps a game button's sprite between normal and highlight on hover, and reports clicks with the
 * button's gameName and index to whatever set onClick.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ImageHover : MonoBehaviour,
IPointerEnterHandler,
IPointerExitHandler,
IPointerClickHandler {

	/// <summary>
	/// Optional; a click with no subscriber does nothing.
	/// </summary>
	public System.Action <string , int> onClick;
	//	multiple games parameters 
	public string gameName;
	public int index;

	////	Multiple Games buttons controll using pointer 
	public Sprite highlightSprite;
	public Sprite normalSprite;
	/// <summary>
	/// Resets to the normal sprite whenever the object is enabled, so a hover highlight does not
	/// carry over when it is shown again. A null sprite leaves the image unchanged.
	/// </summary>
	public void OnEnable () {
		if (normalSprite != null) {
			GetComponent<Image> ().sprite = normalSprite;	//	instead of cshadertowhite 
		}
	}
	public void OnPointerEnter (PointerEventData eventData) {
		if (highlightSprite != null) {
			GetComponent<Image>().sprite = highlightSprite;
		}
	}
	public void OnPointerExit (PointerEventData eventData) {
		if (normalSprite != null) {
			GetComponent<Image>().sprite = normalSprite;
		}
	}
	public void OnPointerClick(PointerEventData eventData)
	{
		if (onClick != null) {
			onClick(gameName, index);
		}
	}

}
