// Stand-in for the Unity engine: UI components keep their state (nothing is drawn).
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public int resizeTextMaxSize { get; set; } = 40;
        public TextAnchor alignment { get; set; }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        // The next active Selectable after this one in hierarchy order, under the same root.
        public Selectable FindSelectableOnDown() =>
            transform.root.gameObject.GetComponentsInChildren<Selectable>()
                .SkipWhile(s => s != this).Skip(1).FirstOrDefault(s => s.interactable);
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        Image target;
        // The button's graphic: the Image on its own object unless set.
        public Image image { get => target ? target : GetComponent<Image>(); set => target = value; }

        // A left click on an active, interactable button invokes onClick.
        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && gameObject.activeInHierarchy && enabled && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        bool on;
        public bool isOn { get => on; set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
    }

    public class InputField : Selectable, IPointerClickHandler
    {
        public string text { get; set; } = "";
        public bool isFocused { get; private set; }
        public void OnPointerClick(PointerEventData eventData)
        {
            isFocused = true;
            EventSystem.current?.SetSelectedGameObject(gameObject, eventData);
        }
    }

    public class Slider : Selectable
    {
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        float v;
        /// <summary>
        /// The stub only clamps. Unity's Slider also raises onValueChanged when the value changes.
        /// </summary>
        public float value { get => v; set => v = Mathf.Clamp(value, minValue, maxValue); }
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
    }

    public class Outline : Shadow { }

    public class GridLayoutGroup : UIBehaviour { }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
