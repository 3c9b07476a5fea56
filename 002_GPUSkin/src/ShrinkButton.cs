/*
 * Animates a Toggle-driven collapsible tab. When on, each entry's object widens to normalWidth
 * while its move object is shown and slides to -normalWidth/2. When off, the width goes to
 * -spaceing and the move object slides to 0, then hides. Each change kills the tracked tweens
 * first, and the red dot follows the entries' red points.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ShrinkButton : MonoBehaviour { 


    [SerializeField]
    private int normalWidth;
    [SerializeField]
    private int spaceing;
    [SerializeField]
    private float changeTime = 0.5f;
    [SerializeField]
    private GameObject redPoint;
    [SerializeField]
    private ShrinkTransList[] transList;
     
    private List<Tween> tweenList = new List<Tween>();

    /// <summary>
    /// Called before each state change, so an interrupted animation and the new one never tween the
    /// same RectTransforms at once.
    /// </summary>
    public void ClearTween() {
        int count = tweenList.Count;
        for (int i = 0; i < count; i++) {
            Tween tween = tweenList[i];
            if (tween != null)
            {
                tween.Kill();
            }
        }
        tweenList.Clear();
    }

    void Start()
    {
        Toggle toggle = this.transform.GetComponent<Toggle>();
        if (null != toggle) {
            ShrinkOrUnShrink(toggle.isOn);
            toggle.onValueChanged.AddListener((bool value) =>
            {
                ToggleIsOnChange(value);
            });
        }
    }

    private void ToggleIsOnChange(bool value) {
        ClearTween();
        ShrinkOrUnShrink(value);
        // Only turning the toggle on refreshes the red dot; turning it off leaves the dot as it
        // was.
        if (value) {
            CheckRedPoint();
        }
    }

    // 检查红点
    public void CheckRedPoint() {
        int r_p = GetRedPoint();
        if (redPoint != null) {
            redPoint.SetActive(r_p == 1);
        }
    }

    // 是否有红点
    public int GetRedPoint() {
        int result = 0;
        int listCount = transList.Length;
        for (int i = 0; i < listCount; i++)
        {
            ShrinkTransList testList = transList[i];
            GameObject obj = testList.GetGameObj();
            GameObject rPointObj = testList.GetRedPointObj();
            // An entry counts only if its red point is active itself and its object is active in
            // the hierarchy. The first match returns 1; otherwise the result is 0.
            if (rPointObj != null && rPointObj.activeSelf && obj != null && obj.activeInHierarchy) {
                result = 1;
                break;
            }
        }

        return result;
    }

    private void ShrinkOrUnShrink(bool value) {
        int _normalWidth = -spaceing;
        int _x = 0;
        if (value) {
            _normalWidth = normalWidth;
            // Example with normalWidth 200 and spaceing 10: the open state targets width 200 and x
            // -100, and the closed state targets width -10 and x 0.
            _x = -(normalWidth / 2);
        }

        int listCount = transList.Length;
        for (int i = 0; i < listCount; i++)
        {
            ShrinkTransList testList = transList[i];
            if (testList.GetGameObj() == null) {
                continue;
            }

            GameObject tObj = testList.GetMoveObj();
            if (tObj == null) {
                continue;
            }

           RectTransform move_rect = tObj.GetComponent<RectTransform>();
           if (move_rect == null) {
                continue;
           }
           RectTransform rect = testList.GetGameObj().GetComponent<RectTransform>();
           CanvasGroup canvas_group = rect.GetComponent<CanvasGroup>();
           Tweener to_0 = rect.DOSizeDelta(new Vector2(_normalWidth, rect.sizeDelta.y), changeTime);
           to_0.SetEase(Ease.InOutQuad);

           Tweener to_1 = move_rect.DOAnchorPosX(_x, changeTime);
           if (value) {
                move_rect.gameObject.SetActive(true);
            } else {
                // A kill from ClearTween skips OnComplete, so a close interrupted by reopening
                // never hides the object; opening sets it active anyway.
                to_1.OnComplete(() =>
                 {
                     move_rect.gameObject.SetActive(false);
                 });
            }

           to_0.OnUpdate(() =>
            {
                // Alpha follows the move object's x, so with normalWidth 200, an x of -50 gives
                // 0.5. normalWidth / 2 is integer division, so this assumes normalWidth is at
                // least 2.
                float _alpha = Mathf.Abs(move_rect.anchoredPosition.x) / (normalWidth / 2);
                if (canvas_group != null)
                {
                    canvas_group.alpha = _alpha;
                }
            });
            // Unscaled update keeps the animation running while Time.timeScale is 0.
            to_0.SetUpdate(true);
            to_1.SetUpdate(true);
            tweenList.Add(to_0);
            tweenList.Add(to_1);

        }
    }
    
}

[System.Serializable]
public sealed class ShrinkTransList
{
    [SerializeField]
    private GameObject gameObj;
    [SerializeField]
    private GameObject move;
    [SerializeField]
    private GameObject redPoint;

    public GameObject GetGameObj() {
        return gameObj;
    }

    public GameObject GetMoveObj() {
        return move;
    }

    public GameObject GetRedPointObj() {
        return redPoint;
    }
}
