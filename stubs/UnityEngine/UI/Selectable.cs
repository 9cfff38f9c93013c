// Stands in for Unity's engine: the UI controls (Button, Toggle and ToggleGroup, InputField, Slider, Scrollbar, Dropdown) and their events.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        /// <summary>
        /// Unity's IsInteractable is also false when a parent CanvasGroup blocks interaction; this
        /// stub reads only the interactable flag.
        /// </summary>
        public bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        // A tap: only an active, interactable button reacts, as in Unity.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Unity's Button reacts only to the left pointer button; this stub ignores eventData,
            // so any button's click fires onClick.
            if (isActiveAndEnabled && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        ToggleGroup _group;
        bool _isOn;

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                if ((object)_group != null) _group.toggles.Remove(this);
                _group = value;
                if ((object)value == null) return;
                value.toggles.Add(this);
                if (_isOn && isActiveAndEnabled) value.NotifyToggleOn(this);
            }
        }

        // A change fires onValueChanged; within a group, turning one on turns the others off (Unity's rules).
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                if (_group != null && isActiveAndEnabled && (_isOn || (!_group.AnyTogglesOn() && !_group.allowSwitchOff)))
                {
                    _isOn = true;
                    _group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(_isOn);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff { get; set; }
        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in toggles.ToList()) if (t != toggle) t.isOn = false;
        }
        public bool AnyTogglesOn() { return toggles.Any(t => t.isOn); }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public Graphic placeholder { get; set; }
        string _text = "";
        // Setting the text notifies onValueChanged, as Unity does; onEndEdit comes when editing ends.
        public string text
        {
            get { return _text; }
            set { value = value ?? ""; if (_text == value) return; _text = value; onValueChanged.Invoke(_text); }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        float _value;
        public float value
        {
            get { return _value; }
            set { float v = Mathf.Clamp(value, minValue, maxValue); if (_value == v) return; _value = v; onValueChanged.Invoke(v); }
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        float _value;
        public float value
        {
            get { return _value; }
            set { float v = Mathf.Clamp01(value); if (_value == v) return; _value = v; onValueChanged.Invoke(v); }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        public class DropdownEvent : UnityEvent<int> { }

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public Text captionText { get; set; }
        public Image captionImage { get; set; }
        public void ClearOptions() { options.Clear(); _value = 0; }
        int _value;
        public int value
        {
            get { return _value; }
            // Unity's Dropdown refreshes captionText and captionImage to the chosen option when
            // value or ClearOptions changes it; this stub never touches the caption, so only value
            // and onValueChanged change.
            set { int v = Mathf.Clamp(value, 0, options.Count > 0 ? options.Count - 1 : 0); if (_value == v) return; _value = v; onValueChanged.Invoke(v); }
        }
    }
}
