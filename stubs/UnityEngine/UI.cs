// Stand-in of the Unity engine (not Unity's code): events and the UI parts the game uses.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        /// <summary>
        /// Sets the colour at once and ignores the duration and flags, where Unity fades it over
        /// the duration.
        /// </summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) => color = targetColor;
    }

    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { public float fillAmount = 1; }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
    }

    public class Selectable : MonoBehaviour
    {
        protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }
        public enum Transition { None, ColorTint }

        public Graphic targetGraphic;
        public Transition transition = Transition.ColorTint;
        public ColorBlock colors = new ColorBlock
        {
            normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f),
            disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1, fadeDuration = 0.1f
        };
        bool isInteractable = true;

        public bool interactable
        {
            get => isInteractable;
            set
            {
                if (isInteractable == value) return;
                isInteractable = value;
                DoStateTransition(State, false);
            }
        }

        SelectionState State => isInteractable ? SelectionState.Normal : SelectionState.Disabled;

        protected virtual void OnEnable() => DoStateTransition(State, true);

        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            if (transition != Transition.ColorTint || targetGraphic == null) return;
            // Only the normal and disabled tints are used, since this stub has no pointer states.
            Color tint = state == SelectionState.Disabled ? colors.disabledColor : colors.normalColor;
            targetGraphic.CrossFadeColor(tint * colors.colorMultiplier, instant ? 0 : colors.fadeDuration, true, true);
        }
    }

    public class Button : Selectable { public UnityEvent onClick = new UnityEvent(); }

    public class Slider : Selectable
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float value
        {
            get => current;
            // No clamping here, unlike Unity's Slider, which keeps the value between minValue and
            // maxValue.
            set { if (current == value) return; current = value; onValueChanged.Invoke(value); }
        }
    }

    public class Toggle : Selectable
    {
        bool on = true;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }
}
