/*
 * Tweens numbers for display with DOTween. DoNumberTo writes each long value into a Text as plain
 * ToString output, without separators. DoFloatNumberTo never touches the Text; it only hands each
 * value to onUpdate, so the caller does the formatting.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LuaInterface;

public static class TextExtensions
{
    public static Tweener DoNumberTo(this Text text, long from, long to, float duration, Action complete)
    {
        // from is the captured local that DOTween drives, so each update shows its current value.
        var tw = DOTween.To(() => { return from; }, x => from = x, to, duration);
        tw.OnUpdate(() =>
        {
            if (null != text)
                text.text = from.ToString();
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

    public static Tweener DoFloatNumberTo(this Text text, float from, float to, float duration, Action complete, Action<float> onUpdate)
    {
        var tw = DOTween.To(() => { return from; }, x => from = x, to, duration);
        tw.OnUpdate(() =>
        {
            if (onUpdate != null) {
                onUpdate(from);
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
