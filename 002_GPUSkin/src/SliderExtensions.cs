/*
 * Adds a listener helper and a tween helper for UI sliders; DoValueLiner moves the value at
 * constant speed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public static class SliderExtensions
{
    public static void AddValueChangedListener(this Slider slider, UnityAction<float> call)
    {
        // Appends the listener; any earlier listeners stay registered.
        slider.onValueChanged.AddListener(call);
    }

    public static Tweener DoValueLiner(this Slider slider, float from, float to, float duration, Action complete, bool fromNow)
    {
        // With fromNow set, the from argument is ignored: a slider at 0.3 tweened to 1 starts at
        // 0.3.
        if (fromNow)
        {
            from = slider.value;
        }

        var tw = DOTween.To(() => { return from; }, x => from = x, to, duration);
        tw.SetEase(Ease.Linear);

        tw.OnUpdate(() =>
        {
            if (null != slider)
            {
                // Setting value clamps it to the slider's range and fires onValueChanged on each
                // update of the tween.
                slider.value = from;
            }
        });

        tw.OnComplete(() =>
        {
            if (null != complete)
            {
                complete();
            }
        });

        return tw;
    }
}
