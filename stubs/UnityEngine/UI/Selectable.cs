// Stand-in for Unity's uGUI controls (Selectable, Button, Toggle, ToggleGroup, Slider, ScrollRect, InputField,
// Dropdown): only the members this project calls. Values are kept and their events really fire.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public bool interactable { get; set; } = true;

        // False when disabled, not interactable, or under a CanvasGroup that is not interactable.
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            // The climb goes all the way to the root, where Unity stops at a CanvasGroup with
            // ignoreParentGroups set.
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.interactable) return false;
            }
            return true;
        }
        public override bool IsActive() => base.IsActive() && IsInteractable();

        /// <summary>
        /// All four pointer handlers are empty here: unlike Unity, no selection or pressed and
        /// highlighted transition state is kept.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }

    public partial class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public partial class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        void Press() { if (IsActive()) onClick.Invoke(); }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) Press(); }
        public virtual void OnSubmit(BaseEventData eventData) => Press();
    }

    public partial class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public partial class ToggleEvent : UnityEvent<bool> { }
        bool m_IsOn;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public bool isOn { get => m_IsOn; set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(m_IsOn); } }

        void InternalToggle() { if (IsActive()) isOn = !isOn; }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) InternalToggle(); }
        public virtual void OnSubmit(BaseEventData eventData) => InternalToggle();
    }

    public partial class ToggleGroup : UIBehaviour { }

    public partial class Slider : Selectable
    {
        /// <summary>
        /// Unlike Unity's Slider, this one takes no pointer or drag input; only setting value moves
        /// it.
        /// </summary>
        public enum Direction { LeftToRight = 0, RightToLeft = 1, BottomToTop = 2, TopToBottom = 3 }
        [Serializable] public partial class SliderEvent : UnityEvent<float> { }
        float m_Value;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        // Range 0..1: nothing in the project sets minValue/maxValue.
        public virtual float value
        {
            get => m_Value;
            set { float v = Mathf.Clamp01(value); if (m_Value == v) return; m_Value = v; onValueChanged.Invoke(v); }
        }
    }

    public partial class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType { Unrestricted = 0, Elastic = 1, Clamped = 2 }
        [Serializable] public partial class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        RectTransform viewRect => viewport != null ? viewport : (RectTransform)transform;

        // The content's rect in the viewport's local space.
        Rect ContentBounds()
        {
            var c = new Vector3[4];
            content.GetWorldCorners(c);
            Vector3 min = viewRect.InverseTransformPoint(c[0]), max = viewRect.InverseTransformPoint(c[2]);
            return Rect.MinMaxRect(Mathf.Min(min.x, max.x), Mathf.Min(min.y, max.y), Mathf.Max(min.x, max.x), Mathf.Max(min.y, max.y));
        }

        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }
        public float horizontalNormalizedPosition { get => GetNormalizedPosition(0); set => SetNormalizedPosition(value, 0); }
        public float verticalNormalizedPosition { get => GetNormalizedPosition(1); set => SetNormalizedPosition(value, 1); }

        float GetNormalizedPosition(int axis)
        {
            if (content == null) return 0f;
            Rect cb = ContentBounds(), vb = viewRect.rect;
            float cMin = cb.min[axis], cSize = cb.size[axis], vMin = vb.min[axis], vSize = vb.size[axis];
            if (cSize <= vSize) return vMin > cMin ? 1f : 0f;
            return (vMin - cMin) / (cSize - vSize);
        }

        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (content == null) return;
            Rect cb = ContentBounds(), vb = viewRect.rect;
            float hidden = cb.size[axis] - vb.size[axis];
            float offset = vb.min[axis] - value * hidden - cb.min[axis];
            var p = content.localPosition;
            if (Mathf.Abs(offset) <= 0.01f) return;
            p[axis] += offset;
            content.localPosition = p;
            // Here both axes of velocity are zeroed and onValueChanged is raised at once; Unity
            // zeroes only this axis and raises the event in its LateUpdate.
            velocity = Vector2.zero;
            onValueChanged.Invoke(normalizedPosition);
        }

        Vector2 m_PointerStart, m_ContentStart;
        bool m_Dragging;
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null) return;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out m_PointerStart)) return;
            m_ContentStart = content.anchoredPosition;
            m_Dragging = true;
        }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || !IsActive() || content == null) return;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out var local)) return;
            var d = local - m_PointerStart;
            var p = m_ContentStart + d;
            var cur = content.anchoredPosition;
            // movementType is ignored: the content follows the pointer with no elastic give, no
            // clamping and no inertia after the drag, unlike Unity.
            content.anchoredPosition = new Vector2(horizontal ? p.x : cur.x, vertical ? p.y : cur.y);
            onValueChanged.Invoke(normalizedPosition);
        }
        public virtual void OnEndDrag(PointerEventData eventData) => m_Dragging = false;
    }

    public partial class InputField : Selectable, IBeginDragHandler, IDragHandler, IEndDragHandler, ILayoutElement
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
        [Serializable] public partial class SubmitEvent : UnityEvent<string> { }
        [Serializable] public partial class OnChangeEvent : UnityEvent<string> { }

        string m_Text = string.Empty;
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public int characterLimit { get; set; }
        public Text textComponent { get; set; }
        // No keyboard here: nothing gives an input field the focus.
        public bool isFocused => false;

        public string text { get => m_Text; set => SetText(value); }
        void SetText(string value)
        {
            value ??= "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (m_Text == value) return;
            m_Text = value;
            if (textComponent != null) textComponent.text = value;
            onValueChanged.Invoke(value);
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }

        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth => 0f;
        public virtual float preferredWidth => textComponent == null ? 0f : textComponent.cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, textComponent.GetGenerationSettings(Vector2.zero)) / textComponent.pixelsPerUnit;
        public virtual float minHeight => 0f;
        public virtual float preferredHeight => textComponent == null ? 0f : textComponent.cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, textComponent.GetGenerationSettings(new Vector2(textComponent.rectTransform.rect.size.x, 0f))) / textComponent.pixelsPerUnit;
        public virtual int layoutPriority => 1;
    }

    public partial class Dropdown : Selectable, IPointerClickHandler
    {
        [Serializable] public partial class OptionData { }
        [Serializable] public partial class DropdownEvent : UnityEvent<int> { }

        GameObject m_Dropdown;
        public RectTransform template { get; set; }

        public void Show()
        {
            if (!IsActive() || m_Dropdown != null || template == null) return;
            m_Dropdown = CreateDropdownList(template.gameObject);
            m_Dropdown.name = "Dropdown List";
            m_Dropdown.SetActive(true);
        }
        // What a click on the list's blocker or on an option calls: the open list goes through DestroyDropdownList.
        public void Hide()
        {
            if (m_Dropdown == null) return;
            // The list is destroyed at once, where Unity fades it out and destroys it after a
            // short delay.
            DestroyDropdownList(m_Dropdown);
            m_Dropdown = null;
        }
        protected virtual GameObject CreateDropdownList(GameObject template) => Instantiate(template, template.transform.parent, false);
        protected virtual void DestroyDropdownList(GameObject dropdownList) => Destroy(dropdownList);
        public virtual void OnPointerClick(PointerEventData eventData) => Show();
    }
}
