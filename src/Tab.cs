/*
 * Holds a triple-number tab header's selected and bet flags, which tripleNumberPanelSwitch sets,
 * and swaps its sprite on hover. Hover only changes tabs with neither flag set, so the selected
 * and bet sprites stay. Both hover sprites come from the parent switch in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Tab : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	public tripleNumberPanelSwitch.TabState tabState;
	[HideInInspector]
	public bool isSelected { get; set; }
	[HideInInspector]
	public bool isBet { get; set; }

	Button button;
	Sprite highlightSprite;
	Sprite normalSprite;
	// Use this for initialization
	void Start () {
		button = GetComponent<Button>();
		highlightSprite = transform.GetComponentInParent<tripleNumberPanelSwitch>().highlightedSprite;
		normalSprite = transform.GetComponentInParent<tripleNumberPanelSwitch> ().disableSprite;
	}

	public void OnPointerEnter(PointerEventData eventData) {
		if(!isSelected && !isBet)
		button.image.sprite = highlightSprite;
	}
	public void OnPointerExit(PointerEventData eventData) 
	{   if(!isSelected && !isBet)
		button.image.sprite = normalSprite;
	}
}
