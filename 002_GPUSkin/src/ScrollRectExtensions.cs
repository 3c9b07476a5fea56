/*
 * Animates a ScrollRect's normalized scroll position with DOTween. Each method tweens a captured
 * local copy of from and writes it to the scroll rect on every update. On completion it snaps to
 * the exact target and then calls the callback; the Action variants pass the tween itself to it.
 * The returned Tweener lets callers kill or chain the animation.
 */
using System;

using DG.Tweening;

using LuaInterface;

using UnityEngine.UI;


public static class ScrollRectExtensions
{
    public static Tweener DoVerticalPosition(this ScrollRect scroll, float from, float to, float duration, Action complete)
    {
        // The getter and setter close over the parameter from, so DOTween drives that local
        // variable and the scroll rect only sees it through OnUpdate. Vertical positions run from
        // 0 at the bottom to 1 at the top.
        var tw = DOTween.To(() => { return from; }, x => from = x, to, duration)
                    .OnUpdate(() =>
                    {
                        // Unity's overloaded null test is also true once the component is
                        // destroyed, so a tween that outlives its scroll rect stops writing to it
                        // but still completes.
                        if (null != scroll)
                            scroll.verticalNormalizedPosition = from;
                    })
                    .OnComplete(() =>
                    {
                        if (null != scroll)
                            scroll.verticalNormalizedPosition = to;

                        if (null != complete)
                        {
                            complete();
                        }
                    });
        return tw;
    }

    public static Tweener DoHorizontalPosition(this ScrollRect scroll, float from, float to, float duration, Action complete)
    {
        // Horizontal positions run from 0 at the left edge to 1 at the right.
        var tw = DOTween.To(() => { return from; }, x => from = x, to, duration)
                  .OnUpdate(() =>
                  {
                      if (null != scroll)
                          scroll.horizontalNormalizedPosition = from;
                  })
                  .OnComplete(() =>
                  {
                      if (null != scroll)
                          scroll.horizontalNormalizedPosition = to;

                      if (null != complete)
                      {
                          complete();
                      }
                  });

        return tw;
    }

    public static Tweener DoVerticalPositionAction(this ScrollRect scroll, float from, float to, float duration, Action<Tweener> complete)
    {
        var tw = DOTween.To(() => { return from; }, x => from = x, to, duration);
        tw.OnUpdate(() =>
        {
            if (null != scroll)
                scroll.verticalNormalizedPosition = from;
        });
        tw.OnComplete(() =>
        {
            if (null != scroll)
                scroll.verticalNormalizedPosition = to;

            if (null != complete)
            {
                // Passing tw lets the callback inspect or reuse the tween that just finished.
                complete(tw);
            }
        });
        return tw;
    }

    public static Tweener DoHorizontalPositionAction(this ScrollRect scroll, float from, float to, float duration, Action<Tweener> complete)
    {
        var tw = DOTween.To(() => { return from; }, x => from = x, to, duration);
        tw.OnUpdate(() =>
        {
            if (null != scroll)
                scroll.horizontalNormalizedPosition = from;
        });
        tw.OnComplete(() =>
        {
            if (null != scroll)
                scroll.horizontalNormalizedPosition = to;

            if (null != complete)
            {
                complete(tw);
            }
        });

        return tw;
    }
}
