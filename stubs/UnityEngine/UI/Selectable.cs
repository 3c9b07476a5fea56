// Stand-in for Unity's uGUI controls (Selectable, Button, Toggle, ToggleGroup, Slider, ScrollRect, InputField,
// Dropdown): only the members this project calls. Values are kept and their events really fire.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        protected bool isPointerInside, isPointerDown;

        // False when disabled, not interactable, or under a CanvasGroup that is not interactable.
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.interactable) return false;
            }
            return true;
        }
        public override bool IsActive() => base.IsActive() && IsInteractable();

        public virtual void OnPointerDown(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) isPointerDown = true; }
        public virtual void OnPointerUp(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) isPointerDown = false; }
        public virtual void OnPointerEnter(PointerEventData eventData) => isPointerInside = true;
        public virtual void OnPointerExit(PointerEventData eventData) => isPointerInside = false;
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
        ToggleGroup m_Group;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public Graphic graphic { get; set; }
        public ToggleGroup group
        {
            get => m_Group;
            set { m_Group?.UnregisterToggle(this); m_Group = value; if (value != null && IsActive()) { value.RegisterToggle(this); if (m_IsOn) value.NotifyToggleOn(this); } }
        }
        public bool isOn { get => m_IsOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && IsActive())
            {
                if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)) { m_IsOn = true; m_Group.NotifyToggleOn(this, notify); }
            }
            if (graphic != null) graphic.enabled = m_IsOn;
            if (notify) onValueChanged.Invoke(m_IsOn);
        }

        protected override void OnEnable() { base.OnEnable(); if (m_Group != null) { m_Group.RegisterToggle(this); if (m_IsOn) m_Group.NotifyToggleOn(this); } }
        protected override void OnDisable() { m_Group?.UnregisterToggle(this); base.OnDisable(); }

        void InternalToggle() { if (IsActive()) isOn = !isOn; }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) InternalToggle(); }
        public virtual void OnSubmit(BaseEventData eventData) => InternalToggle();
    }

    public partial class ToggleGroup : UIBehaviour
    {
        readonly List<Toggle> m_Toggles = new List<Toggle>();
        public bool allowSwitchOff { get; set; }
        public void RegisterToggle(Toggle toggle) { if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle); }
        public void UnregisterToggle(Toggle toggle) => m_Toggles.Remove(toggle);
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (var t in m_Toggles.ToArray())
                if (t != toggle) { if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false); }
        }
        public bool AnyTogglesOn() => m_Toggles.Exists(t => t.isOn);
        public IEnumerable<Toggle> ActiveToggles() => m_Toggles.FindAll(t => t.isOn);
        public void SetAllTogglesOff(bool sendCallback = true)
        {
            bool old = allowSwitchOff;
            allowSwitchOff = true;
            foreach (var t in m_Toggles.ToArray()) { if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false); }
            allowSwitchOff = old;
        }
    }

    public partial class Slider : Selectable
    {
        public enum Direction { LeftToRight = 0, RightToLeft = 1, BottomToTop = 2, TopToBottom = 3 }
        [Serializable] public partial class SliderEvent : UnityEvent<float> { }
        float m_Value, m_MinValue, m_MaxValue = 1f;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public Direction direction { get; set; }
        public bool wholeNumbers { get; set; }
        public RectTransform fillRect { get; set; }
        public RectTransform handleRect { get; set; }
        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, true); } }
        public virtual float value { get => wholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value, true); }
        public float normalizedValue
        {
            get => Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, value);
            set => this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value);
        }
        public virtual void SetValueWithoutNotify(float input) => Set(input, false);

        protected virtual void Set(float input, bool sendCallback)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (wholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) onValueChanged.Invoke(v);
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
        public bool inertia { get; set; } = true;
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        RectTransform viewRect => viewport != null ? viewport : (RectTransform)transform;

        public void StopMovement() => velocity = Vector2.zero;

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
        public OnValidateInput onValidateInput { get; set; }
        public int characterLimit { get; set; }
        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public bool isFocused { get; private set; }

        public string text { get => m_Text; set => SetText(value, true); }
        public void SetTextWithoutNotify(string input) => SetText(input, false);
        void SetText(string value, bool sendCallback)
        {
            value ??= "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (m_Text == value) return;
            m_Text = value;
            if (textComponent != null) textComponent.text = value;
            if (sendCallback) onValueChanged.Invoke(value);
        }

        public void ActivateInputField() { if (IsActive()) isFocused = true; }
        public void DeactivateInputField() { if (!isFocused) return; isFocused = false; onEndEdit.Invoke(m_Text); }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }

        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth => 0f;
        public virtual float preferredWidth => textComponent == null ? 0f : textComponent.cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, textComponent.GetGenerationSettings(Vector2.zero)) / textComponent.pixelsPerUnit;
        public virtual float flexibleWidth => -1f;
        public virtual float minHeight => 0f;
        public virtual float preferredHeight => textComponent == null ? 0f : textComponent.cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, textComponent.GetGenerationSettings(new Vector2(textComponent.rectTransform.rect.size.x, 0f))) / textComponent.pixelsPerUnit;
        public virtual float flexibleHeight => -1f;
        public virtual int layoutPriority => 1;
    }

    public partial class Dropdown : Selectable, IPointerClickHandler
    {
        [Serializable] public partial class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        [Serializable] public partial class DropdownEvent : UnityEvent<int> { }

        int m_Value;
        GameObject m_Dropdown;
        public RectTransform template { get; set; }
        public Text captionText { get; set; }
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public int value { get => m_Value; set => Set(value, true); }
        public void SetValueWithoutNotify(int input) => Set(input, false);
        void Set(int v, bool notify)
        {
            if (options.Count > 0) v = Mathf.Clamp(v, 0, options.Count - 1);
            if (m_Value == v) return;
            m_Value = v;
            RefreshShownValue();
            if (notify) onValueChanged.Invoke(v);
        }
        public void RefreshShownValue()
        {
            if (captionText != null) captionText.text = m_Value >= 0 && m_Value < options.Count ? options[m_Value].text ?? "" : "";
        }
        public void AddOptions(List<string> items) { foreach (var s in items) options.Add(new OptionData(s)); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); m_Value = 0; RefreshShownValue(); }

        public void Show()
        {
            if (!IsActive() || m_Dropdown != null || template == null) return;
            m_Dropdown = CreateDropdownList(template.gameObject);
            m_Dropdown.name = "Dropdown List";
            m_Dropdown.SetActive(true);
        }
        public void Hide()
        {
            if (m_Dropdown == null) return;
            DestroyDropdownList(m_Dropdown);
            m_Dropdown = null;
        }
        protected virtual GameObject CreateDropdownList(GameObject template) => Instantiate(template, template.transform.parent, false);
        protected virtual void DestroyDropdownList(GameObject dropdownList) => Destroy(dropdownList);
        public virtual void OnPointerClick(PointerEventData eventData) => Show();
    }
}
