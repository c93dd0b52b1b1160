/*
 * A Button that tints every Graphic under its target graphic instead of one. DoStateTransition
 * picks the tint for the new state, and ColorTween fades each cached graphic to it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MultiImageButton : Button {
    UnityEngine.UI.Graphic[] m_graphics = null;

    protected UnityEngine.UI.Graphic[] Graphics
    {
        get
        {

            if(m_graphics == null)
            {
                // Filled on first use and then kept; it includes the target itself, and children
                // added later are left out.
                m_graphics = targetGraphic.transform.GetComponentsInChildren<UnityEngine.UI.Graphic>();
            }

            return m_graphics;
        }
    }

  protected override void DoStateTransition(SelectionState state, bool instant)
    {
        Color tintColor;

        switch (state)
        {
            case Selectable.SelectionState.Normal:
                tintColor = colors.normalColor;
                break;
            case Selectable.SelectionState.Highlighted:
                tintColor = colors.highlightedColor;
                break;
            case Selectable.SelectionState.Pressed:
                tintColor = colors.pressedColor;
                break;
            case Selectable.SelectionState.Disabled:
                tintColor = colors.disabledColor;
                break;         
            default:
                // Any state not listed gets black.
                tintColor = Color.black;
                break;
        }

        // An inactive button changes nothing, and the transition mode is not checked either.
        if (gameObject.activeInHierarchy)
        {
            switch(transition)
            {
                case Transition.ColorTint:
                    ColorTween(tintColor * colors.colorMultiplier, instant);
                    break;
                default:
                    // Only ColorTint is handled; any other transition throws while the object is
                    // active.
                    throw new NotSupportedException();

            }
        }
     }

    void ColorTween(Color targetColor, bool instant)
    {
        // Graphics reads targetGraphic, so this guard has to come first.
        if (targetGraphic == null)
            return;

        foreach(var graphic in Graphics)
        {
            if (graphic == null)
                continue;

            // A zero duration makes the change instant, and the fade ignores time scale and
            // includes alpha.
            graphic.CrossFadeColor(targetColor, instant ? 0f : colors.fadeDuration, true, true);
        }
    }
}
