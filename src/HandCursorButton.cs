using UnityEngine;
using UnityEngine.EventSystems;

// Base of buttons that show the hand cursor while the pointer is over them.
public class HandCursorButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public virtual void OnPointerEnter(PointerEventData eventData)
    {
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
    }
}
