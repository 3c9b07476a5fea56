/*
 * Tweens a CanvasGroup's alpha with DOTween, in the shape of the other UI Do* extensions: from, to,
 * duration. Each value is written to the group while the group still exists.
 */
using UnityEngine;
using DG.Tweening;

public static class CanvasGroupExtensions
{
    public static Tweener DoAlpha(this CanvasGroup canvasGroup, float from, float to, float duration)
    {
        var tw = DOTween.To(() => { return from; }, x => from = x, to, duration);
        tw.OnUpdate(() =>
        {
            if (null != canvasGroup)
            {
                canvasGroup.alpha = from;
            }
        });

        return tw;
    }
}
