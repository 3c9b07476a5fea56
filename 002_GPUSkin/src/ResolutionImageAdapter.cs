/*
 * Scales a RawImage so it covers this object, which Start stretches over its parent, keeping the
 * texture's aspect ratio. Each frame the image is reset to native size and scaled uniformly by the
 * larger of the width and height ratios. It fills the area, and any overflow extends past it.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public sealed class ResolutionImageAdapter : MonoBehaviour
{
    public RawImage rawimage;
    [Tooltip("是否根据大小来缩放比例(如果勾上那么图片会根据分辨率来对图片进行缩放，如果不勾那么图片超过分辨率大小不进行缩放，默认1倍)")]
    public bool is_limit_scale;

    void Start()
    {
        if (rawimage != null)
        {
            RectTransform img_rectTransform = rawimage.GetComponent<RectTransform>();
            img_rectTransform.anchorMin = new Vector2(.5f, .5f);
            img_rectTransform.anchorMax = new Vector2(.5f, .5f);
            img_rectTransform.pivot = new Vector2(.5f, .5f);
            rawimage.SetNativeSize();
        }

        RectTransform rectTransform = GetComponent<RectTransform>();
        rectTransform.anchorMin = new Vector2(0f, 0f);
        rectTransform.anchorMax = new Vector2(1f, 1f);
        rectTransform.pivot = new Vector2(.5f, .5f);

        AdaptResolution();
    }

    void Update()
    {
        AdaptResolution();
    }

    void AdaptResolution()
    {
        if (rawimage == null)
        {
            return;
        }
        if (rawimage.texture != null)
            rawimage.SetNativeSize();
        RectTransform img_rectTransform = rawimage.GetComponent<RectTransform>();
        // Zero sizes return early, avoiding division by zero before layout runs or while the image
        // has no size.
        if (img_rectTransform.rect.width == 0 || img_rectTransform.rect.height == 0)
            return;

        //直接适配物体
        RectTransform rectTransform = GetComponent<RectTransform>();
        if (rectTransform.rect.width == 0 || rectTransform.rect.height == 0)
            return;

        Rect rect = rectTransform.rect;

        float x = 1;
        float y = 1;

        // Example: area 1080x1920 and a 1000x1000 image give ratios 1.08 and 1.92, so the scale is
        // 1.92. Without is_limit_scale an axis only scales up when the image is smaller, so an
        // image larger on both axes stays at scale 1.
        if (is_limit_scale == true)
        {
            x = rect.width / img_rectTransform.rect.width;
            y = rect.height / img_rectTransform.rect.height;
        }
        else
        {
            if (img_rectTransform.rect.width < rect.width)
            {
                x = rect.width / img_rectTransform.rect.width;
            }

            if (img_rectTransform.rect.height < rect.height)
            {
                y = rect.height / img_rectTransform.rect.height;
            }
        }


        float zoom = Mathf.Max(x, y);

        if (zoom != img_rectTransform.localScale.x || zoom != img_rectTransform.localScale.y)
        {
            img_rectTransform.localScale = new Vector3(zoom, zoom, zoom);
        }
    }
}
