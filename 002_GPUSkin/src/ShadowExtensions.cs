/*
 * Tweens a UI Shadow's offset or colour with DOTween and writes each value to the shadow while the
 * shadow still exists. Neither method writes the target in OnComplete, so the shadow keeps
 * whatever the last update wrote. The callback runs after that.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class ShadowExtensions
{
    public static Tweener DoEffectDistance(this Shadow shadow, Vector2 from, Vector2 to, float duration, Action complete)
    {
        var tw = DOTween.To(() => { return from; }, x => from = x, to, duration);
        tw.OnUpdate(() =>
        {
            if (null != shadow)
            {
                shadow.effectDistance = from;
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

    public static Tweener DoEffectColor(this Shadow shadow, Color from, Color to, float duration, Action complete)
    {
        // Colour interpolation covers all four channels, so alpha fades along with the hue.
        var tw = DOTween.To(() => { return from; }, x => from = x, to, duration);
        tw.OnUpdate(() =>
        {
            if (null != shadow)
            {
                shadow.effectColor = from;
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
