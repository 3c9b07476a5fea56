/*
 * Animates listed UI elements into their resting places whenever the object is enabled. OnEnable
 * only raises a flag, and the next LateUpdate clears it and calls Play. Play runs StartTween for
 * each item. StartTween offsets each element by its distance, then tweens it back to where it was,
 * and can also fade a CanvasGroup from 0 to 1 over the same time. Live tweens are kept in
 * tweenerList so OnDestroy can kill any still running.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// UI动画控制器
/// </summary>
[DisallowMultipleComponent]
[HelpURL("https://www.baidu.com/s?wd=Hello World")]
public class UITweener : MonoBehaviour
{
    /// <summary>
    /// Holds tweens still running; each removes itself when it completes, and OnDestroy kills the
    /// rest.
    /// </summary>
    private List<Tweener> tweenerList = new List<Tweener>();
    private RectTransform rect = null;
    /// <summary>
    /// Set on every enable, so the intro plays again each time the object is shown.
    /// </summary>
    private bool play = false;
    [SerializeField]
    private UITweenerItem[] itemList = null;

    private void Awake()
    {
        if (rect == null)
        {
            rect = transform as RectTransform;
        }
    }

    private void OnDestroy()
    {
        // Kills tweens that have not completed, so none keep driving their targets after this
        // component is gone.
        if (tweenerList.Count > 0)
        {
            for (int i = 0; i < tweenerList.Count; i++)
            {
                tweenerList[i].Kill();
            }
            tweenerList.Clear();
        }
    }

    private void OnEnable()
    {
        play = true;
    }

    private void LateUpdate()
    {
        // Clearing the flag before calling Play makes the animation start once per enable, not
        // every frame.
        if (play)
        {
            play = false;
            Play();
        }
    }

    public void Play()
    {
        if (itemList == null)
        {
            return;
        }

        // Tweens left running by the last play are finished first, so each element is back at its
        // resting spot and fully shown before it is offset again.
        for (int i = tweenerList.Count - 1; i >= 0; i--)
        {
            tweenerList[i].Complete(true);
        }

        for (int i = 0; i < itemList.Length; i++)
        {
            StartTween(itemList[i]);
        }
    }

    private void StartTween(UITweenerItem item)
    {
        RectTransform targetRectTransform = item.TargetRect;
        Vector2 targetPos = new Vector2();
        // The current position is the resting spot the element tweens back to.
        Vector2 rawPos = targetRectTransform.anchoredPosition;
        uint distance = item.Distance;
        MoveTypeEnum moveType = item.MoveType;
        // Example: RightToLeft with distance 100 and rawPos (20, 0) places the element at (120,
        // 0), and the tween then slides it left to (20, 0).
        switch (moveType)
        {
            // Value 0 starts the element left of rest by distance, so it moves rightward into
            // place.
            case 0:
                targetPos = new Vector2(rawPos.x - distance, rawPos.y);
                break;

            case MoveTypeEnum.RightToLeft:
                targetPos = new Vector2(rawPos.x + distance, rawPos.y);
                break;

            case MoveTypeEnum.TopToDown:
                targetPos = new Vector2(rawPos.x, rawPos.y + distance);
                break;

            case MoveTypeEnum.DownToTop:
                targetPos = new Vector2(rawPos.x, rawPos.y - distance);
                break;
        }
        targetRectTransform.anchoredPosition = targetPos;

        float time = item.MoveTime;
        if (item.IsAlpha)
        {
            // A CanvasGroup is added when missing, because the fade tweens the group's alpha.
            CanvasGroup group = targetRectTransform.GetComponent<CanvasGroup>();
            if (group == null)
            {
                group = targetRectTransform.gameObject.AddComponent<CanvasGroup>();
            }
            Ease alphaEase = item.AlphaEase;
            // Alpha is set to 0 before fading, so the fade always starts from fully transparent.
            group.alpha = 0;
            Tweener alphaTweener = group.DOFade(1, time);
            alphaTweener.SetEase<Tweener>(alphaEase);
            alphaTweener.OnComplete(() =>
            {
                alphaTweener.Kill();
                tweenerList.Remove(alphaTweener);
            });
            tweenerList.Add(alphaTweener);
        }
        Ease ease = item.Ease;
        // Uses the same duration as the fade, so movement and fade finish together.
        Tweener moveTweener = targetRectTransform.DOAnchorPos(rawPos, time);
        moveTweener.SetEase<Tweener>(ease);
        moveTweener.OnComplete(() =>
        {
            moveTweener.Kill();
            tweenerList.Remove(moveTweener);
        });
        tweenerList.Add(moveTweener);
    }
}

[Serializable]
public sealed class UITweenerItem
{
    [SerializeField, Header("目标")]
    private RectTransform targetRect = null;
    public RectTransform TargetRect { get { return targetRect; } }

    [SerializeField, Header("移动类型")]
    private MoveTypeEnum moveType = 0;
    public MoveTypeEnum MoveType { get { return moveType; } }

    [SerializeField, Header("移动距离")]
    private uint distance = 0;
    public uint Distance { get { return distance; } }

    [SerializeField, Header("曲线")]
    private Ease ease = Ease.Unset;
    public Ease Ease { get { return ease; } }


    [SerializeField, Space(5), Header("透明度")]
    private bool isAlpha = false;
    public bool IsAlpha { get { return isAlpha; } }

    [SerializeField]
    private Ease alphaEase = Ease.Unset;
    public Ease AlphaEase { get { return alphaEase; } }


    [SerializeField, Space(5), Header("移动时长(s)")]
    private float moveTime = 0.0f;
    public float MoveTime { get { return moveTime; } }

    [SerializeField, Space(5), Header("曲线复制")]
    private bool copyEase = false;
}
